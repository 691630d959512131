/*
 * Scanline flood fills for a Texture2D: each reads all pixels into an array, fills a connected
 * region row by row from a queue of seed points, and writes the array back. FloodFillArea replaces
 * pixels equal to the start pixel's color; FloodFillBorder fills any pixel up to a given border
 * color. Neither calls Apply, so the caller must do so for the change to reach the GPU.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class TextureExtension {

    /// <summary>
    /// Seed coordinate stored as shorts, so x and y must stay within -32768..32767.
    /// </summary>
    public struct Point {
        public short x;
        public short y;

        public Point(short aX, short aY) {
            x = aX;
            y = aY;
        }
        /// <summary>
        /// Casts truncate: 40000 would wrap to -25536.
        /// </summary>
        public Point(int aX, int aY) : this((short)aX, (short)aY) { }
    }

    public static void FloodFillArea(this Texture2D aTex, int aX, int aY, Color aFillColor) {
        int w = aTex.width;
        int h = aTex.height;
        Color[] data = aTex.GetPixels();
        // GetPixels is row-major, so pixel (x, y) sits at x + y * width; e.g. (3, 2) in a 10-wide
        // texture is index 23.
        Color targetColor = data[aX + aY * w];

        // A black start pixel leaves the texture untouched.
        if (targetColor == Color.black) {
            return;
        }
        
        Queue<Point> nextPoints = new Queue<Point>();
        nextPoints.Enqueue(new Point(aX, aY));
        // Runs until no seeds remain; each seed is a pixel on a row to scan.
        while (nextPoints.Count > 0) {
            Point currPoint = nextPoints.Dequeue();
            // FIRST pass => from middle to right //
            for(int x = currPoint.x; x < w; ++x) {
                Color c = data[x + currPoint.y * w];
                // The fill-color test ends the pass on already-filled pixels; if the target equals
                // the fill color nothing is filled, so the loop cannot run forever.
                if (c != targetColor || c == aFillColor) {
                    break;
                }
                data[x + currPoint.y * w] = aFillColor;
                if (currPoint.y + 1 < h) {
                    c = data[x + currPoint.y * w + w];
                    if (c == targetColor && c != aFillColor) {
                        nextPoints.Enqueue(new Point(x, currPoint.y + 1));
                    }
                }
                if (currPoint.y - 1 >= 0) {
                    c = data[x + currPoint.y * w - w];
                    if (c == targetColor && c != aFillColor) {
                        nextPoints.Enqueue(new Point(x, currPoint.y - 1));
                    }
                }
            }
            // SECOND pass => from middle to left //
            for (int x = currPoint.x - 1; x >= 0; --x) {
                Color c = data[x + currPoint.y * w];
                if (c != targetColor || c == aFillColor) {
                    break;
                }
                data[x + currPoint.y * w] = aFillColor;
                if (currPoint.y + 1 < h) {
                    c = data[x + currPoint.y * w + w];
                    if (c == targetColor && c != aFillColor) {
                        nextPoints.Enqueue(new Point(x, currPoint.y + 1));
                    }
                }
                if (currPoint.y - 1 >= 0) {
                    c = data[x + currPoint.y * w - w];
                    if (c == targetColor && c != aFillColor) {
                        nextPoints.Enqueue(new Point(x, currPoint.y - 1));
                    }
                }
            }
        }
        aTex.SetPixels(data);
    }

    /// <summary>
    /// Fills from (aX, aY) through every 4-connected pixel not equal to aBorderColor, whatever its
    /// original color.
    /// </summary>
    public static void FloodFillBorder(this Texture2D aTex, int aX, int aY, Color aFillColor, 
                                             Color aBorderColor) {
        int w = aTex.width;
        int h = aTex.height;
        Color[] data = aTex.GetPixels();
        // Marks pixels already filled, so filling with a color already present in the region still
        // terminates.
        byte[] state = new byte[data.Length]; // Background: state=0; FloodFilled: state=1
        Color borderColor = aBorderColor;

        Queue<Point> nextPoints = new Queue<Point>();
        nextPoints.Enqueue(new Point(aX, aY));
        while (nextPoints.Count > 0) {
            Point currPoint = nextPoints.Dequeue();
            // FIRST pass => from middle to right //
            for (int x = currPoint.x; x < w; ++x) {
                // A pass stops at the border or at a filled pixel; revisits from duplicate seeds
                // are cut off here.
                if (state[x + currPoint.y * w] > 0 || data[x + currPoint.y * w] == borderColor) {
                    break;
                }
                data[x + currPoint.y * w] = aFillColor;
                state[x + currPoint.y * w] = 1;
                // Neighbors are queued only if inside the texture, unfilled and not border; a
                // neighbor can still be queued twice before it is filled.
                if (currPoint.y + 1 < h && state[x + currPoint.y * w + w] == 0 && 
                                           data[x + currPoint.y * w + w] != borderColor) {
                    nextPoints.Enqueue(new Point(x, currPoint.y + 1));
                }
                if (currPoint.y - 1 >= 0 && state[x + currPoint.y * w - w] == 0 && 
                                            data[x + currPoint.y * w - w] != borderColor) {
                    nextPoints.Enqueue(new Point(x, currPoint.y - 1));
                }
            }
            // SECOND pass => from middle to left //
            for (int x = currPoint.x - 1; x >= 0; --x) {
                if (state[x + currPoint.y * w] > 0 || data[x + currPoint.y * w] == borderColor) {
                    break;
                }
                data[x + currPoint.y * w] = aFillColor;
                state[x + currPoint.y * w] = 1;
                if (currPoint.y + 1 < h && state[x + currPoint.y * w + w] == 0 && 
                                           data[x + currPoint.y * w + w] != borderColor) {
                    nextPoints.Enqueue(new Point(x, currPoint.y + 1));
                }
                if (currPoint.y - 1 >= 0 && state[x + currPoint.y * w - w] == 0 && 
                                            data[x + currPoint.y * w - w] != borderColor) {
                    nextPoints.Enqueue(new Point(x, currPoint.y - 1));
                }
            }
        }
        aTex.SetPixels(data);
    }
}

using UnityEngine;
using System.Collections.Generic;
 
 /// <summary>
 /// Simple Flood Fill algorithm implementation
 /// </summary>
 public static class ImageUtils
 {
 
 
     /// <summary>
     /// Simple floodfill algorithm
     /// </summary>
     /// <param name="readTexture">Read texture2D, gets pixels from this</param>
     /// <param name="writeTexture">Write texture2D, the filled pixels are marked on this texture2D</param>
     /// <param name="sourceColor">Color replaced by this algorithm, AKA color at point (x,y) before the start of this function</param>
     /// <param name="tollerance">Maximum summed RGB difference from sourceColor that a pixel may have to still be filled</param>
     /// <param name="x">X coordinate of the point to start algorithm</param>
     /// <param name="y">Y coordinate of the point to start algorithm</param>
     public static void FloodFill(Texture2D readTexture, Texture2D writeTexture, Color sourceColor, float tollerance, int x, int y)
     {
         //Here we color this one in red.
         Color fillColor = Color.red;

         //creates the working queue
         //inserts our beginning point into the list
         Queue<Point> queue = new Queue<Point>(readTexture.width * readTexture.height);
         // Point is a struct, so the queue holds copies of coordinates.
         queue.Enqueue(new Point(x, y));
 
         // Counted each processed pixel but never read.
         int safetyCounter = 0;
         int width = readTexture.width;
         int height = readTexture.height;
         while (queue.Count > 0)
         {

             Point currentPoint = queue.Dequeue();
             int a = currentPoint.x;
             int b = currentPoint.y;
             // The queue can hold duplicates because a pixel is only marked when dequeued; more
             // entries than pixels in the texture is treated as runaway and aborts the fill.
             if (queue.Count > width * height) {throw new System.Exception("The algorithm is probably looping. Queue size: " + queue.Count);}
             
             // Skips pixels already marked, which stops revisits; a write pixel that already reads
             // exactly red is also skipped and its neighbours never queued.
             if (writeTexture.GetPixel(a,b) == fillColor) continue;

             // Marks on writeTexture only; readTexture is never changed, so matching always
             // compares against the original pixels.
             writeTexture.SetPixel(a, b, fillColor);
 
             //Right
             Point newPoint = new Point(a + 1, b);
             if (CheckValidity(readTexture, readTexture.width, readTexture.height, newPoint, sourceColor, tollerance)) queue.Enqueue(newPoint);
 
             //Left
             newPoint = new Point(a - 1, b);
             if (CheckValidity(readTexture, readTexture.width, readTexture.height, newPoint, sourceColor, tollerance)) queue.Enqueue(newPoint);
 
             //Top
             newPoint = new Point(a, b + 1);
             if (CheckValidity(readTexture, readTexture.width, readTexture.height, newPoint, sourceColor, tollerance)) queue.Enqueue(newPoint);
 
             //Bottom
             newPoint = new Point(a, b - 1);
             if (CheckValidity(readTexture, readTexture.width, readTexture.height, newPoint, sourceColor, tollerance)) queue.Enqueue(newPoint);
 
             safetyCounter++;
         }
     }
 
     //this checks the validity of the adjacent points whether to be painted by the flood fill or not, whether they match the primitive point's color within tollerance
     private static bool CheckValidity(Texture2D texture, int width, int height, Point p, Color sourceColor, float tollerance)
     {
         // Rejects neighbours off the texture edge before GetPixel is called.
         if (p.x < 0 || p.x >= width) return false;
         if (p.y < 0 || p.y >= height) return false;
         Color tmpColor = texture.GetPixel(p.x,p.y);
         // Alpha is ignored. Example: pixel (0.5,0.4,0.3) against source (0.4,0.4,0.4) gives
         // 0.1+0+0.1 = 0.2, filled when tolerance is 0.2 or more.
         float diff = Mathf.Abs(tmpColor.r - sourceColor.r) + Mathf.Abs(tmpColor.g - sourceColor.g) + Mathf.Abs(tmpColor.b - sourceColor.b);
         return (diff <= tollerance);
     }
 
     public struct Point
     {
         public int x;
         public int y;
         public Point(int x, int y)
         {
             this.x = x;
             this.y = y;
         }
     }
 }

// Stand-in for the Unity engine (UnityEngine): ScreenCapture. There is no renderer, so the shot is a white picture of
// the screen's size.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        internal static readonly List<string> pending = new List<string>();

        // A relative file name goes under persistentDataPath, as on a phone. As in Unity, the file is written at the
        // end of the frame, not at once.
        public static void CaptureScreenshot(string filename)
        {
            pending.Add(Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename));
        }

        public static Texture2D CaptureScreenshotAsTexture()
        {
            var shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            var white = new Color32[Screen.width * Screen.height];
            Array.Fill(white, new Color32(255, 255, 255, 255));
            shot.SetPixels32(white);
            return shot;
        }

        internal static void WritePending()
        {
            foreach (string path in pending)
                File.WriteAllBytes(path, CaptureScreenshotAsTexture().EncodeToPNG());
            pending.Clear();
        }
    }
}

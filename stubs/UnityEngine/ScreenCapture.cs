// Stand-in for the Unity engine (UnityEngine): ScreenCapture. There is no renderer, so the shot is a white PNG of
// the screen's size.
using System;
using System.IO;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        // A relative file name goes under persistentDataPath, as on a phone.
        public static void CaptureScreenshot(string filename)
        {
            var shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            var white = new Color32[Screen.width * Screen.height];
            Array.Fill(white, new Color32(255, 255, 255, 255));
            shot.SetPixels32(white);
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
            File.WriteAllBytes(path, shot.EncodeToPNG());
        }
    }
}

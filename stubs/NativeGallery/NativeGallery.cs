// Replacement for the NativeGallery plugin: the phone gallery is the folder persistentDataPath/Gallery/<album>/.
using System.IO;
using UnityEngine;

public static class NativeGallery
{
    public enum Permission { Denied = 0, Granted = 1, ShouldAsk = 2 }

    public delegate void MediaSaveCallback(string error);

    // Writes the texture as a PNG to persistentDataPath/Gallery/<album>/<fileName> and reports the permission result.
    public static Permission SaveImageToGallery(Texture2D image, string album, string fileName, MediaSaveCallback callback)
    {
        string folder = Path.Combine(Application.persistentDataPath, "Gallery", album);
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, fileName), image.EncodeToPNG());
        if (callback != null)
            callback(null);
        return Permission.Granted;
    }
}

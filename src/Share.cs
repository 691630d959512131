using System.IO;
using UnityEngine;
using System;

public class Share : MonoBehaviour
{
    static string DestPath;

    /// <summary>
    /// Writes the texture as a PNG under persistentDataPath and opens Android's share chooser with
    /// the image and text. An empty url or msg is replaced by a default.
    /// </summary>
    public static void ShareImageToSocialMedia(Texture2D texture ,string url = "", string msg = "", string subject = "")
    {
        Debug.Log("sharing start...");

        if (url == string.Empty)
        {
            url = "http://play.google.com/store/apps/details?id=" + Application.identifier;
        }
        if (msg == string.Empty)
        {
            msg = "Color is a power which directly influences the soul.";
        }
        Debug.Log("try");
        DestPath = Path.Combine(Application.persistentDataPath, "ScreenShoot.png");
        // Without a texture the screen is captured at once and written to DestPath.
        if (texture == null)
        {
            File.WriteAllBytes(DestPath, ScreenCapture.CaptureScreenshotAsTexture().EncodeToPNG());
        }
        else
        {
            File.WriteAllBytes(DestPath, texture.EncodeToPNG());
        }

        AndroidJavaObject file = new AndroidJavaObject("java.io.File", DestPath);
        bool fileExist = file.Call<bool>("exists");
        // Without the file there is nothing to attach, so no share window opens.
        if (!fileExist)
        {
            Debug.Log("Sharing failed: image file not found.");
            return;
        }

        // this class allows you to send something through an intend
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

        // this is were the message is set
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        // image file type
        intentObject.Call<AndroidJavaObject>("setType", "image/*");

        // attaches file to send
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        // The stream extra carries a file URI built from the java.io.File above.
        AndroidJavaObject fileURI = uriClass.CallStatic<AndroidJavaObject>("fromFile", file);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), fileURI);

        // message set on intent string
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), msg + "\n" + url + "\n");

        // Create chooser window
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        // This is were you call the label of the share window
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, string.Empty);
        // The chooser is started from Unity's current activity.
        currentActivity.Call("startActivity", chooser);
        Debug.Log("Try_End");
    }
}

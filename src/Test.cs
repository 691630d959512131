using UnityEngine;

/// <summary>
/// Shares a picture with the default text and store link.
/// </summary>
public class Test : MonoBehaviour {

	public void ShareScreenshotWithText(Texture2D texture)
	{
		Share.ShareImageToSocialMedia(texture);
	}
}

/*
 * Backs a prompt about resuming or resetting a saved painting. On enable, if the loaded sprite is
 * not marked as edited in PlayerPrefs, including when no flag was ever stored, it fades toward the
 * paint scene and hides itself without asking. OnNo clears the completion flag. If a saved image
 * exists for the index given to valueSettings, OnNo deletes it, marks the sprite unedited and
 * blanks the per-part keys taken from that image's prefab. share loads the saved image for the
 * selected index and passes it to Test.
 */
using UnityEngine;
using System.IO;
public class LoadingDecision : MonoBehaviour {
	int imageIndex;
	public Texture2D ShareImage;
	public Test shareTest;
	/// <summary>
	/// Only the index is kept; call this before OnNo, or imageIndex stays 0.
	/// </summary>
	public void valueSettings(int _index,string _name)
	{
		
		imageIndex = _index;
	}
	public void OnYes()
	{
		SoundSettings.BeepSound.Play ();
	}
	void OnEnable()
	{
		if(PlayerPrefs.GetString(GlobalValues.LoadedSpriteName + "IsEdited?","No") == "No")
		{
			
			GameObject.FindGameObjectWithTag("FadingController").GetComponent<FadingController>().Fade_In(null);
			GameObject.FindGameObjectWithTag("FadingController").GetComponent<FadingController>().OnCalledFunctionSet("OnPaintScene");
			this.gameObject.SetActive(false);
		}
	}
	public void OnNo()
	{
		SoundSettings.BeepSound.Play ();
		PlayerPrefs.SetString("Image" + GlobalValues.LoadedSpriteName + "IsCompleted?=", string.Empty);
		ResetTheFilledImage();
	}
	public void ResetTheFilledImage()
	{
		if (File.Exists (Path.Combine (Application.persistentDataPath, "ImageName=" + imageIndex.ToString ()))) {
			File.Delete (Path.Combine (Application.persistentDataPath, "ImageName=" + imageIndex.ToString ()));
			PlayerPrefs.SetString ("Image" + this.name + "IsCompleted?=", string.Empty);
			var item = Resources.Load("PrefabsData/" + imageIndex.ToString (), typeof(GameObject)) as GameObject;
			SettingPlayerPrefs(item.transform);
		}
	}
	public void SettingPlayerPrefs(Transform Image)
	{
		PlayerPrefs.SetString(GlobalValues.LoadedSpriteName + "IsEdited?","No");
		for (int i = 0; i < Image.childCount; i++) {
			for (int j = 0; j < Image.GetChild (i).childCount; j++) {
				// Keys read sprite, group index, part name; with sprite Cat, group 2 and part Ear
				// the key is Cat,2,Ear, set to empty.
				PlayerPrefs.SetString(GlobalValues.LoadedSpriteName + "," + Image.GetChild (i).GetSiblingIndex() + "," + Image.GetChild (i).GetChild (j).gameObject.name, string.Empty);
			}
		}
		
	}
	public void share()
	{SoundSettings.BeepSound.Play ();
		if (File.Exists (Path.Combine (Application.persistentDataPath, "ImageName=" + GlobalValues.SelectedImage))) {
						byte[] fileContents = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "ImageName=" + GlobalValues.SelectedImage));
						var Originalspritetexture = new Texture2D (1000, 1000,TextureFormat.RGB24, false);
						Originalspritetexture.LoadImage (fileContents);
						shareTest.ShareScreenshotWithText (Originalspritetexture);
		}
	}
}

/*
 * Runs the home screen: the first Start of a run spawns one persistent banner object, and every
 * Start applies the stored volume to the shared sounds and the volume icon. LoadScene plays a
 * beep, starts the fade and loads Gallery asynchronously. ToggleMusic flips the stored volume and
 * reapplies it.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using System.Collections.Generic;
using System;


public class HomeScene : MonoBehaviour {

	public Transform Loading_Image;
	public Sprite blank_sprite;
	public GameObject add_Banner_Prefab;


	/// <summary>
	/// Static, so it outlives scene reloads and the banner is made only once per run, even when the
	/// home scene opens again.
	/// </summary>
	static bool bannerAdded = false;

	void Start()
	{
		if (!bannerAdded) 
		{
			bannerAdded = true;
			GameObject AddBanner = Instantiate (add_Banner_Prefab);
			AddBanner.gameObject.name = "add_Banner";

			DontDestroyOnLoad (AddBanner);
		}
		setUpVolume();
	}

	public void RemoveAdsSuccess()
	{
		Debug.Log ("Done");
		GlobalValues.removeAds = 1;
	}

	// Update is called once per frame
	void Update () {		
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// Whatever scene is passed, the Gallery scene is the one loaded.
	/// </summary>
	public void LoadScene(string scene)
	{
		SoundSettings.BeepSound.Play();
		GameObject.FindWithTag("FadingController").GetComponent<FadingController>().ViewScene2();
		StartCoroutine (LoadYourAsyncSceneGallery());
	}

	IEnumerator Waiting_LoadScene(string scene)
	{
		// Waits until the loading image is fully opaque, so the level switch happens behind the
		// finished fade.
		yield return new WaitUntil (() => Loading_Image.GetComponent<Image>().color.a >= 1);

		if(scene.Equals("Blank"))
		{
			GlobalValues.previousScene = "Blank";
			GlobalValues.LoadedSpriteName = "blank";
			GlobalValues.currentImage = blank_sprite;
		}
		else
		{
			GlobalValues.previousScene = "Gallery";
		}
		Application.LoadLevel("Gallery");
	}

	IEnumerator LoadYourAsyncSceneGallery()
	{

		yield return new WaitForEndOfFrame ();

		AsyncOperation asyncLoad = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync ("Gallery");

		// Wait until the asynchronous scene fully loads
		while (!asyncLoad.isDone)
		{
			yield return asyncLoad;
		}

		asyncLoad.allowSceneActivation = true;

	}


	public Sprite[] volumeIcons;
	public Image VolumeIcon;

	public void setUpVolume()
	{

		SoundSettings.BeepSound.volume =  PlayerPrefs.GetFloat("Volume",0.5f);
		SoundSettings.BGSound.volume = PlayerPrefs.GetFloat("Volume",0.5f);
		SoundSettings.SuccessSound.volume = PlayerPrefs.GetFloat("Volume",0.5f);
		// ToggleMusic only writes 0.5 or 0; 0.5 or a missing key shows icon 1, any other value
		// icon 0.
		if(PlayerPrefs.GetFloat("Volume",0.5f)==0.5f)
		{
			VolumeIcon.sprite = volumeIcons[1];
		}
		else
		{
			VolumeIcon.sprite = volumeIcons[0];
		}
	}
		
	public void ToggleMusic()
	{
		// A missing key reads as 0.5, so the first toggle mutes: 0.5 becomes 0, and 0 goes back to
		// 0.5.
		if(PlayerPrefs.GetFloat("Volume",0.5f)==0.5f)
		{
			PlayerPrefs.SetFloat("Volume",0);
		}
		else
		{
			PlayerPrefs.SetFloat("Volume",0.5f);
		}
		setUpVolume();

	}
}

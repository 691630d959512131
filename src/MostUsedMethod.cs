/*
 * Gathers store, social and share helpers for an Android build behind a lazily created singleton
 * kept across scene loads. Start copies the store and ads flags from GlobalValues. Most link
 * getters ask Android's package manager whether a store or Facebook app is installed and return an
 * app-scheme link if so, a web link if not. Sharing goes from shareMethod to the doSharing
 * coroutine, which can capture a fresh screenshot and wait for it. ShareImage then sends an
 * Android send intent with a PNG copy, or text only. Play count and rated flag live in PlayerPrefs
 * and decide the rate prompt.
 */
using System.IO;
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class MostUsedMethod : MonoBehaviour {
	// ---------------- Variables ------------------- //
	public struct DataReturned
	{
		/// <summary>
		/// Pairs a count with a list of package names; the two properties just wrap these private
		/// fields.
		/// </summary>
		int dataReturned_int;
		List<string> dataReturned_list;
		public int count
		{
			get
			{
				return dataReturned_int;
			}
			set
			{
				dataReturned_int = value;
			}
		}
		public List<string> Packages
		{
			get
			{

				return dataReturned_list;
			}
			set
			{
				dataReturned_list = value; 
			}
		}
	}
	public string playStoreDeveloperName = "Example+Games";
	public string iosMoreAppLink = "https://itunes.apple.com/us/developer/example-developer/id0000000000";
	public string iosRateUsLink = "https://itunes.apple.com/us/app/example-app/id0000000000?ls=1&mt=8";
	public string amazonRateUsLink = "amzn://apps/android?p=";
	public string amazonRateUsLinkHttp= "http://www.amazon.com/gp/mas/dl/android?p=";
	public string playRateUsLink = "market://details?id=";
	public string playRateUsLinkHttp = "https://play.google.com/store/apps/details?id=";
	public string playMoreAppLink = "market://search?q=pub:";
	public string playMoreAppLinkHttp = "http://play.google.com/store/search?q=pub:";
	public string amazonMoreAppLink = "amzn://apps/android?p=x&showAll=1";
	public string amazonMoreAppLinkHttp = "http://www.amazon.com/gp/mas/dl/android?p=x&showAll=1";
	public string fb = "fb://page/000000000000000";
	public string facebook = "https://www.facebook.com/example-page-000000000000000/";
	public string screenShotName = "screentoshare.png";
	/// <summary>
	/// Both flags are overwritten from GlobalValues in Start, so Inspector values here do not
	/// survive startup.
	/// </summary>
	public bool isAmazon;
	public bool isAdsOn;
	public string IosBannerId = "YOUR_IOS_BANNER_AD_UNIT_ID";
	public string IosInterId = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
	public string IosVideoId = "YOUR_IOS_VIDEO_AD_UNIT_ID";

	public string androidBannerId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
	public string androidInterId = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
	public string androidVideoId = "YOUR_ANDROID_VIDEO_AD_UNIT_ID";



	// ------------------ Intialisers ---------------- //
	void  Start () {
		// the below two code is for the game publishing (Amazon App Store or Play Store)
		isAmazon = GlobalValues.isAmazon;
		isAdsOn = GlobalValues.isAdsOn;
	}
	
	/// <summary>
	/// Each Admob getter returns the Android id; the iOS id fields are not read by them.
	/// </summary>
	public string getAdmobBannerId()
	{
		return androidBannerId;
	}
	public string getAdmobInterId()
	{
		return androidInterId;
	}
	public string getAdmobVideoId()
	{
		return androidVideoId;
	}

//	Handling more apps and rateUsLink
//	Example to get rate us link just call below method  getRateUsLink();
	public static MostUsedMethod Instance {
	get {
		// The first read with no current instance builds a GameObject named MostUsedMethod with
		// this component and keeps it across scene loads; later reads return that one. Its Start
		// runs only later, so links fetched in the same frame still see isAmazon as false.
		if (current == null) {
			GameObject go = new GameObject ();
			current = go.AddComponent<MostUsedMethod> ();
			go.name = "MostUsedMethod";
			DontDestroyOnLoad (go);
		}
		return current;
	}
	set {
	}
}
	public string getRateUsLink()
	{
		// With Amazon set and the Appstore package installed, the result is amazonRateUsLink
		// followed by Application.identifier; without the package, amazonRateUsLinkHttp plus the
		// identifier.
		if (isAmazon) {
			if (checkPackageAppIsPresent ("com.amazon.venezia"))
		{
			return amazonRateUsLink + Application.identifier;
		}
		else
			{
			return amazonRateUsLinkHttp + Application.identifier;
			}
		}
		else
		{	// This for Global Platforms
			// Either Play package name counts as the store app being present.
			if(checkPackageAppIsPresent("com.android.vending") || checkPackageAppIsPresent("com.google.market"))
			{
				return playRateUsLink + Application.identifier;	
			}
			else
			{
				return playRateUsLinkHttp + Application.identifier;
			}
		}
	}
	public string getMoreAppLink()
	{
		if (isAmazon) {
				if (checkPackageAppIsPresent ("com.amazon.venezia")) {
					// Replace swaps every letter x in the template, so the template must keep x
					// only where the identifier belongs.
					return amazonMoreAppLink.Replace ("x", Application.identifier);
				} else {
					return amazonMoreAppLinkHttp.Replace ("x", Application.identifier);
				}
		}
		else
		{	// This for Global Platforms
			if(checkPackageAppIsPresent("com.android.vending") || checkPackageAppIsPresent("com.google.market"))
			{
				return playMoreAppLink + playStoreDeveloperName;	
			}
			else
			{
				return playMoreAppLinkHttp + playStoreDeveloperName;
			}
		}
	}
	public string getlikeUsLink()
	{
		
		// This is for the Facebook Link
		if(checkPackageAppIsPresent("com.facebook.katana"))
		{
			return fb;
		}
		else
		{
			return facebook;
		}
	}
	// Sharing  The Link
	public   string getshareUsLink()
	{
		// Unlike the other link getters, this checks no installed package and always returns a web
		// link.
		if(isAmazon)
		{
			return amazonRateUsLinkHttp + Application.identifier;
		}
		else
		{	// This for Global Platforms
			return playRateUsLinkHttp+ Application.identifier;
		}
	}
	/// <summary>
	/// Fetches the installed package list through the Java bridge and compares each name in turn,
	/// stopping at the first that CompareTo reports equal; every call repeats the whole query.
	/// </summary>
	public static bool checkPackageAppIsPresent(string package){
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager =  currentActivity.Call<AndroidJavaObject>("getPackageManager"); 
		AndroidJavaObject appList =  packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
		int size = appList.Call<int>("size");
		for(int i=0;i<size;i++){
			AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get",i);
			string installedPackage = appInfo.Get<string>("packageName");
			appInfo.Dispose();

			if(installedPackage.CompareTo(package) == 0)
				return true;
		}
		return false;
	}

	//---------SHARE -------//
	 
	  static MostUsedMethod current = null;
	
	/// <summary>
	/// A null or empty message or url gets a default, the url coming from getshareUsLink; capture
	/// and sending happen in a coroutine, so this returns before anything is sent.
	/// </summary>
	public void    shareMethod(string url = "",string message="",bool takeScreenShot = true)
	{
		 Debug.Log("OnShareCalled");
		if(String.IsNullOrEmpty(message))
		{
			message = "This Game is Awsome Play it.";
		}

		if(String.IsNullOrEmpty(url))
		{
			url = getshareUsLink();
		}
		
		StartCoroutine(doSharing(url,message,takeScreenShot));
		
	}

	public static bool isTakenAlread = false;
	public void TakeScreenShotandSave()
	{
		// On mobile players a bare file name is written under Application.persistentDataPath, the
		// folder doSharing reads from; the capture completes later in the frame.
		ScreenCapture.CaptureScreenshot (screenShotName);
		
		isTakenAlread = true;
	}
	private  IEnumerator doSharing(string url,string message,bool takeScreenShot)
	{
		string imagePath = System.IO.Path.Combine (Application.persistentDataPath, screenShotName);
		if(takeScreenShot)
		{
			File.Delete(imagePath);
			TakeScreenShotandSave();
			// The older file is gone, so the read waits for the new capture.
			yield return new WaitUntil(() => File.Exists(imagePath));
		}
		
		// With takeScreenShot false, this reads whatever screenshot file an earlier share left, if
		// any.
		var www = new WWW ("file://" + imagePath);
		
		// An empty read gives a text-only share.
		if (www.bytes.Length > 0) {
			
			Texture2D tex = www.texture;
			
			ShareImage(url,message, tex);
			// ShareImage has already written its own PNG copy, so the texture can be freed here.
			Destroy(tex);
		} 
		else 
		{
			ShareImage(url,message,null);
		}
		www.Dispose();
	}
	/// <summary>
	/// Reads GlobalValues directly, not the copied fields, so the answer does not depend on Start
	/// having run.
	/// </summary>
	public bool shouldShowRemoveAdsButton()
	{
		if (GlobalValues.isAmazon && GlobalValues.isAdsOn) {
			return true;
		} else {
			return false;
		}
	}
	/// <summary>
	/// Stored under the gpcount key with default 0; each set writes to PlayerPrefs at once.
	/// </summary>
	public int gamePlayedCount
	{
		get
		{
		return PlayerPrefs.GetInt("gpcount",0);
		}
		set
		{
			PlayerPrefs.SetInt("gpcount",value);	
		}
	}
	/// <summary>
	/// Kept as an int under israted1: any nonzero value reads as true, and setting writes 1 or 0.
	/// </summary>
	public bool isRated
	{
		get
		{
			return PlayerPrefs.GetInt("israted1",0) == 0?false:true;
		}
		set
		{
			int val = value?1:0;
			PlayerPrefs.SetInt("israted1",val);
		}
	}
	public bool ShouldShowRate()
	{
		// The count must exceed 5: at 5 no prompt shows, at 6 it shows unless already rated.
		if(gamePlayedCount >5)
		{
			return !isRated;
		}
		return false;
	}
	public bool shouldShowLeaderboard()
	{
		return false;
	}
	public void YesRateUs()
	{
		// The flag is set before the store opens, so the prompt stays off even if the link fails.
		isRated = true;
		Application.OpenURL (getRateUsLink ());
	}
	
	private void ShareImage(string url,string message,Texture2D texture = null)
	{ 
		if(texture != null)
		{	 
			try
			{
				// The file name has one-second resolution, so two shares in the same second write
				// the same file.
				string _path = System.IO.Path.Combine (Application.persistentDataPath, DateTime.Now.ToString ("yyyy-MM-dd-HHmmss") + ".png");

				File.WriteAllBytes (_path,texture.EncodeToPNG());
				
				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
				AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
				intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
				AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
				AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://"+_path);
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
				intentObject.Call<AndroidJavaObject>("setType", "text/plain");
				
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message + "\n" + url);
				
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");	
				
				// The last setType wins, so the intent goes out as image/png, the file's type.
				intentObject.Call<AndroidJavaObject>("setType", "image/png");
				AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
				currentActivity.Call("startActivity", intentObject);	
				
			}
			catch
			{
				// Any exception from writing the file or from the Java calls above falls back to
				// an intent carrying only the same text.
				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
				AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
				intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
				intentObject.Call<AndroidJavaObject>("setType", "text/plain");
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message + "\n" + url);
				
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");	
				
				intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
				
				AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
				currentActivity.Call("startActivity", intentObject);
			}
		} else {
			// Without a texture only text is sent, and any failure here is swallowed.
			try
			{
				
				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
				AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
				intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
				intentObject.Call<AndroidJavaObject>("setType", "text/plain");
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message + "\n" + url);
				
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");	
				
				intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
				
				AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
				currentActivity.Call("startActivity", intentObject);
			}
			catch
			{
			}
		}
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Values shared by every scene; static, so they last for the whole app run.
/// </summary>
public static class GlobalValues {

	// the below two are for the game publishing: a Play Store build with ads
	public static bool isAdsOn = true;
	public static bool isAmazon = false;
	/// <summary>
	/// 1 once the player bought ad removal, 0 otherwise.
	/// </summary>
	public static int removeAds = 0;

	/// <summary>
	/// The scene the paint scene was opened from ("Blank", "Gallery" or "MyWork"); empty until a
	/// scene sets it.
	/// </summary>
	public static string previousScene = "";
	/// <summary>
	/// The picture being coloured, as its index in text ("12"), or "blank".
	/// </summary>
	public static string LoadedSpriteName = "";
	public static Sprite currentImage;
	public static int SelectedImage;
	public static Texture2D EditedImage;
	public static Color[] myWorkPixels;

	public static Color currentColor;
	public static Color CurrentlySelectedButtonColor;

	public static bool BrushIsSelected;
	public static int BrushNo;
	public static bool BtnDownPaintDisable;
	public static Texture2D brushSelectedTexture;
	public static float brush_Texture_maxDistance;
	public static float textureDistanceCheck;
	/// <summary>
	/// Full-texture snapshots (Color32[]) for undo and redo, oldest first.
	/// </summary>
	public static ArrayList UndoBrushHistory = new ArrayList();
	public static ArrayList RedoBrushHistory = new ArrayList();

	public static Vector3 CameraDefaultPosition;
	public static bool is_Moving;

	public static int LastScrollIndex;
	public static int LoadingImageIndex;
	public static int LoadingPromotionIndex;
	public static int lastLoadedAd;
	public static int random;
}

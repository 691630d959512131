/*
 * Shows or hides entries in a color list according to stored unlock flags. The rate and like
 * buttons close the popup panels, open an external link, then set and save their flag. Afterwards
 * they redraw the list through Refresh, which reloads the settings first.
 */
using UnityEngine;

using UnityEngine.UI;

public class ItemsLocker : MonoBehaviour {

	public float Like;
	public float Rate;

	public GameObject ColorList;
	public GameObject Brush;
	public GameObject FloodFill;

	public GameObject LikeImage;
	public GameObject RateImage;

	public GameObject LikeRate;

	// Use this for initialization
	void Start () 
	{
		Debug.Log (UnlockSettings.Liked);
		Debug.Log (UnlockSettings.Rated);
		Refresh ();
	}

	public void RateClicked()
	{
		CancelClicked ();
		Application.OpenURL (MostUsedMethod.Instance.getRateUsLink());
		UnlockSettings.Rated = 1f;
		// Save comes before Refresh because Refresh calls UnlockSettings.Load before it reads
		// Rated.
		UnlockSettings.Save ();
		Refresh ();
	}

	public void LikeClicked()
	{
		CancelClicked ();
		// Uses the link in MostUsedMethod.fb when the app with this package name is installed,
		// otherwise MostUsedMethod.facebook.
		if (MostUsedMethod.checkPackageAppIsPresent ("com.facebook.katana"))
		{
			Application.OpenURL (MostUsedMethod.Instance.fb);
		}
		else
		{
			Application.OpenURL (MostUsedMethod.Instance.facebook);
		}
		UnlockSettings.Liked = 1f;
		UnlockSettings.Save ();
		Refresh ();

	}

	public void CancelClicked()
	{
		LikeRate.SetActive (false);
		RateImage.SetActive (false);
		LikeImage.SetActive (false);
	}
	/// <summary>
	/// Static, so only the first Unlimited call in a run sets both flags; later calls just print
	/// the count.
	/// </summary>
	static int c=0;
	void Unlimited()
	{
		print ("c: " + c);
		if (c == 0) 
		{
			c++;
			UnlockSettings.Rated = 1f;
			UnlockSettings.Liked = 1;
		}
	}

	void Refresh()
	{

		UnlockSettings.Load ();
		// Only children that have a child change: while Rated is 0 their Image is hidden and their
		// first child shown, otherwise the reverse. Liked is not read here.
		foreach (Transform child in ColorList.transform)
		{
			if (UnlockSettings.Rated == 0) 
			{
				if (child.childCount > 0) 
				{
					child.gameObject.GetComponent<Image> ().enabled = false;
					child.transform.GetChild(0).gameObject.SetActive (true);

				}
			} else 
			{
				if (child.childCount > 0) 
				{
					child.GetComponent<Image> ().enabled = true;
					child.transform.GetChild (0).gameObject.SetActive (false);

				}
			}
		}
	}
}

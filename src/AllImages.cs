using UnityEngine;

/// <summary>
/// The gallery thumbnails, one per picture index (tag "IMAGES"). LoadingContent fills them once
/// per run, so one copy lives for the whole run; a copy in a later scene removes itself.
/// </summary>
public class AllImages : MonoBehaviour {

	public Texture2D[] tex;

	static AllImages kept;

	void Awake () {
		if (kept != null) {
			// Inactive at once, so a search by tag in this frame finds only the kept copy.
			gameObject.SetActive(false);
			Destroy(gameObject);
			return;
		}
		kept = this;
		DontDestroyOnLoad(gameObject);
	}
}

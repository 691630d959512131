using UnityEngine;

/// <summary>
/// The game's sounds, reached from every scene through the static fields. One copy lives for the
/// whole run; a copy in a later scene removes itself.
/// </summary>
public class SoundSettings : MonoBehaviour {

	public static AudioSource BeepSound;
	public static AudioSource BGSound;
	public static AudioSource SuccessSound;

	// The AudioSources on this object, set in the scene.
	public AudioSource beep;
	public AudioSource background;
	public AudioSource success;

	static SoundSettings kept;

	void Awake () {
		if (kept != null) {
			Destroy(gameObject);
			return;
		}
		kept = this;
		DontDestroyOnLoad(gameObject);
		BeepSound = beep;
		BGSound = background;
		SuccessSound = success;
		// Same volume setting as HomeScene.setUpVolume: 0.5 on, 0 off.
		float volume = PlayerPrefs.GetFloat("Volume", 0.5f);
		BeepSound.volume = volume;
		BGSound.volume = volume;
		SuccessSound.volume = volume;
	}
}

using UnityEngine;

/// <summary>
/// Whether the player liked and rated the game (0 or 1), kept in PlayerPrefs.
/// </summary>
public static class UnlockSettings {

	public static float Liked;
	public static float Rated;

	public static void Load()
	{
		Liked = PlayerPrefs.GetFloat("Liked", 0);
		Rated = PlayerPrefs.GetFloat("Rated", 0);
	}

	public static void Save()
	{
		PlayerPrefs.SetFloat("Liked", Liked);
		PlayerPrefs.SetFloat("Rated", Rated);
	}
}

/*
 * Loads the scene named by the caller through Application.LoadLevel.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour {

    public void LoadLevel(string levelName)
    {
        Application.LoadLevel(levelName);
    }

}

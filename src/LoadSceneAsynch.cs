/*
 * Loads the Gallery scene in the background: LoadGallery starts a coroutine that yields one frame
 * at a time until the load operation reports done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadSceneAsynch : MonoBehaviour {
	private string SceneName;

	// Use this for initialization
	void Start () 
	{
	}
	public void LoadGallery()
	{
		StartCoroutine (LoadYourAsyncSceneGallery());
	}
	IEnumerator LoadYourAsyncSceneGallery()
	{
		AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Gallery");
		
		while (!asyncLoad.isDone) {
			yield return null;
		}
		asyncLoad.allowSceneActivation = true;
	}
	
}

/*
 * Opens the given URL through Application.OpenURL for other components to call.
 */
using UnityEngine;

public class OpenBrowser : MonoBehaviour {

	public void OpenHTML (string url) {
        Application.OpenURL(url);
	}
}

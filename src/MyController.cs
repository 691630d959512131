/*
 * Hides the first child of every outliner image, then shows the first child of the chosen object,
 * marking it alone as selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyController : MonoBehaviour {
	public Image[] outliners;
	public void OnComponentSelection(GameObject _SelectedColor)
	{
		for (int i = 0; i < outliners.Length; i++) {
				outliners [i].transform.GetChild (0).gameObject.SetActive (false);
		}
		  _SelectedColor.transform.GetChild(0).gameObject.SetActive(true);
	}
}

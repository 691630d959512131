using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// A short message on screen: its Text child shows the message for the given seconds.
/// </summary>
public class Toast : MonoBehaviour {

	public static Toast current;

	Text message;
	int shown;

	void Awake () {
		current = this;
		message = GetComponentInChildren<Text>();
		message.gameObject.SetActive(false);
	}

	public void Show(string text, float seconds)
	{
		shown++;
		message.text = text;
		message.gameObject.SetActive(true);
		StartCoroutine(Hide(shown, seconds));
	}

	IEnumerator Hide(int number, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		// A newer message keeps its own time.
		if (number == shown)
			message.gameObject.SetActive(false);
	}
}

/*
 * Sets the language from the device's system language, then replaces each listed Text's content
 * with the localized string keyed by its GameObject name.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationTextUpdate : MonoBehaviour {
	public Text[] allTexts;
	void Start () {
		DetectSystemLanguage();
		foreach(Text txt in allTexts){
			if(txt){
			txt.text=LocalizationText.GetText(txt.gameObject.name);
			}
		}
	}
	
	void Update () {
		
	}
	/// <summary>
	/// English, Portuguese and Russian map to their own codes; every other language falls back to
	/// EN.
	/// </summary>
	void DetectSystemLanguage()
	{
		switch(Application.systemLanguage)
		{
			case SystemLanguage.English:
				LocalizationText.SetLanguage("EN");
				break;
			case SystemLanguage.Portuguese:
					LocalizationText.SetLanguage("PT");
				break;
			case SystemLanguage.Russian:
					LocalizationText.SetLanguage("RU");
				break;
			default:
					LocalizationText.SetLanguage("EN");
				break;
		}
	}
}

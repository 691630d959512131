using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The texts in one language, read from Resources/Localization/&lt;language&gt;.txt, one "key=value"
/// a line; the key is the name of the Text object that shows it.
/// </summary>
public static class LocalizationText {

	static Dictionary<string, string> texts = new Dictionary<string, string>();

	public static void SetLanguage(string language)
	{
		texts.Clear();
		TextAsset file = Resources.Load("Localization/" + language, typeof(TextAsset)) as TextAsset;
		if (file == null)
			return;
		foreach (string line in file.text.Split('\n')) {
			int equals = line.IndexOf('=');
			if (equals > 0)
				texts[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
		}
	}

	/// <summary>
	/// A key with no text in the language is returned as it is.
	/// </summary>
	public static string GetText(string key)
	{
		string text;
		if (texts.TryGetValue(key, out text))
			return text;
		return key;
	}
}

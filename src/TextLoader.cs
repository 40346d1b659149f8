/*
 * Loads a key-to-text table from the Text/Text_JP resource on the first GetText call; the system
 * language is only logged. Entries are separated by $, and each holds a key and a value split by a
 * tab, with newline characters trimmed from both ends.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class TextLoader {
	private static Dictionary<string, string> loadedText;
	
	public static void LoadText()
	{
		string language = Application.systemLanguage.ToString();
		ConsoleLogger.Log("[TEXT] System language " + language);

		string languageInit = "JP";

		TextAsset textAsset = (TextAsset)Resources.Load("Text/Text_" + languageInit);
		string[] lines = textAsset.text.Split("$".ToCharArray());

		loadedText = new Dictionary<string, string>();
		for (int i = 0, len = lines.Length; i < len; i++)
		{
			string[] line = lines[i].Split('\t');
			// Dictionary.Add throws on a duplicate key, and an entry without a tab fails on
			// line[1].
			loadedText.Add(line[0].Trim(System.Environment.NewLine.ToCharArray()), line[1].Trim(System.Environment.NewLine.ToCharArray()));
		}
	}
	
	public static string GetText(string key)
	{
		if (loadedText == null)
		{
			LoadText();
		}
		return loadedText[key];
	}
}

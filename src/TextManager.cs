using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The texts shown to the player, looked up by their key: translate["Level : {0}"]. They are read
/// on first use from Resources/texts_en.txt, one "key=value" line each (split at the first '=').
/// </summary>
public class TextManager {

	private static Dictionary<string, string> texts = null;

	public static Dictionary<string, string> translate {
		get {
			if (texts == null) {
				texts = new Dictionary<string, string>();
				TextAsset textAsset = (TextAsset)Resources.Load("texts_en", typeof(TextAsset));
				string[] lines = textAsset.text.Replace("\r", string.Empty).Split('\n');
				for (int i = 0; i < lines.Length; i++) {
					int separator = lines[i].IndexOf('=');
					if (separator > 0) {
						texts[lines[i].Substring(0, separator)] = lines[i].Substring(separator + 1);
					}
				}
			}
			return texts;
		}
	}
}

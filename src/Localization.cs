using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Texts in the system language, read from the key=value lines of Resources/Localization/LangID.
/// A language without a table falls back to English.
/// </summary>
public class Localization : MonoSingletonPersistent<Localization> {

	private string _langID;
	private Dictionary<string, string> _values = new Dictionary<string, string> ();

	public string LangID {
		get { return _langID; }
	}

	protected override void Awake () {
		_langID = Code (Application.systemLanguage);
		TextAsset table = Resources.Load ("Localization/" + _langID) as TextAsset;
		if (table == null) {
			_langID = "en";
			table = Resources.Load ("Localization/en") as TextAsset;
		}
		foreach (string line in table.text.Split ('\n')) {
			int eq = line.IndexOf ('=');
			if (eq > 0) {
				_values[line.Substring (0, eq).Trim ()] = line.Substring (eq + 1).Trim ();
			}
		}
	}

	/// <summary>
	/// Returns null for an unknown key.
	/// </summary>
	public string GetValue (string _key) {
		if (!_values.ContainsKey (_key)) return null;
		return _values[_key];
	}

	static string Code (SystemLanguage _language) {
		switch (_language) {
		case SystemLanguage.Czech: return "cs";
		case SystemLanguage.Slovak: return "sk";
		case SystemLanguage.German: return "de";
		case SystemLanguage.French: return "fr";
		case SystemLanguage.Spanish: return "es";
		case SystemLanguage.Italian: return "it";
		case SystemLanguage.Polish: return "pl";
		case SystemLanguage.Russian: return "ru";
		default: return "en";
		}
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A table of int rows keyed by their first word, read from a text resource with lines such as
/// "K1 10 15".
/// </summary>
public class FileDataStructure {

	private Dictionary<string, int[]> _data = new Dictionary<string, int[]> ();

	public FileDataStructure (string _path) {
		TextAsset file = Resources.Load (_path) as TextAsset;
		foreach (string line in file.text.Split ('\n')) {
			string[] words = line.Split (new char[] { ' ', '\t', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
			if (words.Length < 2) continue;
			int[] row = new int[words.Length - 1];
			for (int i = 1; i < words.Length; i++) {
				row[i - 1] = int.Parse (words[i]);
			}
			_data[words[0]] = row;
		}
	}

	public int[] GetData (string _key) {
		return _data[_key];
	}
}

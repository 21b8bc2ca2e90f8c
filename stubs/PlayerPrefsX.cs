// Replacement for the outside script PlayerPrefsX: int arrays kept in PlayerPrefs, here as text with
// the numbers separated by commas.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX {
	/// <summary>The saved array, or an empty one when the key is missing.</summary>
	public static int[] GetIntArray (string key) {
		string saved = PlayerPrefs.GetString (key);
		return saved == "" ? new int[0] : saved.Split (',').Select (int.Parse).ToArray ();
	}

	public static void SetIntArray (string key, int[] intArray) {
		PlayerPrefs.SetString (key, string.Join (",", intArray));
	}
}

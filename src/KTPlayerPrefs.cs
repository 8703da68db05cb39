using System;
using UnityEngine;

/// <summary>
/// Integers are stored as strings under a changed key: "&lt;hash&gt;&lt;key&gt;" holding
/// "&lt;hash&gt;$&lt;value&gt;".
/// </summary>
public static class KTPlayerPrefs {

	public static void SetInt(string key, int val) {
		// For example, SetInt(k, 42) stores "42$42", because Int32.GetHashCode returns the value
		// itself. Only the part after '$' is read back.
		PlayerPrefs.SetString(GetKey(key), GetValue(val));
		PlayerPrefs.Save();
	}

	//gets integer value
	public static int GetInt(string key) {
		return GetActualValue(key);
	}

	//sets string value
	public static void SetString(string key, string val) {
		// Strings use the raw key, so a string and an int saved under the same name are kept
		// apart.
		PlayerPrefs.SetString(key, val);
		PlayerPrefs.Save();
	}

	//gets string value
	public static string GetString(string key) {
		return PlayerPrefs.GetString(key);
	}

	//reset prefs values
	public static void Reset() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}

	static int GetActualValue(string key) {
		string data = PlayerPrefs.GetString(GetKey(key));

		if (data != null) {
			string[] parts = data.Split('$');
			
			// Data without a '$' part, or with an unparsable number after it, reads as 0.
			if (parts.Length > 1) {
				//valid key
				int val = 0;
				int.TryParse(parts[1], out val);
				return val;
			}
			else {
				return 0;
			}
		}

		return 0;
	}

	static string GetKey(string key) {
		//change key to make it more secure from changes
		return string.Empty+ key.GetHashCode()+key;
	}

	static string GetValue(int val) {
		//store hash code of the value and value itself
		return string.Empty +val.GetHashCode() + "$" + val;
	}

}

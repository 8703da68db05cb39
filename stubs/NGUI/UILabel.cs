// Plain stand-in for NGUI's label and tools (not NGUI's code): a label only holds its text.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public static class NGUITools {
	/// <summary>
	/// Both ends are included.
	/// </summary>
	public static int RandomRange(int min, int max) {
		return Random.Range(min, max + 1);
	}
}

// Plain stand-in for the Unity engine's input, time, application, log and stored prefs (not Unity's
// code). The host sets the touches, the mouse and the platform.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		// Not a Unity member: the host says whether mouse button 0 is held for the next frame.
		public static bool mouseHeld;
		static bool wasHeld, down, up;

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		internal static void Advance() {
			down = mouseHeld && !wasHeld;
			up = !mouseHeld && wasHeld;
			wasHeld = mouseHeld;
		}
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// The level loads at the end of the current frame.
		/// </summary>
		public static void LoadLevel(string name) {
			Engine.pendingLevel = name;
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {}
	}

	public sealed class HideInInspector : Attribute {}

	/// <summary>
	/// Kept in an XML file under the user's config folder, as Unity does on Linux; read on first use.
	/// </summary>
	public static class PlayerPrefs {
		static string mPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d/DefaultCompany/Game/prefs");
		static Dictionary<string, string> values;

		// Not a Unity member: a test points the prefs at another file; setting it reads the file anew.
		public static string path {
			get { return mPath; }
			set { mPath = value; values = null; }
		}

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = File.Exists(mPath)
						? XElement.Load(mPath).Elements("pref").ToDictionary(e => (string)e.Attribute("name"), e => e.Value)
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static void SetString(string key, string value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static string GetString(string key) {
			string value;
			return Values.TryGetValue(key, out value) ? value : "";
		}

		public static void Save() {
			Directory.CreateDirectory(Path.GetDirectoryName(mPath));
			new XElement("prefs", Values.Select(p => new XElement("pref", new XAttribute("name", p.Key), p.Value))).Save(mPath);
		}
	}
}

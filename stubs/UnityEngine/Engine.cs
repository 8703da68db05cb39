// Plain stand-in for the Unity engine's player loop (not a Unity member): the host registers its
// scenes, loads one and runs frames of a given length.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		internal static int frame;
		internal static string pendingLevel;
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Routine> routines = new List<Routine>();

		internal class Invocation {
			public MonoBehaviour owner;
			public string method;
			public float due;
			public float rate;
		}

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float due;
			public int frame;
		}

		/// <summary>
		/// One frame in Unity's order: Start, FixedUpdate and rigidbodies (only while time runs),
		/// Update, invokes and coroutines, timed destroys, then a pending LoadLevel.
		/// </summary>
		public static void Frame(float seconds) {
			frame++;
			Input.Advance();
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (MonoBehaviour b in Running(false)) {
				b.started = true;
				b.Send("Start", null);
			}
			if (Time.timeScale > 0) {
				SendAll("FixedUpdate");
				foreach (Rigidbody r in Live<Rigidbody>()) {
					r.transform.position += r.velocity * Time.deltaTime;
				}
			}
			SendAll("Update");

			foreach (Invocation i in invokes.ToArray()) {
				if (!i.owner) {
					invokes.Remove(i);
				}
				else if (i.due <= Time.time && invokes.Contains(i)) {
					i.due += i.rate;
					i.owner.Send(i.method, null);
				}
			}
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) {
					routines.Remove(r);
				}
				else if (r.frame < frame && r.due <= Time.time) {
					routines.Remove(r);
					Resume(r);
				}
			}
			foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToArray()) {
				destroys.Remove(d);
				if (d.Key) d.Key.DestroyNow();
			}
			if (pendingLevel != null) {
				Load(pendingLevel);
			}
		}

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad and builds the registered scene.
		/// </summary>
		public static void Load(string name) {
			pendingLevel = null;
			foreach (GameObject g in GameObject.all.ToArray()) {
				if (g && !g.kept && g.transform.parent == null) g.DestroyNow();
			}
			Application.loadedLevelName = name;
			scenes[name]();
		}

		internal static void Resume(Routine r) {
			if (r.body.MoveNext()) {
				WaitForSeconds wait = r.body.Current as WaitForSeconds;
				r.due = wait != null ? Time.time + wait.seconds : 0f;
				r.frame = frame;
				routines.Add(r);
			}
		}

		static List<T> Live<T>() where T : Component {
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();
		}

		// Checked as each is reached, since an earlier one may destroy or deactivate it.
		static IEnumerable<MonoBehaviour> Running(bool started) {
			return Live<MonoBehaviour>().Where(b => b.started == started && b && b.gameObject.activeInHierarchy);
		}

		static void SendAll(string message) {
			foreach (MonoBehaviour b in Running(true)) {
				b.Send(message, null);
			}
		}
	}
}

// Plain stand-in for the Unity engine's renderer, sound and animation (not Unity's code): no picture,
// no sound; each keeps only the state that scripts read.
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
	}

	public class AudioClip : Object {
		public float length;
	}

	/// <summary>
	/// Plays for its clip's length in game time.
	/// </summary>
	public class AudioSource : Component {
		public AudioClip clip;
		float end;

		public bool isPlaying { get { return Time.time < end; } }

		public void Play() {
			end = Time.time + clip.length;
		}
	}

	public class Animation : Component {
		string playing;

		public void CrossFade(string animation) {
			playing = animation;
		}

		public bool IsPlaying(string name) {
			return playing == name;
		}
	}
}

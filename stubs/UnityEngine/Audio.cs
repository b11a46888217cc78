// Stand-in for the Unity engine's sound: clips are silent; a source prints what it plays and at what volume.
namespace UnityEngine {
	public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }

	public class AudioClip : Object {
		public float length = 1f;
		public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
	}

	public class AudioSource : Behaviour, IDumpable {
		public AudioClip clip;
		float vol = 1f;
		public float volume { get { return vol; } set { vol = value < 0 ? 0 : value > 1 ? 1 : value; } }	// 0..1, as Unity clamps it
		public bool loop;
		public bool playOnAwake = true;
		public float spatialBlend;
		float endTime = -1f;

		public bool isPlaying { get { return endTime >= 0 && (loop || Time.time < endTime); } }
		public void Play() {
			if (clip == null) return;
			endTime = Time.time + clip.length;
			Engine.Print("[sound] " + clip.name + " volume " + volume.ToString("0.00") + (loop ? " loop" : ""));
		}
		public void Stop() { endTime = -1f; }
		public string Describe() { return isPlaying ? "playing " + clip.name : null; }
	}
}

// Stand-in for Unity's engine (UnityEngine): AudioSource and AudioClip. Nothing is heard:
// every clip started is recorded in AudioSource.Played, and a source plays for its clip's length.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; set; }
	}

	public sealed class AudioSource : Behaviour
	{
		// Names of the clips started, in order (Play and PlayOneShot), since the last EngineHost.Reset.
		public static readonly List<string> Played = new List<string>();

		public AudioClip clip;
		public float volume = 1;
		public bool loop, playOnAwake = true;
		float _until = -1;   // real time the current sound ends; -1 when stopped

		public bool isPlaying => _until >= 0 && (loop || Time.realtimeSinceStartup < _until);

		public void Play() { if (clip == null) return; Record(clip); _until = Time.realtimeSinceStartup + clip.length; }
		public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1);
		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			if (c == null) return;
			Record(c);
			_until = System.Math.Max(_until, Time.realtimeSinceStartup + c.length);
		}
		public void Stop() { _until = -1; }

		static void Record(AudioClip c) => Played.Add(c.name);

		internal override void EngineAwake() { if (playOnAwake && clip != null) Play(); }
	}
}

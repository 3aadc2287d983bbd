// Stand-in for Unity's engine (UnityEngine): AudioSource and AudioClip. Nothing is heard:
// every clip started is recorded in AudioSource.Played.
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

		public void Play() { if (clip == null) return; Record(clip); }
		public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1);
		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			if (c == null) return;
			Record(c);
		}
		public void Stop() { }

		static void Record(AudioClip c) => Played.Add(c.name);

		internal override void EngineAwake() { if (playOnAwake && clip != null) Play(); }
	}
}

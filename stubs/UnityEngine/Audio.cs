// Stand-in for UnityEngine's audio types: AudioSource, AudioClip and AudioListener. No sound is made; the source keeps its clip, settings and playing state.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip() { name = ""; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float spatialBlend { get; set; }
		public bool loop { get; set; }
		/// <summary>True from Play until Stop (the clip is not timed).</summary>
		public bool isPlaying { get; private set; }
		/// <summary>Stand-in only: the clip given to the last PlayOneShot.</summary>
		public AudioClip lastOneShot { get; private set; }

		public void Play() { if (clip != null) isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}
}

// Stands in for Unity's engine API: AudioSource and AudioClip. Nothing is heard; the source keeps
// its clip, volume and play state.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get { return 0f; } }
		public bool UnloadAudioData() { return true; }
	}

	public class AudioSource : Behaviour
	{
		[System.NonSerialized] bool m_Playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get { return m_Playing; } }

		public void Play() { m_Playing = clip != null; }
		public void PlayDelayed(float delay) { Play(); }
		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }
		public void UnPause() { m_Playing = clip != null; }
	}
}

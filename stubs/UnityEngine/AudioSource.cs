// Stand-in for the Unity engine: UnityEngine.AudioSource, plays AudioClips. There is no sound
// device: a source keeps its settings and counts a clip as playing for the clip's length of game
// time (pitch speeds it up), or until stopped when it loops.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		private bool _playing;
		private float _startTime;

		public bool isPlaying
		{
			get
			{
				if (!_playing) return false;
				if (loop) return true;
				float tLength = clip == null ? 0f : clip.length;
				return (Time.time - _startTime) * pitch < tLength;
			}
		}

		public void Play()
		{
			_playing = clip != null;
			_startTime = Time.time;
		}

		public void Stop() { _playing = false; }
	}
}

// Stand-in for Unity's engine (UnityEngine), not Unity's code: the components and assets that the
// game scripts use, with only the members they call.
namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return FindObjectOfType<Camera>(); }
		}
	}

	public class LensFlare : Behaviour
	{
		public float brightness = 1f;
	}

	public class Cubemap : Object
	{
	}

	/// <summary>
	/// Plays no sound: it keeps the state that the scripts read, and time runs from Play.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		private float mPlayTime;

		public bool isPlaying { get; private set; }

		public float time
		{
			get { return isPlaying ? Time.time - mPlayTime : 0f; }
		}

		public void Play()
		{
			isPlaying = true;
			mPlayTime = Time.time;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}

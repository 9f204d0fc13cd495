// Stand-in for the Unity engine: Camera, AudioSource, Animator, ParticleSystem and plain assets (clips, textures, text).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		[SerializeField] Color background = Color.black;
		public float orthographicSize = 1f;
		public Color backgroundColor { get { return background; } set { background = value; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float k = orthographicSize * 2f / Screen.height;
			Vector3 c = transform.position;
			return new Vector3((p.x - Screen.width / 2f) * k + c.x, (p.y - Screen.height / 2f) * k + c.y, p.z + c.z);
		}
	}

	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip audioClip;
		[SerializeField] float audioVolume = 1f;
		bool playing;
		public int playCount { get; private set; }
		public AudioClip clip { get { return audioClip; } set { audioClip = value; } }
		public float volume { get { return audioVolume; } set { audioVolume = value; } }
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// isPlaying stays true until Stop, since nothing here ends playback; in Unity it turns
		/// false when the clip finishes.
		/// </summary>
		public void Play() { playing = true; playCount++; }
		public void Stop() { playing = false; }
	}

	public sealed class Animator : Behaviour
	{
		[SerializeField] float animatorSpeed = 1f;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public float speed { get { return animatorSpeed; } set { animatorSpeed = value; } }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
	}

	public struct AnimatorStateInfo { }

	public sealed class AnimationState { }

	public sealed class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		/// <summary>
		/// Does nothing, unlike Unity, which advances the particles.
		/// </summary>
		public void Simulate(float t, bool withChildren, bool restart) { }
	}

	public sealed class AudioClip : Object { }
	public sealed class AnimationClip : Object { }
	public class Texture : Object { }

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public override string ToString() { return text; }
	}
}

// Plain stand-in for the Unity engine (a host program, not rebuilt): the built-in components that
// the game's scripts use. Art is a blank placeholder; sound is printed, not played.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A box collider centred on its object.</summary>
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool Contains(Vector2 point)
		{
			Vector3 position = transform.position;
			return Mathf.Abs(point.x - position.x) < size.x / 2 && Mathf.Abs(point.y - position.y) < size.y / 2;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
		public void MovePosition(Vector2 target) { position = target; }
	}

	/// <summary>An orthographic camera looking along +z; Screen gives its aspect.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main { get { GameObject go = GameObject.FindWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			return transform.position + new Vector3((screen.x * 2 / Screen.width - 1) * halfWidth,
				(screen.y * 2 / Screen.height - 1) * orthographicSize, -transform.position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 offset = world - transform.position;
			return new Vector3((offset.x / halfWidth + 1) * Screen.width / 2, (offset.y / orthographicSize + 1) * Screen.height / 2);
		}
	}

	public class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	public class AnimationClip : Object
	{
		public float length;
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent animationEvent) { events.Add(animationEvent); }
	}

	/// <summary>Legacy animation: named clips that play for their length and send their events to the
	/// behaviours of this object.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip _playing;
		float _time;

		public void AddClip(AnimationClip clip, string newName) { clips[clip.name = newName] = clip; }
		public AnimationClip GetClip(string name) { AnimationClip found; clips.TryGetValue(name, out found); return found; }
		public bool IsPlaying(string name) { return _playing != null && _playing.name == name; }
		public void Play() { _playing = clip; _time = 0; }

		void Update()
		{
			if (_playing == null) return;
			AnimationClip playing = _playing;
			float from = _time;
			_time += Time.deltaTime;
			if (_time >= playing.length - 1e-4f) _playing = null;
			foreach (AnimationEvent animationEvent in playing.events)
				if ((from == 0 || animationEvent.time > from + 1e-4f) && animationEvent.time <= _time + 1e-4f)
					Engine.send(gameObject, animationEvent.functionName);
		}
	}

	/// <summary>The engine's state-machine animator; the game only asks for it.</summary>
	public class Animator : Behaviour { }

	public class AudioClip : Object { }

	/// <summary>Prints what it plays and at what volume; nothing while muted.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1;
		public bool isPlaying;

		void Awake() { if (clip != null) Play(); }
		public void Play() { isPlaying = true; PlayOneShot(clip); }

		public void PlayOneShot(AudioClip clip)
		{
			if (!mute) MonoBehaviour.print("plays " + clip.name + " at volume " + volume);
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}

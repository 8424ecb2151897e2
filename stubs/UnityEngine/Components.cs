// Stand-in for the Unity engine's built-in components and assets (Camera, renderers, sprites,
// materials, Animator, AudioSource, 2D colliders, CanvasGroup): only the members that the game's
// scripts and the example call. Nothing is drawn; audio prints what it plays.
using System.Collections.Generic;

namespace UnityEngine
{
	// Orthographic: the view is orthographicSize * 2 world units high and centred on the camera.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public int pixelWidth = 1280, pixelHeight = 720;

		public static Camera main
		{
			get
			{
				foreach (var c in Engine.Components<Camera>())
					if (c.tag == "MainCamera")
						return c;
				return null;
			}
		}

		float UnitsPerPixel { get { return orthographicSize * 2 / pixelHeight; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + pixelWidth / 2f, (p.y - c.y) / UnitsPerPixel + pixelHeight / 2f, p.z - c.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			var c = transform.position;
			return new Vector3(c.x + (s.x - pixelWidth / 2f) * UnitsPerPixel, c.y + (s.y - pixelHeight / 2f) * UnitsPerPixel, c.z + s.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z)); }
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	// A blank placeholder: a name and a size in world units.
	public class Sprite : Object
	{
		public Vector2 size;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public Bounds bounds
		{
			get
			{
				var size = sprite == null ? Vector2.zero : sprite.size;
				return new Bounds(transform.position, Vector3.Scale(size, transform.localScale));
			}
		}
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length;
		public readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	// Plays clips by state name; a clip's events call their methods on this object at their times.
	public class Animator : Behaviour
	{
		public List<AnimationClip> clips = new List<AnimationClip>();
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();
		AnimationClip playing;
		float time;

		public void SetBool(string name, bool value) { bools[name] = value; }
		public void Play(string stateName)
		{
			playing = clips.Find(c => c.name == stateName);
			time = 0;
		}

		internal override void Tick()
		{
			if (playing == null)
				return;
			var clip = playing;
			float from = time;
			time += Time.deltaTime;
			if (time >= clip.length)
				playing = null;
			foreach (var e in clip.events)
				if (e.time >= from && (e.time < time || playing == null))
					Engine.Send(gameObject, e.functionName, null, true);
		}
	}

	public class AudioClip : Object { }

	// A device: it prints what it plays unless muted.
	public class AudioSource : Behaviour
	{
		public bool mute;
		public AudioClip clip;
		public void Play() { PlayOneShot(clip); }
		public void PlayOneShot(AudioClip sound)
		{
			if (!mute && sound != null)
				Engine.Print("Sound: " + sound.name);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
		public Bounds bounds { get { return new Bounds(transform.position + (Vector3)offset, Vector3.Scale(size, transform.localScale)); } }
	}

	public class BoxCollider2D : Collider2D { }

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}
}

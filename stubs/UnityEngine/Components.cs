// Stand-in for the Unity engine (not Unity itself): bodies, colliders, renderers, sound, animation
// and textures. Nothing is drawn or heard; each keeps the state that the scripts read.
using System;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;
		[NonSerialized] bool sleeping;

		public void AddForce (Vector2 force) { velocity = velocity + force * (Time.deltaTime / mass); }
		public void Sleep () { sleeping = true; }
		public void WakeUp () { sleeping = false; }
		public bool IsSleeping () { return sleeping; }
		public bool IsAwake () { return !sleeping; }

		internal override void Tick (float scaled, float unscaled)
		{
			if (sleeping) return;
			velocity = velocity + new Vector2 (0, -9.81f * gravityScale * scaled);
			transform.position = transform.position + (Vector3)(velocity * scaled);
		}
	}

	// A circle; a box with its corners rounded by radius when it is a BoxCollider2D. Not turned.
	public class Collider2D : Behaviour
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);
		public BoxCollider2D () { radius = 0; }
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Collider2D collider;
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		[NonSerialized] Material ownMaterial;
		public Material material { get { return ownMaterial ?? (ownMaterial = new Material ()); } }
		// Nothing is drawn here: visible unless the host sets it off.
		public bool isVisible { get; set; } = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Sprite : Object { }

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}

	public class GUITexture : Behaviour
	{
		public Texture2D texture;
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		[NonSerialized] float playedFor = -1;

		public void Play () { playedFor = 0; }
		public bool isPlaying { get { return clip != null && playedFor >= 0 && (loop || playedFor < clip.length); } }

		internal override void Tick (float scaled, float unscaled) { if (playedFor >= 0) playedFor += unscaled; }
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] bool stopped;
		public bool isPlaying { get { return !stopped; } }
		public void Stop () { stopped = true; }
	}

	public struct AnimatorStateInfo
	{
		public int fullPathHash;
	}

	public class Animator : Behaviour
	{
		// Stand-in for the animation clip: its state turns to "Base Layer.Done" after this many seconds.
		public float clipLength = 1;
		[NonSerialized] float elapsed;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer)
		{
			return new AnimatorStateInfo { fullPathHash = StringToHash (elapsed >= clipLength ? "Base Layer.Done" : "Base Layer.Play") };
		}

		public static int StringToHash (string name)
		{
			int hash = 17;
			foreach (char c in name) hash = hash * 31 + c;
			return hash;
		}

		internal override void Tick (float scaled, float unscaled) { elapsed += scaled; }
	}

	public class AsyncOperation
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		internal int scene;
	}
}

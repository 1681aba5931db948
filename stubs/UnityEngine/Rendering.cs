// Stand-in for Unity's engine: what draws or plays (Animation, AudioSource, renderers, Material, Shader, Camera, textures, sprites, particles, colliders), holding what the code sets; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	// One clip of an Animation. There are no clips here: each is taken to last one second of
	// scaled game time (at speed 1); played once it then stops, looped it plays until stopped.
	public sealed class AnimationState
	{
		readonly Animation owner;
		float mSpeed = 1f;
		float baseTime;
		double mark;
		internal bool playing;

		internal AnimationState(Animation owner, string name)
		{
			this.owner = owner;
			this.name = name;
		}

		public string name { get; private set; }
		public WrapMode wrapMode { get; set; }
		public float length { get { return 1f; } }

		public float speed
		{
			get { return mSpeed; }
			set
			{
				Rebase();
				mSpeed = value;
			}
		}

		public float time
		{
			get { return playing ? baseTime + (float)(EngineLoop.time - mark) * mSpeed : baseTime; }
			set
			{
				baseTime = value;
				mark = EngineLoop.time;
			}
		}

		void Rebase() { time = time; }

		internal bool IsPlaying
		{
			get
			{
				WrapMode mode = wrapMode == WrapMode.Default ? owner.wrapMode : wrapMode;
				return playing && (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever || time < length);
			}
		}
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public WrapMode wrapMode { get; set; }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s))
					states[name] = s = new AnimationState(this, name);
				return s;
			}
		}

		// Plays the clip from its start and stops the others.
		public bool Play(string animation)
		{
			Stop();
			AnimationState s = this[animation];
			s.time = 0f;
			s.playing = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values)
				s.playing = false;
		}

		public void Stop(string name) { this[name].playing = false; }

		public bool IsPlaying(string name) { return states.ContainsKey(name) && states[name].IsPlaying; }

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states.Values)
					if (s.IsPlaying)
						return true;
				return false;
			}
		}
	}

	// Playing from Play until Stop.
	public class AudioSource : Behaviour
	{
		public float volume = 1f;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Sprite : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			properties = new Dictionary<string, object>(source.properties);
		}

		public Shader shader { get; set; }

		public Texture mainTexture
		{
			get { return Get("tex:_MainTex") as Texture; }
			set { properties["tex:_MainTex"] = value; }
		}

		public Vector2 mainTextureScale
		{
			get { return Get("scale:_MainTex") is Vector2 v ? v : Vector2.one; }
			set { SetTextureScale("_MainTex", value); }
		}

		public void SetTextureOffset(string name, Vector2 value) { properties["offset:" + name] = value; }
		public void SetTextureScale(string name, Vector2 value) { properties["scale:" + name] = value; }
		public void SetFloat(string name, float value) { properties["float:" + name] = value; }
		public void SetColor(string name, Color value) { properties["color:" + name] = value; }

		object Get(string key)
		{
			object v;
			return properties.TryGetValue(key, out v) ? v : null;
		}
	}

	public class Renderer : Component
	{
		Material mShared;
		bool instanced;

		public bool enabled = true;

		public Material sharedMaterial
		{
			get { return mShared; }
			set
			{
				mShared = value;
				instanced = false;
			}
		}

		// The first use makes this renderer its own copy of the shared material, as in Unity.
		public Material material
		{
			get
			{
				if (!instanced)
				{
					mShared = mShared != null ? new Material(mShared) : new Material((Shader)null);
					instanced = true;
				}
				return mShared;
			}
			set { sharedMaterial = value; }
		}

		public Material[] materials { get { return new[] { material }; } }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Camera : Behaviour { }

	public class ParticleAnimator : Component
	{
		Color[] mColors = { Color.white, Color.white, Color.white, Color.white, Color.white };

		// A copy each way, as in Unity.
		public Color[] colorAnimation
		{
			get { return (Color[])mColors.Clone(); }
			set { mColors = (Color[])value.Clone(); }
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}
}

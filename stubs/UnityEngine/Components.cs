// Stand-in for the Unity engine: Animation, audio, Camera, ParticleSystem, renderers, materials, textures, GUI, Gizmos, Graphics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float time;
		public float length;
		public float weight = 1f;
		public bool enabled;
		public WrapMode wrapMode;

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
	}

	// A played clip never keeps the game waiting: it counts as playing until the end of the next frame.
	public class Animation : Behaviour
	{
		[NonSerialized]
		private Dictionary<string, AnimationState> states;
		[NonSerialized]
		private Dictionary<string, int> playingUntil;
		public WrapMode wrapMode;
		public bool playAutomatically = true;

		private Dictionary<string, int> Playing => playingUntil ??= new Dictionary<string, int>();

		public AnimationState this[string name]
		{
			get
			{
				states ??= new Dictionary<string, AnimationState>();
				if (!states.TryGetValue(name, out AnimationState s))
				{
					s = new AnimationState { name = name, wrapMode = wrapMode };
					states[name] = s;
				}
				return s;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (int until in Playing.Values)
				{
					if (Time.frameCount <= until)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			return Playing.TryGetValue(name, out int until) && Time.frameCount <= until;
		}

		public bool Play()
		{
			return Play("");
		}

		public bool Play(string animation)
		{
			Playing.Clear();
			Playing[animation] = Time.frameCount + 1;
			this[animation].time = 0f;
			this[animation].enabled = true;
			return true;
		}

		public bool Play(string animation, PlayMode mode)
		{
			return Play(animation);
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			Play(animation);
		}

		public AnimationState PlayQueued(string animation)
		{
			return PlayQueued(animation, QueueMode.CompleteOthers);
		}

		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			Playing[animation] = Time.frameCount + 1;
			return this[animation];
		}

		public void Stop()
		{
			Playing.Clear();
		}

		public void Stop(string name)
		{
			Playing.Remove(name);
		}

		public void Rewind()
		{
			if (states is not null)
			{
				foreach (AnimationState s in states.Values)
				{
					s.time = 0f;
				}
			}
		}

		public void Rewind(string name)
		{
			this[name].time = 0f;
		}

		public void Sample()
		{
		}
	}

	public class AudioClip : Object
	{
		public float length => 0f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		[NonSerialized]
		private bool playing;
		[NonSerialized]
		private bool paused;
		[NonSerialized]
		private int playingUntil;

		// A looping source plays until stopped; any other counts as playing until the end of the next frame.
		public bool isPlaying => playing && !paused && (loop || Time.frameCount <= playingUntil);

		public void Play()
		{
			playing = true;
			paused = false;
			playingUntil = Time.frameCount + 1;
		}

		public void Play(ulong delay)
		{
			Play();
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}

		public void Stop()
		{
			playing = false;
			paused = false;
		}

		public void Pause()
		{
			paused = true;
		}

		public void UnPause()
		{
			paused = false;
		}
	}

	public class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency = 5000f;
		public float lowpassResonanceQ = 1f;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Color backgroundColor = Color.black;

		// The first active, enabled Camera tagged "MainCamera"; else the first active, enabled Camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Object o in EngineLoop.FindAll(typeof(Camera), false))
				{
					Camera c = (Camera)o;
					if (!c.enabledFlag)
					{
						continue;
					}
					if (c.go.tag == "MainCamera")
					{
						return c;
					}
					first ??= c;
				}
				return first;
			}
		}
	}

	public class ParticleSystem : Component
	{
		[NonSerialized]
		private bool playing;
		[NonSerialized]
		private int count;

		public bool isPlaying => playing;
		public bool isStopped => !playing;
		public int particleCount => count;

		public void Play()
		{
			playing = true;
		}

		public void Play(bool withChildren)
		{
			Play();
		}

		public void Stop()
		{
			playing = false;
		}

		public void Stop(bool withChildren)
		{
			Stop();
		}

		public void Clear()
		{
			count = 0;
		}

		public void Emit(int count)
		{
			this.count += count;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized]
		private bool ownMaterial;

		// Reading `material` gives this renderer its own copy of the shared material, as in Unity.
		public Material material
		{
			get
			{
				if (!ownMaterial || sharedMaterial is null)
				{
					sharedMaterial = sharedMaterial is null ? new Material((Shader)null) : new Material(sharedMaterial);
					ownMaterial = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				ownMaterial = true;
			}
		}

		public Material[] materials
		{
			get { return new[] { material }; }
			set { material = value is not null && value.Length > 0 ? value[0] : null; }
		}

		public Material[] sharedMaterials
		{
			get { return new[] { sharedMaterial }; }
			set { sharedMaterial = value is not null && value.Length > 0 ? value[0] : null; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Shader : Object
	{
		public bool isSupported => true;

		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Material : Object
	{
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Shader shader;

		internal Material()
			: this((Shader)null)
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader is null ? "Material" : shader.name;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			properties = new Dictionary<string, object>(source.properties);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetFloat(string name, float value)
		{
			properties[name] = value;
		}

		public float GetFloat(string name)
		{
			return properties.TryGetValue(name, out object v) && v is float f ? f : 0f;
		}

		public void SetTexture(string name, Texture value)
		{
			properties[name] = value;
		}

		public Texture GetTexture(string name)
		{
			return properties.TryGetValue(name, out object v) ? v as Texture : null;
		}

		public void SetColor(string name, Color value)
		{
			properties[name] = value;
		}

		public Color GetColor(string name)
		{
			return properties.TryGetValue(name, out object v) && v is Color c ? c : Color.white;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; } = 1;
		public virtual int height { get; set; } = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture()
		{
		}

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
	}

	public sealed class GUILayoutOption
	{
	}

	public class GUI
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}

	public class GUILayout
	{
		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
		}

		public static void EndHorizontal()
		{
		}

		public static void Label(string text, params GUILayoutOption[] options)
		{
		}

		public static string TextArea(string text, params GUILayoutOption[] options)
		{
			return text;
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption();
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}

	public class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest)
		{
		}

		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
		}

		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
		{
		}
	}

	public class RenderSettings
	{
		public static Material skybox { get; set; }
	}
}

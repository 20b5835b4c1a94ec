// Stand-in for the Unity engine: Animation, audio, Camera, ParticleSystem, renderers, materials, textures, GUI, Gizmos, Graphics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public float speed = 1f;
	}

	// A played clip never keeps the game waiting: it counts as playing until the end of the next frame.
	public class Animation : Behaviour
	{
		[NonSerialized]
		private Dictionary<string, AnimationState> states;
		[NonSerialized]
		private Dictionary<string, int> playingUntil;

		private Dictionary<string, int> Playing => playingUntil ??= new Dictionary<string, int>();

		public AnimationState this[string name]
		{
			get
			{
				states ??= new Dictionary<string, AnimationState>();
				if (!states.TryGetValue(name, out AnimationState s))
				{
					s = new AnimationState();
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

		public bool Play(string animation)
		{
			Playing.Clear();
			Playing[animation] = Time.frameCount + 1;
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public AnimationState PlayQueued(string animation)
		{
			Playing[animation] = Time.frameCount + 1;
			return this[animation];
		}

		public void Stop()
		{
			Playing.Clear();
		}

		/// <summary>
		/// Does nothing here, while Unity's Rewind sets the named animation back to its start.
		/// </summary>
		public void Rewind(string name)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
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

		/// <summary>
		/// Plays nothing here. Unity plays the clip once, at volume times volumeScale.
		/// </summary>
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
	}

	public class Camera : Behaviour
	{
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
					// An untagged enabled camera stands in when none is tagged, whereas Unity's
					// Camera.main gives null.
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

		public bool isPlaying => playing;

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}

		/// <summary>
		/// Emits nothing here, while Unity emits count particles at once.
		/// </summary>
		public void Emit(int count)
		{
		}
	}

	public class Renderer : Component
	{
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
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Shader : Object
	{
		/// <summary>
		/// Every name gives a new Shader here, even one that does not exist, whereas Unity returns
		/// null for an unknown name.
		/// </summary>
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

		internal Material()
			: this((Shader)null)
		{
		}

		public Material(Shader shader)
		{
			name = shader is null ? "Material" : shader.name;
		}

		public Material(Material source)
		{
			name = source.name;
			properties = new Dictionary<string, object>(source.properties);
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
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
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}

		/// <summary>
		/// The size is ignored here, unlike Unity, which makes a width by height texture.
		/// </summary>
		public Texture2D(int width, int height)
		{
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture()
		{
		}

		public RenderTexture(int width, int height, int depth)
		{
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
	}

	public class RenderSettings
	{
		public static Material skybox { get; set; }
	}
}

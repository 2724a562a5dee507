// Stand-in for the Unity 3/4 engine (not Unity's code): rendering, light, audio, terrain and particle components; they hold their values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		int w, h;
		Color[] pixels;
		public Texture2D(int width, int height) { w = Math.Max(width, 1); h = Math.Max(height, 1); pixels = new Color[w * h]; }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = color; }
		/// <summary>
		/// Empty here, while Unity's Apply uploads the set pixels to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		/// <summary>
		/// Ignores width, height and depth, which Unity's RenderTexture keeps.
		/// </summary>
		public RenderTexture(int width, int height, int depth) { }
	}

	public class Material : Object
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		internal Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
		public void SetTextureScale(string propertyName, Vector2 scale) { }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
	}

	public class Mesh : Object { }
	public class TextMesh : Component
	{
		public string text { get; set; }
	}
	public class Font : Object { }
	public class Flare : Object { }

	public class Renderer : Component
	{
		Material shared, instance;
		public bool enabled { get; set; }
		public Renderer() { enabled = true; }
		public Material sharedMaterial { get { if ((object)shared == null) shared = new Material(); return shared; } }
		public Material material { get { if ((object)instance == null) { instance = new Material(); instance.mainTexture = sharedMaterial.mainTexture; } return instance; } }
		internal override void OnCloned(Dictionary<Object, Object> map) { instance = null; }
	}
	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Returns the first enabled camera on an active object, with no tag test, unlike Unity,
		/// which looks for the camera tagged MainCamera.
		/// </summary>
		public static Camera mainCamera
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					if (go.destroyed || !go.activeSelf) continue;
					Camera c = go.Get<Camera>();
					if ((object)c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public float orthographicSize { get; set; }
		public int cullingMask { get; set; }
		public float farClipPlane { get; set; }
		public Color backgroundColor { get; set; }
	}

	public enum LightRenderMode { Auto = 0, ForcePixel = 1, ForceVertex = 2 }
	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

	public class Light : Behaviour
	{
		public LightRenderMode renderMode { get; set; }
		public LightShadows shadows { get; set; }
		public float range { get; set; }
		public float intensity { get; set; }
		public Color color { get; set; }
		public Flare flare { get; set; }
	}

	public class LensFlare : Behaviour { }
	public class Projector : Behaviour { }

	public class AudioClip : Object
	{
		float seconds;
		public float length { get { return seconds; } }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.seconds = frequency > 0 ? (float)lengthSamples / frequency : 0f;
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		float vol = 1f;
		public AudioClip clip { get; set; }
		public float pitch { get; set; }
		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
		public AudioSource() { pitch = 1f; }
		/// <summary>
		/// These calls play nothing in this stub, unlike Unity, where they play the clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class AudioListener : Behaviour
	{
		static float masterVolume = 1f;
		public static float volume { get { return masterVolume; } set { masterVolume = Mathf.Clamp01(value); } }
		public static bool pause { get; set; }
	}

	public class Terrain : MonoBehaviour
	{
		public float basemapDistance { get; set; }
		public float detailObjectDistance { get; set; }
		public float treeDistance { get; set; }
		public float treeBillboardDistance { get; set; }
		public float treeCrossFadeLength { get; set; }
		public int treeMaximumFullLODCount { get; set; }
		public float heightmapPixelError { get; set; }
		public int heightmapMaximumLOD { get; set; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; }
		public float minEmission { get; set; }
		public float maxEmission { get; set; }
	}

	public class AnimationCurve { }
}

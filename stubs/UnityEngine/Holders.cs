// Stand-in for the Unity engine's plain holders: renderers and materials, text, meshes, sound,
// lights and particles. They keep what the game sets; nothing is drawn or heard.
using System;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] bool instanced;
		/// <summary>Reading it gives the renderer its own copy, as in Unity.</summary>
		public Material material
		{
			get { if (!instanced) { sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial); instanced = true; } return sharedMaterial; }
			set { sharedMaterial = value; instanced = true; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class Mesh : Object { }
	public class MeshFilter : Component { public Mesh mesh; }

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class AudioClip : Object { public float length = 1; }

	/// <summary>Play marks it playing for its clip's length (for ever while it loops).</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, dopplerLevel = 1, minDistance = 1, maxDistance = 500;
		public bool loop;
		[NonSerialized] float playedAt = float.NegativeInfinity;
		public void Play() => playedAt = Time.realtimeSinceStartup;
		public void Stop() => playedAt = float.NegativeInfinity;
		public bool isPlaying => clip != null && playedAt > float.NegativeInfinity && (loop || Time.realtimeSinceStartup - playedAt < clip.length);
	}

	public class Light : Behaviour { public float intensity = 1; }

	/// <summary>Alive for its duration after its object is shown, for ever while it loops.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1;
		public bool loop;
		[NonSerialized] float shownAt;
		internal override void Activated() => shownAt = Time.time;
		public bool IsAlive(bool withChildren = true) => loop || Time.time - shownAt < duration;
	}
}

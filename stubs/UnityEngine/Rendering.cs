// Stand-in for Unity's rendering, animation, audio and particle components. Nothing is drawn or
// heard: each keeps the state the scripts read back (colours, bounds, clip times, playing flags),
// animation clips advance with time and fire their events, and a sound that plays unmuted prints
// a line naming its clip, which is this stand-in's speaker.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public Color backgroundColor;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (var go in Engine.Objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						var cam = go.GetComponent<Camera>();
						if (cam != null && cam.enabled) return cam;
					}
				return null;
			}
		}

		internal float HalfHeight { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			var t = transform;
			float hv = HalfHeight * v.z, hh = hv * aspect;
			return t.position + t.forward * v.z + t.right * ((v.x - 0.5f) * 2 * hh) + t.up * ((v.y - 0.5f) * 2 * hv);
		}
	}

	public static class GeometryUtility
	{
		/// <summary>The six planes of the camera's view, their normals pointing inside.</summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			var t = camera.transform;
			Vector3 p = t.position, f = t.forward, u = t.up, r = t.right;
			float hv = camera.HalfHeight, hh = hv * camera.aspect;
			Vector3 tl = f + u * hv - r * hh, tr = f + u * hv + r * hh, bl = f - u * hv - r * hh, br = f - u * hv + r * hh;
			Plane Side(Vector3 a, Vector3 b)
			{
				Vector3 n = Vector3.Cross(a, b);
				if (Vector3.Dot(n, f) < 0) n = -n;
				return new Plane(n, p);
			}
			return new[] { Side(bl, tl), Side(tr, br), Side(br, bl), Side(tl, tr),
				new Plane(f, p + f * camera.nearClipPlane), new Plane(-f, p + f * camera.farClipPlane) };
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (var pl in planes)
			{
				Vector3 pv = new Vector3(pl.normal.x >= 0 ? bounds.max.x : bounds.min.x,
					pl.normal.y >= 0 ? bounds.max.y : bounds.min.y, pl.normal.z >= 0 ? bounds.max.z : bounds.min.z);
				if (Vector3.Dot(pl.normal, pv) + pl.distance < 0) return false;
			}
			return true;
		}
	}

	public sealed class Material : Object
	{
		public Color color = Color.white;
		public Material(Material source) { color = source.color; name = source.name; }
		public Material() { }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial = new Material();
		bool m_instanced;
		public Material material
		{
			get
			{
				if (!m_instanced) { sharedMaterial = new Material(sharedMaterial); m_instanced = true; }
				return sharedMaterial;
			}
		}
		/// <summary>
		/// Unity gives a renderer's bounds from its drawn geometry; this base class returns a box
		/// of size zero at the object's position.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public override Bounds bounds
		{
			// The box is always centred on the transform, since the pivot given to Sprite.Create
			// is ignored; in Unity an off-centre pivot shifts the bounds away from the position.
			get { return new Bounds(transform.position, sprite == null ? Vector3.zero : Vector3.Scale(sprite.bounds.size, transform.lossyScale)); }
		}
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
	}

	public sealed class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Unity's BakeMesh writes the mesh as posed by the current bones; here it copies the
		/// shared mesh's vertices unchanged.
		/// </summary>
		public void BakeMesh(Mesh mesh) { mesh.vertices = sharedMesh == null ? new Vector3[0] : (Vector3[])sharedMesh.vertices.Clone(); }
	}

	public sealed class LineRenderer : Renderer
	{
		Vector3[] m_positions = new Vector3[0];
		public int numPositions { get { return m_positions.Length; } set { Array.Resize(ref m_positions, value); } }
		public void SetPosition(int index, Vector3 position) { m_positions[index] = position; }
	}

	public enum TextureFormat { ARGB32 = 5 }

	public sealed class Texture2D : Object
	{
		Color[] m_pixels;
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

		public bool Resize(int width, int height)
		{
			this.width = width;
			this.height = height;
			m_pixels = new Color[width * height];
			return true;
		}

		/// <summary>Reads the screen; nothing is rendered here, so the pixels read are blank (opaque black).</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					if (destX + x < width && destY + y < height) m_pixels[(destY + y) * width + destX + x] = Color.black;
		}

		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					var c = m_pixels[y * width + x];
					foreach (float f in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)Math.Round(Mathf.Clamp01(f) * 255));
				}
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new MemoryStream();
			WriteInt(header, width);
			WriteInt(header, height);
			header.Write(new byte[] { 8, 6, 0, 0, 0 });
			Chunk(png, "IHDR", header.ToArray());
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw.ToArray());
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>A texture the size that a PNG's header gives (the pixels are not decoded).</summary>
		internal static Texture2D FromPNG(byte[] png)
		{
			if (png == null || png.Length < 24 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G') return new Texture2D(8, 8);
			int w = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
			int h = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
			return new Texture2D(w, h);
		}

		static void WriteInt(Stream s, int v) { s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }); }

		static uint Crc(byte[] data)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in data)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			return ~crc;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			WriteInt(s, data.Length);
			var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(body);
			WriteInt(s, (int)Crc(body));
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100); }
		/// <summary>
		/// The pivot argument is dropped, so Sprite.bounds is always centred on zero, unlike Unity,
		/// where the bounds follow the pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture.name };
		}
	}

	public enum WrapMode { Once = 1, Loop = 2 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public sealed class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode = WrapMode.Once;
		internal List<AnimationEvent> m_events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { m_events.Add(evt); }
		/// <summary>Poses the object at that time of the clip; blank clips carry no curves, so nothing moves.</summary>
		public void SampleAnimation(GameObject go, float time) { }
	}

	[Serializable]
	public sealed class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float time;
		public float speed = 1;
		public bool enabled;
		public float length { get { return clip.length; } }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		List<AnimationState> m_states = new List<AnimationState>();

		public void AddClip(AnimationClip clip, string newName)
		{
			m_states.Add(new AnimationState { clip = clip, name = newName });
			if (this.clip == null) this.clip = clip;
		}

		public AnimationState this[string name] { get { return m_states.FirstOrDefault(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return m_states.GetEnumerator(); }
		public bool isPlaying { get { return m_states.Any(s => s.enabled); } }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			var state = this[animation];
			if (state == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (var s in m_states) if (s != state) s.enabled = false;
			if (!state.enabled) state.time = 0;
			state.enabled = true;
			return true;
		}
		/// <summary>
		/// Unity blends into the new clip over fadeLength seconds; here the fade length is ignored
		/// and the clip plays at once, stopping the others.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { foreach (var s in m_states) { s.enabled = false; s.time = 0; } }
		public void Rewind() { foreach (var s in m_states) s.time = 0; }

		internal static void StepAll(float dt)
		{
			foreach (var go in Engine.Objects.ToArray())
				if (go.activeInHierarchy)
					foreach (var anim in go.m_components.OfType<Animation>().ToArray())
						if (anim.enabled) anim.Step(dt);
		}

		void Step(float dt)
		{
			foreach (var s in m_states.ToArray())
			{
				if (!s.enabled || s.clip == null) continue;
				float from = s.time, to = s.time + dt * s.speed, len = Math.Max(s.clip.length, 1e-4f);
				foreach (var e in s.clip.m_events)
					for (float loop = (float)Math.Floor(from / len) * len; loop <= to; loop += len)
						if (e.time + loop >= from && e.time + loop < to && (s.clip.wrapMode == WrapMode.Loop || loop == 0))
							foreach (var c in gameObject.m_components.ToArray())
								if (c is MonoBehaviour mb) Engine.Send(mb, e.functionName);
				s.time = to;
				if (s.clip.wrapMode != WrapMode.Loop && s.time >= len) { s.time = len; s.enabled = false; }
			}
		}
	}

	public sealed class Animator : Behaviour
	{
		public float speed = 1;
	}

	public sealed class AudioClip : Object
	{
		public float length = 1;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool mute;
		public bool loop;
		float m_endsAt = -1;

		public bool isPlaying { get { return Engine.Clock < m_endsAt; } }

		public void Play()
		{
			if (clip == null) return;
			// The end time ignores pitch, so isPlaying stays true for the clip's full length at
			// any pitch, whereas in Unity a higher pitch ends the sound sooner.
			m_endsAt = loop ? float.MaxValue : Engine.Clock + clip.length;
			Speak(clip, volume);
		}

		public void Stop() { m_endsAt = -1; }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { if (clip != null) Speak(clip, volume * volumeScale); }

		void Speak(AudioClip c, float vol)
		{
			if (!mute && isActiveAndEnabled) Engine.Print("sound: " + c.name + " (" + name + ", volume " + vol.ToString("0.##") + ")");
		}
	}

	public sealed class ParticleSystem : Component
	{
		public struct MainModule
		{
			internal ParticleSystem m_system;
			public Color startColor { get { return m_system.m_startColor; } set { m_system.m_startColor = value; } }
			public float duration { get { return m_system.m_duration; } set { m_system.m_duration = value; } }
			public bool loop { get { return m_system.m_loop; } set { m_system.m_loop = value; } }
		}

		Color m_startColor = Color.white;
		float m_duration = 1;
		bool m_loop;
		float m_endsAt = -1;

		public MainModule main { get { return new MainModule { m_system = this }; } }
		public bool isPlaying { get { return Time.time < m_endsAt; } }
		public void Play() { m_endsAt = m_loop ? float.MaxValue : Time.time + m_duration; }
		public void Stop() { m_endsAt = -1; }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}

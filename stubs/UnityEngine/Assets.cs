// Stand-in for the game engine's UnityEngine API (not the engine itself): textures, materials, meshes,
// renderers, colliders, camera and ray casts, sound, particles, physics bodies and other holders of what
// the scripts set and read. Nothing is drawn and no sound device is used: playing a clip writes `audio: <clip>`.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { ARGB32 }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture : Object
	{
		public virtual int width { get { return 0; } }
		public virtual int height { get { return 0; } }
		public TextureWrapMode wrapMode;
	}

	public class RenderTexture : Texture { }

	// Pixels are kept row by row from the bottom row up.
	public class Texture2D : Texture
	{
		readonly int w, h;
		readonly Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			w = width;
			h = height;
			pixels = new Color[width * height];
		}

		public override int width { get { return w; } }
		public override int height { get { return h; } }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					pixels[(y + j) * w + x + i] = colors[j * blockWidth + i];
		}
		public void Apply() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Color color = Color.white;
		public Texture mainTexture;
		/// <summary>
		/// Stores only into the property table: in Unity, color is the _Color property, so
		/// SetColor("_Color", c) changes color there but not here.
		/// </summary>
		public void SetColor(string property, Color value) { properties[property] = value; }
		public void SetTextureOffset(string property, Vector2 offset) { properties[property + "_Offset"] = offset; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public void Clear() { vertices = normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
		public void RecalculateBounds() { }
		public void Optimize() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Gives the shared mesh itself, unlike Unity, where reading mesh makes and keeps a copy of
		/// the shared mesh for this filter.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true, receiveShadows = true;
		public Material sharedMaterial;
		/// <summary>
		/// Gives the shared material itself, unlike Unity, where reading material makes and keeps a
		/// copy for this renderer.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Material[] materials { get { return new[] { sharedMaterial }; } }
	}

	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time = 5; }

	public class Collider : Component
	{
		public bool enabled = true;

		// The collider's box in world space, from its local box's eight corners.
		internal bool WorldBounds(out Vector3 min, out Vector3 max)
		{
			min = max = Vector3.zero;
			Vector3 lo, hi;
			if (!LocalBox(out lo, out hi)) return false;
			bool first = true;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z));
				min = first ? p : new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = first ? p : new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
				first = false;
			}
			return true;
		}

		internal virtual bool LocalBox(out Vector3 lo, out Vector3 hi) { lo = hi = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		internal override bool LocalBox(out Vector3 lo, out Vector3 hi) { lo = center - size / 2; hi = center + size / 2; return true; }
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		internal override bool LocalBox(out Vector3 lo, out Vector3 hi)
		{
			lo = hi = Vector3.zero;
			if (!sharedMesh || sharedMesh.vertices.Length == 0) return false;
			lo = hi = sharedMesh.vertices[0];
			foreach (Vector3 v in sharedMesh.vertices)
			{
				lo = new Vector3(Math.Min(lo.x, v.x), Math.Min(lo.y, v.y), Math.Min(lo.z, v.z));
				hi = new Vector3(Math.Max(hi.x, v.x), Math.Max(hi.y, v.y), Math.Max(hi.z, v.z));
			}
			return true;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		// The nearest enabled collider on an active object whose world box the ray meets.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (GameObject go in Host.Objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					Vector3 min, max;
					if (!c.enabled || !c.WorldBounds(out min, out max)) continue;
					// Tests the collider's axis-aligned world box, not its shape, so a turned box
					// or any mesh is hit wherever that box is; a ray starting inside a box hits it
					// at distance 0, while Unity skips colliders that contain the ray's origin.
					float t = Slab(ray, min, max);
					if (t < best) { best = t; hit.collider = c; hit.distance = t; hit.point = ray.GetPoint(t); }
				}
			}
			return hit.collider != null;
		}

		static float Slab(Ray r, Vector3 min, Vector3 max)
		{
			float near = 0, far = float.PositiveInfinity;
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return float.PositiveInfinity;
					continue;
				}
				float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far ? near : float.PositiveInfinity;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float near = 0.3f;

		// The enabled camera on an active object tagged MainCamera, else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in Host.Objects)
				{
					if (!go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (!c || !c.enabled) continue;
					if (go.tag == "MainCamera") return c;
					if (!first) first = c;
				}
				// Unity gives null when no enabled camera is tagged MainCamera; this stub falls
				// back to the first enabled one.
				return first;
			}
		}

		float Focal { get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float k = p.z != 0 ? Focal / p.z : 0;
			return new Vector3(Screen.width / 2f + p.x * k, Screen.height / 2f + p.y * k, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			var d = new Vector3((position.x - Screen.width / 2f) / Focal, (position.y - Screen.height / 2f) / Focal, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		AudioClip current;
		bool playing;
		public bool loop;
		public AudioClip clip { get { return current; } set { current = value; playing = false; } }
		/// <summary>
		/// Clips have no length here, so this stays true after Play; in Unity it turns false when a
		/// clip that does not loop ends.
		/// </summary>
		public bool isPlaying { get { return playing && clip && enabled && gameObject.activeInHierarchy; } }
		public void Play()
		{
			if (!clip) return;
			playing = true;
			Console.Out.WriteLine("audio: " + clip.name);
		}
	}

	public class AudioListener : Behaviour { }
	public class Light : Behaviour { }
	public class LensFlare : Behaviour { }

	public class Animation : Behaviour
	{
		public void Play() { }
		public void Rewind() { }
	}

	// The stand-in's curve is the straight line from (0, 0) to (1, 1).
	public class AnimationCurve
	{
		public float Evaluate(float time) { return Mathf.Clamp01(time); }
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Play(bool withChildren) { playing = true; }
		public void Pause() { playing = false; }
	}

	public class ParticleEmitter : Component { public bool enabled = true; }

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public RigidbodyConstraints constraints;
		public bool isKinematic;
		public void WakeUp() { }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get; internal set; }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}

namespace UnityEngine.UI
{
	// The scripts import this namespace but use none of its types.
	static class Unused { }
}

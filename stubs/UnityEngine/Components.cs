// Stand-in for the Unity engine: built-in components (renderers, colliders, camera, animator, audio, particles).
// No rendering or sound: they hold their values (UnityHost steps 2D triggers between box colliders).
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public Material[] materials { get; set; } = { new Material((Shader)null) };
		/// <summary>
		/// Unity gives each renderer its own copy of the material on first get; this stub returns
		/// the held one.
		/// </summary>
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
		public Material[] sharedMaterials { get { return (Material[])materials.Clone(); } set { materials = value; } }
	}
	public class MeshRenderer : Renderer { }

	public class Collider2D : Behaviour { public Vector2 offset { get; set; } }
	public class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; }
	public class PolygonCollider2D : Collider2D { public Vector2[] points { get; set; } = new Vector2[0]; }

	// Orthographic camera at its transform: the screen (Screen.width x height pixels) shows 2 * orthographicSize world units of height.
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				Camera cam = UnityHost.s_Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components).OfType<Camera>().FirstOrDefault(c => c.enabled);
				return cam ?? GameObject.Find("Main Camera").GetComponent<Camera>();
			}
		}
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public RenderTexture targetTexture { get; set; }
		public void Render() { }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 2f * orthographicSize / Screen.height;
			return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}
	}

	public class Animator : Behaviour { public void SetTrigger(string name) { } }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1f;
		public void Play() { }
		public void Stop() { }
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
		public void Clear() { }
	}
}

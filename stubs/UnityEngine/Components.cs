// Stand-in for the Unity engine: the components the scenes hold. Nothing is drawn; each keeps
// what a renderer would draw, and a sound prints its object's name.
using System;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}
	}

	public class Sprite : Object
	{
	}

	public class Renderer : Component
	{
		public Material sharedMaterial = new Material();
		bool own;

		/// <summary>
		/// The first read gives this renderer a copy of its material of its own.
		/// </summary>
		public Material material {
			get {
				if (!own) {
					sharedMaterial = new Material(sharedMaterial);
					own = true;
				}
				return sharedMaterial;
			}
			set {
				sharedMaterial = value;
				own = false;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = new Color(1, 1, 1, 1);
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size;
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
			Console.WriteLine("[sound] " + gameObject.name);
		}
	}

	/// <summary>
	/// An orthographic camera: one screen unit is one world unit, and z is the distance from the
	/// camera.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				foreach (var go in PlayerLoop.objects) {
					var c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy && go.tag == "MainCamera") {
						return c;
					}
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + position;
		}
	}
}

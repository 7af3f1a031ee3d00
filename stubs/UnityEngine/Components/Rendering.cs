// Stand-in for UnityEngine's rendering parts (Unity engine, not available here): Renderer, SpriteRenderer,
// MeshRenderer, LineRenderer, TrailRenderer, Sprite, Texture, Texture2D, Material, Light. They hold their values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material shared;

		public bool enabled { get; set; } = true;

		// One placeholder material, shared and per-renderer alike.
		public Material sharedMaterial { get { return shared ?? (shared = new Material()); } }
		/// <summary>
		/// Unity's material gives each renderer its own copy and leaves sharedMaterial untouched;
		/// here a change to one shows in the other.
		/// </summary>
		public Material material { get { return sharedMaterial; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
		public float startWidth, endWidth;

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	public class Light : Behaviour
	{
		public float range = 10f;
	}

	public class Sprite : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public int width;
		public int height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	// Keeps the colours and texture offsets set by name ("_Color", "_MainTex"...).
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : Color.white; }
		public void SetColor(string name, Color value) { colors[name] = value; }

		public Vector2 GetTextureOffset(string name) { Vector2 v; return offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
	}
}

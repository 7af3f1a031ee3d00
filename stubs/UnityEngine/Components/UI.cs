// Stand-in for UnityEngine.UI (Unity's UI package, not available here): graphics, text and controls that hold their
// values and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	// UI components are scripts: their Awake/OnEnable run as a MonoBehaviour's.
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		Material mat;

		public Color color = Color.white;

		// A graphic always stands on a RectTransform, as Unity's requires one.
		public RectTransform rectTransform { get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); } }

		// A placeholder material.
		public Material material { get { return mat ?? (mat = new Material()); } }

		public void SetVerticesDirty() { }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		public TextAnchor alignment = TextAnchor.UpperLeft;

		// Nothing is laid out: the longest line at half the font size a character.
		public float preferredWidth
		{
			get
			{
				int longest = 0;
				foreach (string line in (text ?? "").Split('\n')) longest = Math.Max(longest, line.Length);
				return longest * fontSize * 0.5f;
			}
		}
	}

	public class Button : UIBehaviour
	{
	}

	public class Scrollbar : UIBehaviour
	{
		public float value;
	}

	public class ScrollRect : UIBehaviour
	{
		public float horizontalNormalizedPosition;
		public float verticalNormalizedPosition;
	}

	public struct UIVertex
	{
		public Vector3 position;
	}

	// A mesh effect: changes a graphic's vertices before drawing, which here never happens.
	public abstract class BaseVertexEffect : UIBehaviour
	{
		protected Graphic graphic { get { return GetComponent<Graphic>(); } }

		public abstract void ModifyVertices(List<UIVertex> verts);
	}

	public class Shadow : BaseVertexEffect
	{
		public Vector2 effectDistance = new Vector2(1f, -1f);

		public override void ModifyVertices(List<UIVertex> verts) { }
	}
}

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight,
		MiddleLeft, MiddleCenter, MiddleRight,
		LowerLeft, LowerCenter, LowerRight,
	}
}

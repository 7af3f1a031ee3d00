/*
 * A vertex effect for a UI Text that widens or narrows the gaps between letters by moving each
 * glyph's quad sideways. Each line is then shifted back by part of the added width to keep left,
 * center or right alignment. ModifyVertices assumes four vertices per character in text order,
 * newlines included.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Serialization;

namespace UnityEngine.UI
{
	[AddComponentMenu("UI/Effects/Letter Spacing", 14)]
	public class LetterSpacing : BaseVertexEffect
	{
		[SerializeField]
		private float m_spacing = 0f;

		protected LetterSpacing() { }

		public float spacing
		{
			get { return m_spacing; }
			set
			{
				// An equal value returns early, so no extra mesh rebuild is requested.
				if (m_spacing == value) return;
				m_spacing = value;
				if (graphic != null)
				{
					graphic.SetVerticesDirty();
				}
			}
		}

		public override void ModifyVertices(List<UIVertex> verts)
		{
			if (!IsActive())
				return;

			Text text = GetComponent<Text>();
			if (text == null)
			{
				Debug.LogWarning("LetterSpacing: Missing Text component");
				return;
			}

			string[] lines = text.text.Split('\n');
			// Spacing is in hundredths of the font size: spacing 10 at size 40 moves each letter 4
			// units past the one before it.
			float letterOffset = spacing * text.fontSize / 100.0f;
			float alignmentFactor = 0;
			int glyphIdx = 0;

			switch (text.alignment)
			{
				case TextAnchor.LowerLeft:
				case TextAnchor.MiddleLeft:
				case TextAnchor.UpperLeft:
					alignmentFactor = 0f;
					break;
				case TextAnchor.LowerCenter:
				case TextAnchor.MiddleCenter:
				case TextAnchor.UpperCenter:
					alignmentFactor = 0.5f;
					break;
				case TextAnchor.LowerRight:
				case TextAnchor.MiddleRight:
				case TextAnchor.UpperRight:
					alignmentFactor = 1f;
					break;
			}

			for (int lineIdx = 0; lineIdx < lines.Length; lineIdx++)
			{
				string line = lines[lineIdx];
				// Example with centered "abc" and a 4-unit offset: lineOffset is 2 * 4 * 0.5 = 4,
				// so the letters move by -4, 0 and +4 and stay centered.
				float lineOffset = ((line.Length - 1) * letterOffset) * alignmentFactor;
				for (int charIdx = 0; charIdx < line.Length; charIdx++)
				{
					int idx0 = glyphIdx * 4 + 0;
					int idx1 = glyphIdx * 4 + 1;
					int idx2 = glyphIdx * 4 + 2;
					int idx3 = glyphIdx * 4 + 3;
					// Stops at the first glyph without a full quad and leaves the rest unmoved.
					if (idx3 > verts.Count - 1) return;

					UIVertex v0 = verts[idx0];
					UIVertex v1 = verts[idx1];
					UIVertex v2 = verts[idx2];
					UIVertex v3 = verts[idx3];

					Vector3 offset = Vector3.right * ((letterOffset * charIdx) - lineOffset);
					v0.position += offset;
					v1.position += offset;
					v2.position += offset;
					v3.position += offset;

					verts[idx0] = v0;
					verts[idx1] = v1;
					verts[idx2] = v2;
					verts[idx3] = v3;

					glyphIdx++;
				}

				glyphIdx++; // Skip CR/LF 
			}
		}
	}
}

/*
 * Holds one color that can be set in the inspector, opaque white by default.
 */
using UnityEngine;

public class ObjectCreator : MonoBehaviour {
	public Color32 color			= new Color32 (255,255,255,255);
}

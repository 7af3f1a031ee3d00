// Stand-in for UnityEngine.Camera and Screen (Unity engine, not available here): a fixed screen and plain projections
// of a camera that looks along +z without rotation.
using System;

namespace UnityEngine
{
	public static class Screen
	{
		// A 16:9 landscape screen, the aspect the game lays itself out for.
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		// The camera on the first active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				// Unity picks the first enabled Camera tagged "MainCamera"; here the first tagged
				// object decides, enabled or not.
				GameObject go = EngineHost.FindWithTag("MainCamera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}

		// Half the view's height at distance d in front of the camera.
		float HalfHeight(float d)
		{
			return orthographic ? orthographicSize : d * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
		}

		float Aspect { get { return (float)pixelWidth / pixelHeight; } }

		// Screen pixels (z = distance in front of the camera) to world.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = HalfHeight(p.z);
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / pixelWidth - 0.5f) * 2f * h * Aspect, c.y + (p.y / pixelHeight - 0.5f) * 2f * h, c.z + p.z);
		}

		// World to viewport (0..1 across the view; z = distance in front of the camera).
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			float h = HalfHeight(d.z);
			return new Vector3(0.5f + d.x / (2f * h * Aspect), 0.5f + d.y / (2f * h), d.z);
		}
	}
}

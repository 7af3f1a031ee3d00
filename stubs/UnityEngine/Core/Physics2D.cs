// Stand-in for UnityEngine's 2D colliders (Unity engine, not available here): boxes whose overlaps EngineHost turns into OnTriggerEnter2D.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
		public Vector2 offset;
	}
}

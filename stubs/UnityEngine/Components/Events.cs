// Stand-in for UnityEngine.EventSystems' pointer events (Unity's UI package, not available here): the player passes
// a PointerEventData to the handlers of a tapped object.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}

// Stand-in for Unity's UI and event system. A graphic's rect is its rectangle in screen pixels.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour { public Color color = Color.white; public bool raycastTarget = true; public Rect rect; }
	public class Image : Graphic { public Sprite sprite; public float fillAmount = 1; }
	public class Text : Graphic { public string text; }
	public class Slider : Behaviour { public float value; }
	public class Scrollbar : Behaviour { public float value; }
	public class CanvasScaler : Behaviour { }
	public class GraphicRaycaster : Behaviour
	{
		// The active, enabled graphics under this object that take rays and hold the pointer.
		public void Raycast(EventSystems.PointerEventData data, List<EventSystems.RaycastResult> results)
		{
			foreach (var g in GetComponentsInChildren<Graphic>())
				if (g.enabled && g.raycastTarget && g.rect.Contains(data.position)) results.Add(new EventSystems.RaycastResult { gameObject = g.gameObject });
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }
	public class PointerEventData { public Vector2 position; public PointerEventData(EventSystem eventSystem) { } }
	public struct RaycastResult { public GameObject gameObject; }
}

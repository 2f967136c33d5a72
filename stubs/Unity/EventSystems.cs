// Stands in for UnityEngine.EventSystems: pointer event data and handler interfaces; `Pointer` does
// the input module's part (a click or a drag on one object) for the Player and the tests.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position, pressPosition, delta;
    }

    public static class Pointer
    {
        // Every handler of type T among the object's components, skipping disabled behaviours.
        static List<T> Handlers<T>(GameObject go) where T : class
        {
            var list = new List<T>();
            if (go == null || !go.activeInHierarchy) return list;
            foreach (var c in go.GetComponents<Component>())
                if (c is T h && !(c is Behaviour b && !b.isActiveAndEnabled)) list.Add(h);
            return list;
        }

        // A left click on go: OnPointerClick of each of its handlers (a Button is one: it invokes
        // onClick when interactable and enabled).
        public static void Click(GameObject go)
        {
            var pos = (Vector2)Input.mousePosition;
            var e = new PointerEventData { position = pos, pressPosition = pos };
            foreach (var h in Handlers<IPointerClickHandler>(go)) h.OnPointerClick(e);
        }

        // A drag on go by (dx, dy) pixels from the screen centre: begin, drag, end, with
        // Input.mousePosition following the pointer.
        public static void Drag(GameObject go, float dx, float dy)
        {
            var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
            var end = start + new Vector2(dx, dy);
            Input.mousePosition = start;
            var e = new PointerEventData { position = start, pressPosition = start };
            foreach (var h in Handlers<IBeginDragHandler>(go)) h.OnBeginDrag(e);
            Input.mousePosition = end;
            e.position = end;
            e.delta = end - start;
            foreach (var h in Handlers<IDragHandler>(go)) h.OnDrag(e);
            foreach (var h in Handlers<IEndDragHandler>(go)) h.OnEndDrag(e);
        }
    }
}

// Stand-in for Unity's uGUI (UnityEngine.UI) and event system (UnityEngine.EventSystems): plain data,
// nothing drawn; the host hands drags to IDragHandler / IEndDragHandler.

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Material material;
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class ScrollRect : Behaviour
    {
        public Vector2 velocity;
        public bool horizontal = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

// Stand-in for UnityEngine.UI (Image, Text, Button, CanvasScaler), RectTransformUtility and
// UnityEngine.EventSystems' pointer interfaces. Screen-space UI: positions are pixels.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>
        /// Unlike Unity, which projects the point through cam and uses the rect's pivot, rotation
        /// and actual rect, this stub ignores cam and tests an axis-aligned box centred on
        /// position, sized by sizeDelta times the absolute lossy scale.
        /// </summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector3 s = rect.lossyScale;
            Vector2 half = new Vector2(rect.sizeDelta.x * System.Math.Abs(s.x), rect.sizeDelta.y * System.Math.Abs(s.y)) / 2;
            Vector2 c = rect.position;
            return screenPoint.x >= c.x - half.x && screenPoint.x <= c.x + half.x && screenPoint.y >= c.y - half.y && screenPoint.y <= c.y + half.y;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public struct ColorBlock
    {
        public Color normalColor, disabledColor;
        public static ColorBlock defaultColorBlock => new ColorBlock { normalColor = Color.white, disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f) };
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        Graphic target;
        public Graphic targetGraphic { get => target ?? GetComponent<Image>(); set => target = value; }
        public Image image { get => targetGraphic as Image; set => target = value; }
    }

    public class Button : Selectable { }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class EventSystem : Behaviour
    {
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position;
        public Vector2 pressPosition;
        public Camera pressEventCamera;
    }
}

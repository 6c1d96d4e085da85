/*
 * Lets the user drag a UI panel. Pressing records the offset between the panel and the pointer.
 * While the pointer is held, FixedUpdate keeps moving the panel to the pointer plus that offset.
 * Pointer positions are screen points turned into viewport fractions and scaled to the
 * CanvasScaler's reference resolution.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MoveButton : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler
{
    [SerializeField]
    private RectTransform panel;
    [SerializeField]
    private CanvasScaler canvasScaler;

    private Vector2 offset;
    private bool move;

    void FixedUpdate()
    {
        if (move)
        {
            panel.anchoredPosition3D = GetMousePosition() + offset;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        offset = panel.anchoredPosition - GetMousePosition();
        move = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        move = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        panel.anchoredPosition = GetMousePosition() + offset;
    }
    void OnMouseDrag()
    {
        panel.anchoredPosition3D = GetMousePosition() + offset;
    }

    private Vector2 GetMousePosition()
    {
        // For example, the screen centre with reference 1920x1080 gives (960, 540); any fixed gap
        // to anchoredPosition cancels out through offset.
        return Vector2.Scale(Camera.main.ScreenToViewportPoint(Input.mousePosition), canvasScaler.referenceResolution);
    }

}

/*
 * Tracks which of three on-screen buttons (left, right, jump) a pointer is holding by hit-testing
 * event positions against each button's rectangle. A press sets the flag of every button
 * containing the pointer. Lifting the pointer clears flags, and so does leaving this component's
 * area. The three Image fields must be assigned in the inspector before any pointer event arrives.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CheckEventButton : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {

	public Image btnLeft;
	public Image btnRigth;
	public Image btnJump;

    private bool bLeft;
	private bool bRight;
	private bool bJump;

	void Start()
    {
       
	}

	/// <summary>
	/// The three tests run independently with no else, so one press sets several flags when button
	/// rectangles overlap; pressEventCamera is passed so screen points map correctly on
	/// camera-space canvases.
	/// </summary>
	public virtual void OnPointerDown(PointerEventData ped)
	{
		if (RectTransformUtility.RectangleContainsScreenPoint (btnLeft.rectTransform, ped.position, ped.pressEventCamera))
		{
			bLeft = true;
		}

		if (RectTransformUtility.RectangleContainsScreenPoint (btnRigth.rectTransform, ped.position, ped.pressEventCamera))
        {
            bRight = true;
        }

		if (RectTransformUtility.RectangleContainsScreenPoint (btnJump.rectTransform, ped.position, ped.pressEventCamera))
        {
            bJump = true;
        }
       
    }

    /// <summary>
    /// A flag clears when the press point of the lifted pointer lies inside that button, wherever
    /// the finger is released.
    /// </summary>
    public virtual void OnPointerUp(PointerEventData ped)
    {
        if (RectTransformUtility.RectangleContainsScreenPoint(btnLeft.rectTransform, ped.pressPosition, ped.pressEventCamera))
        {
            bLeft = false;
        }

        if (RectTransformUtility.RectangleContainsScreenPoint(btnRigth.rectTransform, ped.pressPosition, ped.pressEventCamera))
        {
            bRight = false;
        }

        if (RectTransformUtility.RectangleContainsScreenPoint(btnJump.rectTransform, ped.pressPosition, ped.pressEventCamera))
        {
            bJump = false;
        }
    }

	/// <summary>
	/// Exit tests the pointer's current position, not the press position, so a flag clears only if
	/// the point is still inside that button's rectangle when the exit is reported.
	/// </summary>
	public virtual void OnPointerExit(PointerEventData ped)
	{
		if (RectTransformUtility.RectangleContainsScreenPoint (btnLeft.rectTransform, ped.position, ped.pressEventCamera))
        {
            bLeft = false;
        }

		if (RectTransformUtility.RectangleContainsScreenPoint (btnRigth.rectTransform, ped.position, ped.pressEventCamera))
        {
            bRight = false;
        }

		if (RectTransformUtility.RectangleContainsScreenPoint (btnJump.rectTransform, ped.position, ped.pressEventCamera))
        {
            bJump = false;
        }
	}

	/// <summary>
	/// Dragging changes no flag; only down, up and exit events do.
	/// </summary>
	public virtual void OnDrag(PointerEventData ped)
	{
		
	}
}

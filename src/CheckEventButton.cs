using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Tracks the held state of three on-screen buttons from pointer events on this object, testing
/// each button's rect separately.
/// </summary>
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
	/// The tests are independent, so a press where button rects overlap sets every flag it falls
	/// in.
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
    /// A flag clears only when the release point lies inside that button. Releasing outside leaves
    /// it set.
    /// </summary>
    public virtual void OnPointerUp(PointerEventData ped)
    {
        if (RectTransformUtility.RectangleContainsScreenPoint(btnLeft.rectTransform, ped.position, ped.pressEventCamera))
        {
            bLeft = false;
        }

        if (RectTransformUtility.RectangleContainsScreenPoint(btnRigth.rectTransform, ped.position, ped.pressEventCamera))
        {
            bRight = false;
        }

        if (RectTransformUtility.RectangleContainsScreenPoint(btnJump.rectTransform, ped.position, ped.pressEventCamera))
        {
            bJump = false;
        }
    }

	/// <summary>
	/// Uses the same rect test, so leaving this object from a point outside a button does not clear
	/// that button.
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

	public virtual void OnDrag(PointerEventData ped)
	{
		
	}
}

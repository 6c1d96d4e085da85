/*
 * Debug harness for on-screen buttons: UI event handlers receive an integer button code (1 left, 2
 * right, 3 jump) and pass an event word to HandleEvent. HandleEvent appends the button name, logs
 * the result and updates three pressed flags. Down sets them, Up and Exit clear them, and Enter
 * sets them again only while a move or jump press is still held. Each call then appends the flag
 * triple to testText, which Clear empties.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TestGobal : MonoBehaviour
{
    public Image bg;
    bool temp;
    /// <summary>
    /// isMove and isJump remember a held press so that Enter can restore l, r or j after the
    /// pointer leaves and returns.
    /// </summary>
    bool isMove;
    bool isJump;
    bool l, r, j;
    /// <summary>
    /// Codes other than 1 to 3 add no button name and set no flag; the call still logs and appends
    /// the flags.
    /// </summary>
    private void HandleEvent(int eButton, string s)
    {
        switch (eButton)
        {
            case 1:
                s = s + "LEFT";
                break;
            case 2:
                s = s + "RIGHT";
                break;
            case 3:
                s = s + "JUMP";
                break;
        }
        Debug.Log("la: " + s);
        if (s.Contains("Down"))
        {
            Debug.Log("vaoDow");
            if (eButton == 1 || eButton == 2)
            {
                isMove = true;
            }
            if (eButton == 3)
            {
                isJump = true;
            }
            if (eButton == 1)
            {
                l = true;
            }
            if (eButton == 2)
            {
                r = true;
            }
            if (eButton == 3)
            {
                j = true;
            }
        }
        if (s.Contains("Up"))
        {
            // isMove is shared by codes 1 and 2, so releasing either one clears it for both.
            if (eButton == 1 || eButton == 2)
            {
                isMove = false;
            }
            if (eButton == 3)
            {
                isJump = false;
            }
            if (eButton == 1)
            {
                l = false;
            }
            if (eButton == 2)
            {
                r = false;
            }
            if (eButton == 3)
            {
                j = false;
            }
        }
        if (s.Contains("Enter"))
        {
            // Example: Down on code 1 sets isMove and l, Exit clears l, and Enter with isMove
            // still true sets l back.
            if (isMove)
            {
                if (eButton == 1)
                {
                    l = true;
                }
                if (eButton == 2)
                {
                    r = true;
                }
            }
            if (isJump)
            {
                if (eButton == 3)
                {
                    j = true;
                }
            }
        }
        if (s.Contains("Exit"))
        {
            if (eButton == 1)
            {
                l = false;
            }
            if (eButton == 2)
            {
                r = false;
            }
            if (eButton == 3)
            {
                j = false;
            }
        }
        // Built from bool ToString, so only l pressed gives "TrueFalseFalse".
        string flags = l.ToString() + r.ToString() + j.ToString();

        Debug.LogError(s);
        testText.text = testText.text + " || " + flags;
    }
    public Text testText;
    public void Clear()
    {
        testText.text = string.Empty;
    }
    /// <summary>
    /// Each handler passes its event word and the button code to HandleEvent.
    /// </summary>
    public void OnPointerEnter(int eButton)
    {
        HandleEvent(eButton, "Enter");
    }
    public void OnPointerExit(int eButton)
    {
        HandleEvent(eButton, "Exit");
    }
    public void OnPointerDown(int eButton)
    {
        HandleEvent(eButton, "Down");
    }
    public void OnPointerClick(int eButton)
    {
        // Click, drag and drop words match no branch in HandleEvent, so they only log and append
        // the current flags.
        HandleEvent(eButton, "Click");
    }
    public void OnPointerUp(int eButton)
    {
        HandleEvent(eButton, "Up");
    }
    public void OnBeginDrag(int eButton)
    {
        HandleEvent(eButton, "BDrag");
    }
    public void OnDrag(int eButton)
    {
        HandleEvent(eButton, "Drag");
    }
    public void OnEndDrag(int eButton)
    {
        HandleEvent(eButton, "EDrag");
    }
    public void OnDrop(int eButton)
    {
        HandleEvent(eButton, "Drop");
    }
}

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TestGobal : MonoBehaviour
{
    public Image bg;
    bool temp;
    bool isMove;
    bool isJump;
    bool l, r, j;
    /// <summary>
    /// Button codes are 1-based: 1 LEFT, 2 RIGHT, 3 JUMP. Any other code changes no state and is
    /// only logged.
    /// </summary>
    private void SW(int eButton, string s)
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
        // Contains is case-sensitive, so the uppercase button names never match these words.
        // Click, drag and drop events change no flags.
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
            // isMove is shared by left and right, so releasing either one clears it for both.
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
        // Entering only restores a button while the press that set isMove or isJump is still held,
        // so sliding back onto a button re-presses it.
        if (s.Contains("Enter"))
        {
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
        // Left held alone gives "TrueFalseFalse".
        string abc = l.ToString() + r.ToString() + j.ToString();

        Debug.LogError(s);
        // The text grows with every event until Clear is called.
        testText.text = testText.text + " || " + abc;
    }
    public Text testText;
    public void Clear()
    {
        testText.text = string.Empty;
    }
    /// <summary>
    /// Each handler passes its event word and the button code to SW.
    /// </summary>
    public void OnPointerEnter(int eButton)
    {
        string s = "Enter";
        SW(eButton, s);
    }
    public void OnPointerExit(int eButton)
    {
        string s = "Exit";
        SW(eButton, s);
    }
    public void OnPointerDown(int eButton)
    {
        string s = "Down";
        SW(eButton, s);
    }
    public void OnPointerClick(int eButton)
    {
        string s = "Click";
        SW(eButton, s);
    }
    public void OnPointerUp(int eButton)
    {
        string s = "Up";
        SW(eButton, s);
    }
    public void OnBeginDrag(int eButton)
    {
        string s = "BDrag";
        SW(eButton, s);
    }
    public void OnDrag(int eButton)
    {
        string s = "Drag";
        SW(eButton, s);
    }
    public void OnEndDrag(int eButton)
    {
        string s = "EDrag";
        SW(eButton, s);
    }
    public void OnDrop(int eButton)
    {
        string s = "Drop";
        SW(eButton, s);
    }
}

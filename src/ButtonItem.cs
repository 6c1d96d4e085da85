/*
 * Applies one color to the txtGiaSao text and imgSao image, tinting this item's button as a unit.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonItem : MonoBehaviour
{
    public Text txtGiaSao, txtTop;
    public Image imgSao;
    public void DisableButtonItem(Color color)
    {
        txtGiaSao.color = color;
        imgSao.color = color;
    }
}

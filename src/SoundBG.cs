/*
 * Starts the menu music as soon as this object starts.
 */
using UnityEngine;

public class SoundBG : MonoBehaviour
{
    void Start()
    {
        SoundManager.PlayMusic("music_menu");
    }
}

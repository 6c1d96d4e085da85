/*
 * An empty MonoBehaviour that declares no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TimeCountDown : MonoBehaviour
{
    
}

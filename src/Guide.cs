using UnityEngine;

/// <summary>
/// The hint object of a level; Instance is the live one.
/// </summary>
public class Guide : MonoBehaviour
{
    public static Guide Instance { get; private set; }

    public GuideType eGuideType;

    void Awake()
    {
        Instance = this;
    }

    public void DesTroyGuide()
    {
        Destroy(gameObject);
    }
}

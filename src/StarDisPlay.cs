using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's star icons: each picked star lights the next icon and adds a star to the wallet.
/// </summary>
public class StarDisPlay : MonoBehaviour
{
    public static StarDisPlay Instance { get; private set; }

    [SerializeField] private List<GameObject> lStarOn;

    void Awake()
    {
        Instance = this;
        ResetStared();
    }

    public void PlayStar()
    {
        if (Common.star < lStarOn.Count)
        {
            lStarOn[Common.star].SetActive(true);
        }
        Common.star++;
        DeleAll.deleAddStarInStore(1);
    }

    public void ResetStared()
    {
        foreach (GameObject go in lStarOn)
        {
            go.SetActive(false);
        }
    }
}

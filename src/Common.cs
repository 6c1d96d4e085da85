using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Values shared by every scene: the chosen level, the hero's flags, the star prices and the
/// scene build indexes (0 home, 1 choose-map, 2 shop, 3 level).
/// </summary>
public static class Common
{
    public static int currLevel = 1;
    public static bool isClick;
    public static bool IsDead;
    public static bool IsGrounded;
    public static bool isWater;
    public static Vector3 VecPosHS;
    public static int star;
    public static int lostCount;
    public static int lostCountInMap;
    public static Vector2 minXAndY;
    public static bool isOpenGame = true;

    public static int indexChooseMapScene = 1;
    public static int indexMainScene = 3;

    public static int unlockLevelPrice = 20;
    public static int healthPrice = 10;
    public static int hoisinhPrice = 5;
    // Prices of characters 1 to 3; character 0 is owned from the start.
    public static int[] lPlayerPrice = { 30, 50, 100 };

    /// <summary>
    /// Fades the cover panel in over time, ignoring the time scale so it also runs while the game
    /// is stopped, then loads the scene.
    /// </summary>
    public static void SwitchScene(int index, RectTransform panelChe, float time = 1f)
    {
        panelChe.gameObject.SetActive(true);
        LeanTween.alpha(panelChe, 1f, time).setIgnoreTimeScale(true).setOnComplete(() =>
        {
            SceneManager.LoadScene(index);
        });
    }
}

/*
 * Level goal that ends the current level when the player enters its trigger. At level 60 and above
 * it shows the win panel. Below that it waits 0.7 s and then advances. Advancing keeps the best
 * star count, unlocks the next level if needed, loads the next map through MainController and
 * resets the star display and the player's velocity. It also exposes a first-wins static Instance
 * and static reload and reset helpers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Destination : MonoBehaviour
{
    public static int indexScene;

    StarDisPlay starDisPlay;
    MainController mainController;

    void Awake()
    {
        // The first Destination to wake keeps Instance; later ones leave it unchanged.
        if (Destination.Instance == null)
        {
            Destination.Instance = this;
        }

        starDisPlay = StarDisPlay.Instance;
        mainController = MainController.Instance;
    }

    public static Destination Instance
    {
        get;
        private set;
    }

    void Start()
    {
        // Read only by ReLoadLevel. Level progress uses Common.currLevel.
        Destination.indexScene = SceneManager.GetActiveScene().buildIndex;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {

        if (coll.gameObject.tag == "Player")
        {
            // Level 60 and above end at the win panel instead of loading another map; the win is
            // reported to analytics in both branches.
            if (Common.currLevel >= 60)
            {
                DeleAll.showPanelWin();
            }
            else
            {
                // Invoke looks the method up by name, so renaming EndLevel breaks this call
                // without a compile error.
                Invoke("EndLevel", 0.7f);
            }
            PlayerPrefab.AnalyticsWinLevel(Common.currLevel);
        }
    }

    public static void ReLoadLevel()
    {
        // The scene is reloaded first, then timeScale is set back to 1 to undo any pause.
        SceneManager.LoadScene(indexScene);
        Time.timeScale = 1;
    }

   
    public void EndLevel()
    {
        // Keeps the best result: stored 2 and Common.star 3 writes 3, while stored 3 and star 1
        // keeps 3.
        if (PlayerPrefab.GetValueListInt("lStar", Common.currLevel) < Common.star)
        {
            PlayerPrefab.AddListInt("lStar", Common.currLevel, Common.star);
        }
        Common.star = 0;
        // Adds an unlocked entry only when the finished level equals the current unlocked count,
        // so replaying an older level adds nothing.
        if (PlayerPrefab.countList("countListSTTLevel") == Common.currLevel)
        {
            PlayerPrefab.AddList("Level ", true, "countListSTTLevel");
        }
        Common.currLevel++;
        // Drops every setActiveGO subscriber, so checkpoints from the finished level stop reacting
        // once the new map loads.
        DeleAll.setActiveGO = null;
        MainController.Instance.LoadMap(Common.currLevel);
        StarDisPlay.Instance.ResetStared();
        DeleAll.levelTitle();
        DeleAll.deleSetVeloPlayer(Vector2.zero);
        Common.lostCount++;
    }

    public static void ResetLevel()
    {
        Common.star = 0;
        StarDisPlay.Instance.ResetStared();
        MainController.Instance.LoadMap(Common.currLevel);
    }
}

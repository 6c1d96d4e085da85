/*
 * Singleton that builds each level from data. LoadMap replaces the "GameObjects" container and
 * instantiates every LevelObject from the level's AssetLevelData resource under it. In Awake it
 * registers its level-reset and star-store handlers on DeleAll. Start fades out the panelChe
 * overlay, then picks background music by level range. It then loads the current level and logs
 * scene and level analytics.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainController : MonoBehaviour
{
    GameObject parentGameObject;
    public RectTransform panelChe;
    int currLevel;
    public bool isDebug = false;
    void Awake()
    {
        parentGameObject = GameObject.Find("GameObjects");
        if (MainController.Instance == null)
        {
            MainController.Instance = this;
        }
        else
        {
            // Later controllers destroy their own GameObject.
            Destroy(this.gameObject);
        }
        DeleAll.resetLevel = ResetLevel;

        DeleAll.deleAddStarInStore = AddStarInStore;
    }

    public static MainController Instance
    {
        get;
        set;
    }

	void Start()
	{
		// Fades the overlay's alpha from 0.8 to 0 over one second.
		LeanTween.alpha(panelChe, 0, 1f).setFrom(0.8f);
        Application.targetFrameRate = 60;
        currLevel = Common.currLevel;
        string clipName = string.Empty;
        // Levels 30 and below play section 1, 31–60 section 2 and 61–90 section 3; above 90 no
        // clip is chosen and PlayMusic is not called.
        if (currLevel <= 30)
        {
            clipName = "music_section1";
        }
        else if (currLevel > 30 && currLevel <= 60)
        {
            clipName = "music_section2_cream";
        }
        else if (currLevel > 60 && currLevel <= 90)
        {
            clipName = "music_section3_jungle";
        }
        if (clipName != string.Empty)
        {
            SoundManager.PlayMusic(clipName);
        }
        // Level 0 loads no map.
        if (currLevel != 0)
        {
            LoadMap(currLevel);
        }
        PlayerPrefab.AnalyticsOnScene("Scene Main");
        PlayerPrefab.AnalyticsOnLevel(currLevel);
    }

    public void LoadMap(int indexMap)
    {
        // With isDebug set, nothing is cleared and no level data is loaded, so hand-placed scene
        // objects stay.
        if (!isDebug)
        {
            Clear();
            // For example, level 12 loads "AssetsData/level 12"; Resources.Load returns null when
            // no asset has that path.
            AssetLevelData config = Resources.Load<AssetLevelData>("AssetsData/level " + indexMap);

            foreach (LevelObject objData in config.GetAllObjects())
            {
                GameObject go = GameObject.Instantiate(objData.prefab);
                go.transform.position = objData.position;
                go.transform.localScale = objData.scale;
                go.transform.eulerAngles = objData.rotation;
                // Setting parent keeps the world position just assigned.
                go.transform.parent = parentGameObject.transform;
            }
        }
    }

    public void Clear()
    {
        // Looks the container up by name instead of using the cached field. Destroy runs only at
        // frame end, so the old and new containers both exist until then.
        parentGameObject = GameObject.Find("GameObjects");
        if (parentGameObject != null)
        {
            Destroy(parentGameObject);
        }
        parentGameObject = new GameObject("GameObjects");
    }

    private void ResetLevel()
    {
        Common.star = 0;
        StarDisPlay.Instance.ResetStared();
        MainController.Instance.LoadMap(Common.currLevel);
        // Unlike Destination.ResetLevel, this also clears Common.isClick.
        Common.isClick = false;
    }

    private void AddStarInStore(int value)
    {
        // Adds value to the stored "startValue" total; a negative value subtracts.
        PlayerPrefab.SetIntValues("startValue", PlayerPrefab.GetIntValues("startValue") + value);
    }
}

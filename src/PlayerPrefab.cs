/*
 * Static helpers over Unity PlayerPrefs and Firebase Analytics, with string constants for the
 * storage keys. Typed getters and setters fall back to defaults for missing keys, and booleans are
 * stored as the ints 1 and 0. Lists have no container: a count is kept under the list key, and
 * item i under the item name followed by i. Analytics helpers log one event per call, most of them
 * with the level number in the event name.
 */
using UnityEngine;
using Firebase.Analytics;
public class PlayerPrefab : MonoBehaviour
{
    public const string C_SOUNDED = "sounded";
    public const string C_FIRST_TIME = "firstTime";
    public const string C_CLIST_STT_LEVEL = "countListSTTLevel";
    public const string C_LEVEL = "Level ";
    public const string C_PLAYER = "Player ";
    public const string C_LPLAYER = "listPlayer";
    public const string C_IPCHOOSED = "indexPlayerChoosed";
    public const string C_CRRHEALTH = "currHealth";
    public const string C_HS = "hoiSinh";
    public const string C_STAR_VALUE = "startValue";
    public const string C_DIAMO_VALUE = "diamoValue";
    public const string C_LAST_TIME = "lastTime";
    public const string C_TIMER = "timer";
    public const string C_LSTAR = "lStar";
    public const string C_NO_ADS = "noAds";
    public const string C_COUNT_OPEN_GAME = "CountOpenGame";
    public const string C_LAST_TIME_REWARD = "lastTimeReward";
    public const string C_COUNT_DAY = "countDay";
    public const string C_L_DAY = "lbDay";
    public const string C_DAY = "bDay";
    public const string C_DAY_CLAIM = "bDayClaim";
    public const string C_L_DAY_CLAIM = "lbDayClaim";

    #region List_PerPerent
    /// <summary>
    /// Stores the item under nameList followed by the index, for example "lStar" + 2 → "lStar2".
    /// </summary>
    public static void AddListInt(string nameList, int index, int value)
    {
        SetIntValues(nameList + index, value);
    }
    public static int GetValueListInt(string nameList, int index)
    {
        return GetIntValues(nameList + index);
    }
    /// <summary>
    /// Increments the count first and then stores at the new count, so items are numbered from 1.
    /// Adding to an empty list writes index 1.
    /// </summary>
    public static void AddList(string name, bool b, string nameL)
    {
        int count = GetIntValues(nameL);
        count += 1;
        SetIntValues(nameL, count);
        SetBoolValues(name + count, b);
    }

    /// <summary>
    /// Grows the list up to index, filling each new slot with false and setting the last one true.
    /// Example: count 2 and index 5 write slots 3 and 4 as false and slot 5 as true, leaving the
    /// count at 5. If index is already within the count, only that slot is set to true.
    /// </summary>
    public static void AddList2(string name, int index, bool b, string nameL)
    {
        int count = countList(nameL);
        if (count < index)
        {
            for (int i = count; i < index; i++)
            {
                int l = GetIntValues(nameL);
                l += 1;
                SetIntValues(nameL, l);
                SetBoolValues(name + l, false);
                if (l == index)
                {
                    SetBoolValues(name + l, true);
                }
            }
        }
        else
        {
            SetBoolValues(name + index, true);
        }
    }

    public static int countList(string name)
    {
        return GetIntValues(name);
    }

    public static bool GetValuesList(string name, int indexList)
    {
        return GetBoolValues(name + indexList.ToString());
    }
    #endregion
    #region intValues_Perpenent
    public static void SetIntValues(string name, int value)
    {
        PlayerPrefs.SetInt(name, value);
    }
    /// <summary>
    /// Missing keys read as 0, so an unset list count means an empty list.
    /// </summary>
    public static int GetIntValues(string name)
    {
        return PlayerPrefs.GetInt(name, 0);
    }
    #endregion
    #region boolValues_Perpenent
    public static bool GetBoolValues(string name)
    {
        return GetIntValues(name) == 1;
    }
    public static void SetBoolValues(string name, bool status)
    {
        SetIntValues(name, status ? 1 : 0);
    }
    #endregion

    #region Stringvalues
    public static void SetStringValues(string name, string values)
    {
        PlayerPrefs.SetString(name, values);
    }

    public static string GetStringValues(string name)
    {
        return PlayerPrefs.GetString(name, string.Empty);
    }
    #endregion

    #region floatValues
    public static void SetFloatValues(string name, float values)
    {
        PlayerPrefs.SetFloat(name, values);
    }

    /// <summary>
    /// Uses the PlayerPrefs default of 0 for a missing key. CheckTime treats 0 as an unset timer.
    /// </summary>
    public static float GetFloatValues(string name)
    {
        return PlayerPrefs.GetFloat(name);
    }
    #endregion

    #region Analytics_Perpenent
    /// <summary>
    /// The level is both in the event name and a "Level" parameter, for example "PlayLevel_3" with
    /// Level = 3, so each level logs a distinct event.
    /// </summary>
    public static void AnalyticsOnLevel(int level)
    {
        FirebaseAnalytics.LogEvent("PlayLevel_" + level, "Level", level);
    }
    public static void AnalyticsOnScene(string nameScenes)
    {
        FirebaseAnalytics.LogEvent(nameScenes);
    }
    public static void AnalyticsCLickInApp()
    {
        FirebaseAnalytics.LogEvent("ClickInApp");
    }
    public static void AnalyticsBoughtInApp()
    {
        FirebaseAnalytics.LogEvent("BoughtInApp");
    }
    public static void AnalyticsLostLevel(int level)
    {
        FirebaseAnalytics.LogEvent("Lost_Level" + level, "Level", level);
    }
    public static void AnalyticsWinLevel(int level)
    {
        FirebaseAnalytics.LogEvent("Win_Level" + level, "Level", level);
    }
    public static void AnalyticsMuaVatPham(string tenVatPham)
    {
        FirebaseAnalytics.LogEvent("Mua_" + tenVatPham);
    }
    /// <summary>
    /// Unlike the other level events, unlocks share one event name and carry the level only as a
    /// parameter.
    /// </summary>
    public static void AnalyticsUnlockLevel(int level){
        FirebaseAnalytics.LogEvent("Unlock","Level",level);
    }
    #endregion
}

using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class DailyRewardController : MonoBehaviour
{
	/// <summary>
	/// Creating the object runs Awake, which sets instance before it is returned.
	/// </summary>
	public static DailyRewardController Instance
	{
		get
		{
			if (DailyRewardController.instance == null)
			{
				new GameObject("DailyRewardController").AddComponent<DailyRewardController>();
			}
			return DailyRewardController.instance;
		}
	}
	private void Awake()
	{
		DailyRewardController.instance = this;
	}
	private void Start()
	{
		// A player with no claimed days always sees the badge, even without a stored reward time.
		if (PlayerPrefab.GetIntValues("countDay") == 0)
		{
			this.imgNoti.gameObject.SetActive(true);
		}
		if (this.CheckNewGift() && PlayerPrefab.GetIntValues("countDay") <= 6)
		{
			this.imgNoti.gameObject.SetActive(true);
		}
	}
	public void CheckGift()
	{
		int countDay = PlayerPrefab.GetIntValues("countDay");
		PlayerPrefab.AddList2("bDay", 1, true, "lbDay");
		Debug.Log("countList: " + PlayerPrefab.countList("lbDay"));
		for (int i = 0; i < PlayerPrefab.countList("lbDay"); i++)
		{
			if (PlayerPrefab.GetValuesList("bDay", i + 1))
			{
				this.lBtnCliam[i].SetActive(true);
			}
		}
		// countDay is read before the list update above, so it indexes the button for the next
		// unclaimed day; the 6 cap keeps it within seven buttons. With no day claimed yet, the list
		// update above has already claimed the first day, so the branch only records that claim.
		if (PlayerPrefab.GetIntValues("countDay") <= 6 && (countDay == 0 || this.CheckNewGift() && !this.lBtnCliam[countDay].activeSelf))
		{
			this.lBtnCliam[countDay].SetActive(true);
			PlayerPrefab.AddList2("bDay", countDay + 1, true, "lbDay");
			PlayerPrefab.SetIntValues("countDay", countDay + 1);
			PlayerPrefab.SetStringValues("lastTimeReward", DateTime.Now.Ticks.ToString());
		}
	}
	private bool CheckNewGift()
	{
		string lastTimeReward = PlayerPrefab.GetStringValues("lastTimeReward");
		if (lastTimeReward != string.Empty)
		{
			// The stored string is DateTime ticks; a non-numeric value makes long.Parse throw.
			long ticks = long.Parse(lastTimeReward);
			this.lastGiftDateTime = new DateTime(ticks);
			// Calendar dates are compared, so any later day, across a month or year end, is a new day.
			return DateTime.Now.Date > this.lastGiftDateTime.Date;
		}
		return false;
	}
	public void ShowInforReward(string content)
	{
		if (this.contentReward != null)
		{
			this.contentReward.text = content;
		}
	}
	public void ShowInforReward(Sprite spriteGift)
	{
		if (this.imageCharacterGift != null)
		{
			this.imageCharacterGift.sprite = spriteGift;
		}
	}
	private static DailyRewardController instance;
	[SerializeField]
	private List<GameObject> lBtnCliam;
	public Text contentReward;
	public Image imageCharacterGift;
	public Image imageStartGift;
	public Text contentReward2;
	public DateTime lastGiftDateTime;
	public Image imgNoti;
	private bool CanUseGetGift;
}

/*
 * Keeps a locally stored achievement list from GameDataEditor in step with Google Play Games, and
 * spawns animated banners. Init must run first, because it registers the instance globally and
 * loads achievementsData, which the other methods read. ParsingAchivements asks Play Games for
 * descriptions. Each description is either added as a new local entry or merged into the existing
 * one. New banners are staggered by 0.1 s each, and older banners are pushed aside before the new
 * one pops up.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using DG.Tweening;
using GameDataEditor;

public class AchievementHandler : MonoBehaviour {

	public RectTransform rect;
	public AchievementBarHandler achivementBar;
	public Texture2D defaultIcon;

	/// <summary>
	/// Live banners. The same list instance is handed to each bar, and each bar removes itself when
	/// it finishes.
	/// </summary>
	public List<AchievementBarHandler> acheiveMentBars;

	private GDEachievementsData achievementsData;
	private int testNum;
	/// <summary>
	/// Delay before the next queued banner appears. It grows by 0.1 s per queued banner and goes
	/// back to 0 once one pops up.
	/// </summary>
	private float popupDelayNum;

	public void Init ()
	{
		acheiveMentBars = new List<AchievementBarHandler>();
		GlobalData.achievement = this;
		GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.achievements_achievements, out achievementsData);
	}

	public void Test ()
	{
		PopupAchievementInEditor();
	}

	private void OnLoadAchievements (IAchievementDescription[] descriptions) 
	{
		// An empty array is only logged as a failed load.
		if (descriptions.Length > 0) {
			string msg = "Achievement Descriptions:\n";
			for (int i = 0; i < descriptions.Length; ++i) {
				msg += "\t" + descriptions[i].id 
					+ " " + descriptions[i].title 
						+ " " +descriptions[i].unachievedDescription
							+ "\n";

				// Descriptions whose id is already stored are merged instead of duplicated.
				if(!CheckAlreadyMakeData(descriptions[i].id)) {
					AddNewAchievement(descriptions[i]);
				} else {
					CompareData(GetAchievement(descriptions[i].id), descriptions[i]);
				}
			}
		} else {
			Debug.Log("Failed to load achievement descriptions");
		}
	}

	private void AddNewAchievement(IAchievementDescription targetDescription) {
		// Local entries are keyed as "achievement_" plus the Play Games id.
		GDEachievementData newData = new GDEachievementData("achievement_" + targetDescription.id);
		newData.id = targetDescription.id;
		newData.title = targetDescription.title;
		newData.achieveDescription = targetDescription.achievedDescription;
		newData.image = targetDescription.image;
		newData.points = targetDescription.points;
		achievementsData.achievements.Add(newData);
		achievementsData.Set_achievements();
	}

	public void ParsingAchivements ()
	{
		PlayGamesPlatform.Instance.LoadAchievementDescriptions(OnLoadAchievements);
	}

	private void ResetAllAchievements (bool success)
	{
		if(success) {
			Debug.Log("ResetAllAchievements");
		}
	}

	/// <summary>
	/// Linear search that returns the first entry with a matching id, or null.
	/// </summary>
	private GDEachievementData GetAchievement (string id)
	{
		for(int i = 0; i < achievementsData.achievements.Count; i ++) {
			if(achievementsData.achievements[i].id == id) {
				return achievementsData.achievements[i];
			}
		}

		return null;
	}

	private void CompareData (GDEachievementData targetAD, IAchievementDescription targetIAD)
	{
		targetAD.image = targetIAD.image;
		targetAD.achieveDescription = targetIAD.achievedDescription;
		targetAD.title = targetIAD.title;
		achievementsData.Set_achievements();

		// Points move toward the larger value. A higher remote value is copied locally, and a
		// higher local value is reported back to Play Games.
		if(targetAD.points < targetIAD.points) {
			targetAD.points = targetIAD.points;
			achievementsData.Set_achievements();
		} else if(targetAD.points > targetIAD.points) {
			ReportAchievement(targetIAD.id, targetAD.points);
		}
	}

	public void ReportAchievement (string achievementName, float progressNum)
	{
		GDEachievementData tempData = GetAchievement(achievementName);
		// Progress is capped at 100, so 130 becomes 100. Unknown ids are ignored after the cap.
		if(progressNum >= 100) {
			progressNum = 100;
		}
		if(tempData == null) {
			return;
		}
		tempData.points = progressNum;
		achievementsData.Set_achievements();

		// Play Games is told only once progress reaches 100, and only for entries that have not
		// yet shown a banner.
		if(!tempData.isShowen) {
			if(tempData.points >= 100) {
				PlayGamesPlatform.Instance.ReportProgress(achievementName, progressNum, null);
			}
		}
	}

	private void ReportProgressComplete (bool success)
	{
	}

	private bool CheckAlreadyMakeData (string id)
	{
		bool isMake = false;

		// Scans the whole list without stopping early and returns true if any entry matches.
		for(int i = 0; i < achievementsData.achievements.Count; i ++) {
			if(achievementsData.achievements[i].id == id) {
				isMake = true;
			}
		}

		return isMake;
	}

	private void PopupAchivement (GDEachievementData achievement)
	{
		// Destroyed bars compare equal to null in Unity. They are dropped here, and i is stepped
		// back so the next element is not skipped.
		for(int i = 0; i < acheiveMentBars.Count; i ++) {
			if(acheiveMentBars[i] == null) {
				acheiveMentBars.RemoveAt(i);
				i --;
			}
		}

		GameObject barObj = Instantiate(achivementBar.gameObject);
		AchievementBarHandler targetBar = barObj.GetComponent<AchievementBarHandler>();
		targetBar.title.text = achievement.title;
		targetBar.content.text = achievement.achieveDescription;
		if(achievement.image == null) {
			targetBar.icon.texture = defaultIcon;
		} else {
			targetBar.icon.texture = achievement.image;
		}
		// Once this flag is saved, ReportAchievement no longer reports this entry to Play Games.
		achievement.isShowen = true;

		targetBar.basketList = acheiveMentBars;
		targetBar.rect.SetParent(rect, false);
		// The rotation tween finishes after popupDelayNum seconds and then calls OnDelayPopup.
		// Banners queued in one burst get delays of 0, 0.1, 0.2 s and so on.
		targetBar.rect.DORotate(Vector3.zero, popupDelayNum).OnComplete(() => OnDelayPopup(targetBar)).SetUpdate(true);
		achievementsData.Set_achievements();
		popupDelayNum += 0.1f;
	}

	private void OnDelayPopup (AchievementBarHandler targetBar)
	{
		// Existing bars are pushed before the new one joins the list, so the new bar is not pushed
		// by its own arrival.
		PushAchivement(true);
		targetBar.Popup();
		acheiveMentBars.Add(targetBar);
		popupDelayNum = 0;
	}

	private void PopupAchievementInEditor ()
	{
		GameObject barObj = Instantiate(achivementBar.gameObject);
		AchievementBarHandler targetBar = barObj.GetComponent<AchievementBarHandler>();
		targetBar.title.text = testNum.ToString();

		targetBar.basketList = acheiveMentBars;
		targetBar.rect.SetParent(rect, false);
		// Uses the same staggering as PopupAchivement, but labels the bar with a counter instead
		// of achievement data.
		targetBar.rect.DORotate(Vector3.zero, popupDelayNum).OnComplete(() => OnDelayPopup(targetBar)).SetUpdate(UpdateType.Fixed, true).SetAutoKill();
		achievementsData.Set_achievements();
		popupDelayNum += 0.1f;
		testNum ++;
	}

	public void PushAchivement (bool isForced = false)
	{
		for(int i = 0; i < acheiveMentBars.Count; i ++) {
			acheiveMentBars[i].PushSide(isForced);
		}
	}

	public void ResetAchievement ()
	{
		// Each entry is reset first, then the list and the container themselves.
		for(int i = 0; i < achievementsData.achievements.Count; i ++) {
			achievementsData.achievements[i].ResetAll();
		}

		achievementsData.Reset_achievements();
		achievementsData.ResetAll();
	}

}

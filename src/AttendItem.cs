/*
 * One day of the attendance calendar: setters toggle its done and today markers and set the reward
 * text, ChangeLanguage formats the localized attend_day text with iDay, and ShowGetDoneEfc shows
 * the effect and marks the day done.
 */
using UnityEngine;

/// <summary>
/// 출석 하루
/// </summary>
public class AttendItem : MonoBehaviour
{
	public int iDay;
	public UILabel lblDay;
	public UILabel lblReward;
	public GameObject goGetDone;
	public GameObject goCurday;
	public GameObject goGetEfc;

	public void ChangeLanguage()
	{
		lblDay.text = string.Format(LocalizationText.GetText("attend_day"), iDay);
	}

	public void SetReward(string reward)
	{
		lblReward.text = reward;
	}

	public void SetGetDone(bool done)
	{
		goGetDone.SetActive(done);
	}

	public void SetCurday(bool cur)
	{
		goCurday.SetActive(cur);
	}

	public void ShowGetDoneEfc()
	{
		goGetEfc.SetActive(true);
		SetGetDone(true);
	}
}

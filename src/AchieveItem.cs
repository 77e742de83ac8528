/*
 * One row of the achievement list: outside code fills its labels and markers through the setters,
 * and its reward button hands this row's index back to AchieveMgr. SetBtnAvailable turns the row's
 * IHave state into which marker shows, and the button press acts only while that button object is
 * active.
 */
using UnityEngine;

/// <summary>
/// 업적 목록의 한 줄
/// </summary>
public class AchieveItem : MonoBehaviour
{
	public int index;
	public AchieveMgr cmpAchieveMgr;

	public UILabel lblName;
	public UILabel lblDesc;
	public UILabel lblRew;
	public UILabel lblProgress;
	public UILabel lblBtn;
	public GameObject goBtnGet;
	public GameObject goDone;
	public GameObject goRewEfc;
	protected AudioSource asGetDia;

	public void SetSound(AudioSource audio)
	{
		asGetDia = audio;
	}

	public void ChangeLanguage()
	{
		lblBtn.text = LocalizationText.GetText("achieve_btn");
	}

	public void SetName(string strname)
	{
		lblName.text = strname;
	}

	public void SetDesc(string desc)
	{
		lblDesc.text = desc;
	}

	public void SetRew(ulong rew)
	{
		// The #,0 format adds group separators, so 12345 shows as 12,345 under an English culture;
		// 0 shows as 0, not empty.
		lblRew.text = string.Format("{0:#,0}", rew);
	}

	public void SetProgress(ulong cur, ulong target)
	{
		// Both numbers get the same grouping, e.g. 1500 of 10000 shows as 1,500/10,000.
		lblProgress.text = string.Format("{0:#,0}/{1:#,0}", cur, target);
	}

	/// <summary>
	/// 1: 보상 받기 버튼, 2: 완료 표시
	/// </summary>
	public void SetBtnAvailable(int ihave)
	{
		// State 0 (in progress) hides both the button and the done mark, 1 shows only the button
		// and 2 shows only the done mark.
		goBtnGet.SetActive(ihave == 1);
		goDone.SetActive(ihave == 2);
	}

	public void ShowRewEfc()
	{
		goRewEfc.SetActive(true);
		asGetDia.Play();
	}

	/// <summary>
	/// 보상 받기 버튼: 숨겨진 버튼은 눌리지 않는다
	/// </summary>
	public void BtnGetRewPressed()
	{
		if (goBtnGet.activeSelf)
		{
			cmpAchieveMgr.BtnGetRewPressed(index);
		}
	}
}

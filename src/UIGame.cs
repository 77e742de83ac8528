using System.Collections;
using UnityEngine;

/// <summary>
/// 게임 화면: 재화 표시, 메뉴 뱃지, 팝업
/// </summary>
public class UIGame : MonoBehaviour
{
	/// <summary>
	/// 요정 보상 다이아 (광고를 보면 2배)
	/// </summary>
	public const ulong FAIRY_DIA = 10;
	/// <summary>
	/// 새 레스토랑 광고 보너스 다이아
	/// </summary>
	public const ulong NEWRES_ADS_DIA = 30;

	[Header("Money UI")]
	public UILabel lblDiamond;
	public UILabel lblGold;
	[Header("Menu Badge")]
	public GameObject[] arGoMenuBadge;
	[Header("Panel")]
	public GameObject goAttendPanel;
	public GameObject goXmasAttendPanel;
	public GameObject goMessagePanel;
	public UILabel lblMessage;
	public GameObject goFairyAdsPanel;
	public GameObject goFairyRPanel;

	void Start()
	{
		SetGameDiamond();
		SetGameGold();
	}

	public void SetGameDiamond()
	{
		lblDiamond.text = string.Format("{0:#,0}", TCDataMgr.playData.Diamond);
	}

	public void SetGameGold()
	{
		lblGold.text = string.Format("{0:#,0}", TCDataMgr.playData.Gold);
	}

	/// <summary>
	/// delay 초 뒤 다이아 표시를 step 씩 count 번 올린다
	/// </summary>
	public void SetIncDiamond(float delay, int count, ulong step)
	{
		StartCoroutine(IncDiamond(delay, count, step));
	}

	protected IEnumerator IncDiamond(float delay, int count, ulong step)
	{
		ulong diamond = TCDataMgr.playData.Diamond;
		yield return new WaitForSeconds(delay);
		for (int i = 0; i < count; i++)
		{
			diamond += step;
			lblDiamond.text = string.Format("{0:#,0}", diamond);
			yield return new WaitForSeconds(0.05f);
		}
		SetGameDiamond();
	}

	public void SetMenuBadge(int slot, bool on)
	{
		arGoMenuBadge[slot].SetActive(on);
	}

	public void OpenAttendPanel()
	{
		goAttendPanel.SetActive(true);
	}

	public void OpenXmasEventAttendPanel()
	{
		goXmasAttendPanel.SetActive(true);
	}

	public void OpenPanelMessage(string msg)
	{
		lblMessage.text = msg;
		goMessagePanel.SetActive(true);
	}

	/// <summary>
	/// 요정 보상: 광고를 봤으면 2배
	/// </summary>
	public void OpenPanelFairyR(bool ads)
	{
		Singleton<GameMoneyMgr>.Instance.AddDiamond(ads ? FAIRY_DIA * 2 : FAIRY_DIA);
		SetGameDiamond();
		goFairyRPanel.SetActive(true);
	}

	public void BtnFairyNoPressed()
	{
		goFairyAdsPanel.SetActive(false);
		OpenPanelFairyR(false);
	}

	public void NewResAdsSuccess()
	{
		Singleton<GameMoneyMgr>.Instance.AddDiamond(NEWRES_ADS_DIA);
		SetGameDiamond();
	}
}

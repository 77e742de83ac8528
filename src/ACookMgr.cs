/*
 * Closes the event panel; GetEventRew first adds EVENT_REW_DIA diamonds to shared play data and
 * refreshes the diamond label, while NoEventRew only closes it.
 */
using UnityEngine;

/// <summary>
/// 자동 요리 이벤트 보상
/// </summary>
public class ACookMgr : MonoBehaviour
{
	public const ulong EVENT_REW_DIA = 20;

	public GameObject goEventPanel;
	public UIGame cmpUIGame;

	public void GetEventRew()
	{
		Singleton<GameMoneyMgr>.Instance.AddDiamond(EVENT_REW_DIA);
		cmpUIGame.SetGameDiamond();
		goEventPanel.SetActive(false);
	}

	public void NoEventRew()
	{
		goEventPanel.SetActive(false);
	}
}

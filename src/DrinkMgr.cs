using UnityEngine;

/// <summary>
/// 깜짝 음료 보상
/// </summary>
public class DrinkMgr : MonoBehaviour
{
	/// <summary>
	/// 음료별 광고 보상 다이아
	/// </summary>
	protected readonly ulong[] arAdsDia = { 10, 20, 30 };

	public GameObject goRewardPanel;
	public UIGame cmpUIGame;

	/// <summary>
	/// 보상 창을 다시 연다; ads 1 이면 광고 보상도 준다
	/// </summary>
	public void EventRewardReopen(int index, int ads)
	{
		if (ads == 1)
		{
			Singleton<GameMoneyMgr>.Instance.AddDiamond(arAdsDia[index]);
			cmpUIGame.SetGameDiamond();
		}
		goRewardPanel.SetActive(true);
	}
}

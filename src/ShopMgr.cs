/*
 * Pays out ad rewards in the shop: TAB_DIA adds ADS_DIA diamonds and TAB_GOLD adds ADS_GOLD gold,
 * and each refreshes its own label. Any other tab adds nothing, yet play data is still saved. A
 * failed purchase only shows the localized msg_buyfail message.
 */
using UnityEngine;

/// <summary>
/// 상점: 광고 보상
/// </summary>
public class ShopMgr : MonoBehaviour
{
	public const int TAB_DIA = 1;
	public const int TAB_GOLD = 2;
	public const ulong ADS_DIA = 5;
	public const ulong ADS_GOLD = 1000;

	[Header("Manager Component")]
	public UIGame cmpUIGame;
	public ConnectDBMgr cmpConnectDBMgr;

	public void ShopAdsComplete(int tab, int item)
	{
		if (tab == TAB_DIA)
		{
			Singleton<GameMoneyMgr>.Instance.AddDiamond(ADS_DIA);
			cmpUIGame.SetGameDiamond();
		}
		else if (tab == TAB_GOLD)
		{
			Singleton<GameMoneyMgr>.Instance.AddGold(ADS_GOLD);
			cmpUIGame.SetGameGold();
		}
		cmpConnectDBMgr.UpdatePlayData(TCDataMgr.playData);
	}

	public void ShopBuyFail(int tab, int item)
	{
		cmpUIGame.OpenPanelMessage(LocalizationText.GetText("msg_buyfail"));
	}
}

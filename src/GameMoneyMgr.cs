/// <summary>
/// 다이아, 골드
/// </summary>
public class GameMoneyMgr
{
	/// <summary>
	/// Changes only the in-memory play data; callers save it.
	/// </summary>
	public void AddDiamond(ulong count)
	{
		TCDataMgr.playData.Diamond += count;
	}

	public void AddGold(ulong count)
	{
		TCDataMgr.playData.Gold += count;
	}
}

using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 게임 데이터 (ConnectDBMgr 가 DB 에서 읽어 채운다)
/// </summary>
public class TCDataMgr
{
	/// <summary>
	/// CheckCard 의 조건: 광고 시청 횟수
	/// </summary>
	public const int CARD_COND_ADS = 14;

	public static PlayData playData;
	public static SubData subData;
	public static AttendData curAttendData;

	/// <summary>
	/// AchieveMgr.GetCurCondIndex 순서
	/// </summary>
	public List<AchieveData> achieveDataList = new List<AchieveData>();
	public List<CardData> cardDataList = new List<CardData>();

	public int iCustomCount;
	public int iKitchenCount;
	public ulong iMissionCountMax;
	public ulong iSkillCount;
	public ulong iCardAllCount;

	/// <summary>
	/// 불러온 카드 중 조건에 닿은 것을 획득으로 센다
	/// </summary>
	public void InitCards()
	{
		foreach (CardData card in cardDataList)
		{
			card.Got = GetCardCond(card.CondType) >= card.Target;
		}
		iCardAllCount = (ulong)cardDataList.Count(card => card.Got);
	}

	/// <summary>
	/// 조건 값이 목표에 새로 닿은 카드를 획득하고 알린다
	/// </summary>
	public void CheckCard(int condType)
	{
		ulong cur = GetCardCond(condType);
		foreach (CardData card in cardDataList)
		{
			if (card.CondType == condType && !card.Got && cur >= card.Target)
			{
				card.Got = true;
				iCardAllCount++;
				AnalyticsMgr.EventGetCard(condType, card.No);
			}
		}
	}

	protected ulong GetCardCond(int condType)
	{
		return condType == CARD_COND_ADS ? playData.AdsCount : 0;
	}
}

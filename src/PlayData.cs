/// <summary>
/// 플레이 정보 (DB PlayData 테이블의 한 줄)
/// </summary>
public class PlayData
{
	public ulong AdsCount;
	public ulong DrinkCount;
	public int CookLevel;
	public int CookLevelMax;
	public int NewResCount;
	/// <summary>
	/// 출석 등급 (1부터)
	/// </summary>
	public int AttendGrade;
	/// <summary>
	/// 출석일 (1..7)
	/// </summary>
	public int AttendCount;
	/// <summary>
	/// 2: 오늘 출석 보상을 받음
	/// </summary>
	public int AttendGet;
	public int ConnectCount;
	public bool BonusCook;
	public ulong Diamond;
	public ulong Gold;
}

/// <summary>
/// 업적 한 줄 (DB Achieve 테이블)
/// </summary>
public class AchieveData
{
	/// <summary>
	/// 텍스트 키
	/// </summary>
	public string Name;
	public int CondType;
	public int Level;
	public int MaxLevel;
	public int BaseCond2;
	public int BaseCond3;
	public int AddCond;
	/// <summary>
	/// 0: 진행중, 1: 보상 받을 수 있음, 2: 완료
	/// </summary>
	public int IHave;
	public ulong TargetCond;
	public ulong RewCnt;
}

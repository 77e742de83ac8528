/// <summary>
/// 추가 플레이 정보 (DB PlayData 테이블)
/// </summary>
public class SubData
{
	public int ContestRoundMax;
}

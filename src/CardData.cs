/// <summary>
/// 수집 카드 (DB Card 테이블): 조건 값이 Target 에 닿으면 획득
/// </summary>
public class CardData
{
	public int No;
	public int CondType;
	public ulong Target;
	public bool Got;
}

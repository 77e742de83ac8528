/// <summary>
/// 출석 정보 (DB PlayData 테이블)
/// </summary>
public class AttendData
{
	public System.DateTime AttendDate;
}

/// <summary>
/// 텍스트 조합
/// </summary>
public class StringCombineMgr
{
	/// <summary>
	/// 업적 조건 문구 "achieve_cond_종류" 에 목표치를 넣는다
	/// </summary>
	public string GetCondText(int condType, ulong target)
	{
		return string.Format(LocalizationText.GetText("achieve_cond_" + condType), string.Format("{0:#,0}", target));
	}
}

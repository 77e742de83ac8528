using UnityEngine;

//	플랫폼 업적
public class LBACGCMgr : MonoBehaviour
{
	private static LBACGCMgr _instance;
	public static LBACGCMgr Instance
	{
		get {
			if ( _instance == null ) {
				_instance = FindObjectOfType( typeof( LBACGCMgr ) ) as LBACGCMgr;
				if ( _instance == null ) {
					_instance = new GameObject( "LBACGCMgr" ).AddComponent< LBACGCMgr >();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// 플랫폼 업적 ID 앞부분, 뒤에 업적 번호가 붙는다
	/// </summary>
	public const string AchieveID = "YOUR_PLATFORM_ACHIEVEMENT_ID_";

	/// <summary>
	/// 업적 index 의 진행도를 score / goal 퍼센트로 알린다 (최대 100)
	/// </summary>
	public void SaveACScore( int index, int score, int goal )
	{
		Social.ReportProgress( AchieveID + index, System.Math.Min( 100.0, score * 100.0 / goal ), success => Debug.Log( "SaveACScore " + index + " : " + success ) );
	}
}

/*
 * Runs the daily attendance popup, which gives diamonds by day, and a separate seasonal attendance
 * popup that counts up to three visits inside a date window. Awake loads labels and the saved
 * event count. Start either shows the daily popup right away, when ShowAttendPopup asked for it
 * before the arrays existed, or only fills it in. It then opens the event popup if that popup was
 * never opened. Claiming adds the day's diamonds, marks AttendGet as 2 and saves the player data.
 * Event progress is stored in PlayerPrefs only.
 */
using UnityEngine;

public class AttendMgr : MonoBehaviour
{
	public static bool bInXmasEvent = false;
	/// <summary>
	/// The event is active from the start date (inclusive) up to the end date (exclusive), compared
	/// against the current attendance date.
	/// </summary>
	public static readonly System.DateTime EventStartDate = new System.DateTime(2017, 12, 18);
	public static readonly System.DateTime EventEndDate = new System.DateTime(2017, 12, 28);
	#region Default Attend reward 
	/// <summary>
	/// Seven daily rewards, one per attendance item; the seventh day pays more.
	/// </summary>
	protected readonly int[] arI_RewardBase = { 50, 50, 50, 50, 50, 50, 200 };
	/// <summary>
	/// Extra diamonds per grade step; with all zeros, the grade has no effect.
	/// </summary>
	protected readonly int[] arI_RewardAdd = { 0, 0, 0, 0, 0, 0, 0};
	#endregion
	/// <summary>
	/// Set when ShowAttendPopup is called before Awake has built the reward array, so Start can
	/// show the popup later.
	/// </summary>
	protected bool bAttend;
	/// <summary>
	/// Allows a claim even without network time.
	/// </summary>
	protected bool bFirstAttend;
	protected bool bGetEvent;

	/// <summary>
	/// Blocks the open button during Awake and Start and while a claim is being handled.
	/// </summary>
	protected bool bLoading = true;

	#region Original Day Attend UI
	[Header("Attend UI")]
	public UILabel lblVIP;
	public AttendItem[] arAttendItem;
	public AudioSource asGetDia;
	public GetDiaEfc getDiaEfc;
	#endregion
	#region Xmas Event Attend UI
	[Header("Xmas Event Attend UI")]
	public AttendItem[] arAttendCostume;
	#endregion

	/// <summary>
	/// Per-day rewards filled by SetAttendPopup and read when claiming; its length matches
	/// arAttendItem.
	/// </summary>
	protected ulong[] arIAttendReward;

	[Header("Manager Component")]
	public ConnectDBMgr cmpConnectDBMgr;
	public UIGame cmpUIGame;
	#region language
	[Header("Language UI")]
	public UILabel lblPopupTitle;
	public UILabel lblPopupCon;
	#endregion
	#region  Event language
	[Header("Language Event UI")]
	public UILabel lblXmasPopupTitle;
	public UILabel lblXmasPopupCon1;
	public UILabel lblXmasPopupCon2;
	public UILabel lblXmasPopupBtn;
	#endregion

	private int iCountEventAttend;
	private void Awake()
	{
		bLoading = true;
		ReloadLanguage(false);
		// The reward array must exist before SetAttendPopup or a claim indexes it.
		arIAttendReward = new ulong[arAttendItem.Length];
		iCountEventAttend = PlayerPrefs.GetInt("eventattend");
        Debug.Log("Awake> EventAttend : " + iCountEventAttend);
	}

	private void Start()
	{
		if (bAttend)
		{
			ShowAttendPopup();
		}
		else
		{
			SetAttendPopup();
		}

		// When ShowAttendPopup already ran above, it set this key to 1, so the event popup is not
		// opened twice.
		if (PlayerPrefs.GetInt("eventattendopen") == 0)
		{
			ShowXmasEventAttendPopup();
		}

		bLoading = false;
	}

	public void ReloadLanguage(bool bdetail)
	{
		lblPopupTitle.text = LocalizationText.GetText("attend_title");
		lblPopupCon.text = LocalizationText.GetText("attend_con");
		for (int i = 0; i < arAttendItem.Length; i++)
		{
			arAttendItem[i].ChangeLanguage();
		}
		lblXmasPopupTitle.text = LocalizationText.GetText("xmas_attendtitle");
		lblXmasPopupCon1.text = LocalizationText.GetText("xmas_attend_lbl1");
		lblXmasPopupCon2.text = LocalizationText.GetText("xmas_attend_lbl2")
			+ " " + LocalizationText.GetText("xmas_attend_lbl2_1");
		lblXmasPopupBtn.text = LocalizationText.GetText("all_ok");
		for (int i = 0; i < arAttendCostume.Length; i++)
		{
			arAttendCostume[i].ChangeLanguage();
		}
	}


	public void SetFirstAttend(bool battend)
	{
		bFirstAttend = battend;
	}

	public bool GetFirstAttend()
	{
		return bFirstAttend;
	}

	/// <summary>
	/// Shows the connect-day count, pulls AttendCount back to 1 if it is out of range, then marks
	/// each day as past, claimed or current.
	/// </summary>
	public void SetAttendPopup()
	{
		lblVIP.text = string.Format("DAY {0:#,0}", TCDataMgr.playData.ConnectCount);

		// Grade 1 gives idx 0, so only the base reward applies at the first grade.
		int idx = TCDataMgr.playData.AttendGrade - 1;
		if (TimeUtils.IsNetworkTime() || bFirstAttend)
		{
			if (TCDataMgr.playData.AttendCount <= 0 || TCDataMgr.playData.AttendCount > arAttendItem.Length)
			{
				TCDataMgr.playData.AttendCount = 1;
			}
		}
		for (int i = 0; i < arAttendItem.Length; i++)
		{
			int iDay = i + 1;
			// Day i pays base plus add times idx; for example, day 7 at grade 3 gives 200 + 0 * 2
			// = 200.
			arIAttendReward[i] = (ulong)(arI_RewardBase[i] + (arI_RewardAdd[i] * idx));
			arAttendItem[i].SetReward(string.Format("{0:#,0}", arIAttendReward[i]));
			// 오늘 출석일
			bool bDone = iDay.Equals(TCDataMgr.playData.AttendCount);
			// 오늘 포함 지나간 출석일
			bool bIsDone = ((iDay < TCDataMgr.playData.AttendCount)
				|| (bDone && TCDataMgr.playData.AttendGet.Equals(2)));
			// 오늘 출석일 포함 지나간 출석일은 출석 완료
			arAttendItem[i].SetGetDone(bIsDone);
			// Only the day equal to AttendCount is highlighted; it counts as done only once
			// AttendGet is 2.
			arAttendItem[i].SetCurday(bDone);
		}
	}

	public void ShowAttendPopup()
	{
		if(arIAttendReward == null || arAttendItem == null)
		{
			bAttend = true;
			return;
		}
		SetAttendPopup();

		cmpUIGame.OpenAttendPanel();
		
		ShowXmasEventAttendPopup();

		bAttend = false;
	}

	/// <summary>
	/// The bLoading check drops taps during startup or a claim in progress.
	/// </summary>
	public void BtnOpenAttendPressed()
	{
		if (bLoading)
		{
			return;
		}
		bLoading = true;
		cmpUIGame.OpenAttendPanel();
		bLoading = false;
	}

	/// <summary>
	/// Returns false without network time (unless first attendance) or if today is already claimed;
	/// otherwise it grants the day's diamonds and saves.
	/// </summary>
	public bool BtnGetAttendPressed()
	{
		if (!TimeUtils.IsNetworkTime() && !bFirstAttend)
		{
			return false;
		}

		if (TCDataMgr.playData.AttendGet.Equals(2))
		{
			return false;
		}

		bLoading = true;

		if (TCDataMgr.playData.AttendCount <= 0 || TCDataMgr.playData.AttendCount > arAttendItem.Length)
		{
			TCDataMgr.playData.AttendCount = 1;
		}

		// AttendCount is 1-based, so day 1 maps to item 0.
		int nAttend = TCDataMgr.playData.AttendCount - 1;
		
		// 다이아 획득 처리
		arAttendItem[nAttend].ShowGetDoneEfc();

		getDiaEfc.SetBasePosition(arAttendItem[nAttend].transform.localPosition);
		// The counter animates in 10 steps of a tenth of the reward, such as 5 per step for 50,
		// using integer division.
		cmpUIGame.SetIncDiamond(getDiaEfc.PlayDiaEffect(), 10, arIAttendReward[nAttend] / 10);

		Singleton<GameMoneyMgr>.Instance.AddDiamond(arIAttendReward[nAttend]);

		// 출석 보상 정보 업데이트
		TCDataMgr.playData.AttendGet = 2;

		// Saves player data right after setting AttendGet to 2, so a second tap is rejected.
		cmpConnectDBMgr.UpdatePlayData(TCDataMgr.playData);

		asGetDia.Play();

		bLoading = false;
		return true;
	}

	/// <summary>
	/// For a count of 2, items 0 and 1 are shown as done and item 1 is marked as today.
	/// </summary>
	public void SetXmasEventAttendPopup()
	{
		for (int i = 0; i < arAttendCostume.Length; i++)
		{
			// 오늘 포함 지나간 출석일은 출석 완료
			bool bIsDone = (i < iCountEventAttend);
			// 오늘 출석일
			bool bDone = (i == (iCountEventAttend - 1));
			arAttendCostume[i].SetGetDone(bIsDone);
			arAttendCostume[i].SetCurday(bDone);
		}
	}

	public void ShowXmasEventAttendPopup()
	{
		// 다이얼로그 오픈 했는지
		if (PlayerPrefs.GetInt("eventattendopen") == 0)
		{
			PlayerPrefs.SetInt("eventattendopen", 1);
			PlayerPrefs.Save();
		}

		if (!CheckXmasEventTime())
		{
			return;
		}

		// Counts at most three event visits; each call within the window adds one and opens the
		// panel.
		if (iCountEventAttend < 3)
		{
			iCountEventAttend += 1;
			PlayerPrefs.SetInt("eventattend", iCountEventAttend);
			PlayerPrefs.Save();
            Debug.Log("ShowEventAttend > : " + iCountEventAttend);
			SetXmasEventAttendPopup();

			cmpUIGame.OpenXmasEventAttendPanel();
		}
	}

	public bool CheckXmasEventTime()
	{
		int nresultd1 = System.DateTime.Compare(TCDataMgr.curAttendData.AttendDate, EventStartDate);
		int nresultd2 = System.DateTime.Compare(TCDataMgr.curAttendData.AttendDate, EventEndDate);
		if (nresultd1 >= 0 && nresultd2 < 0)
		{
			return true;
		}
		return false;
	}
}

/*
 * Runs a coroutine timer that turns on a cook bonus after a random wait and keeps it waiting while
 * a bonus is active. GetIsBonus consumes the pending bonus once and starts a new wait. When there
 * is none, it copies the saved bonus state back into bCurBonus.
 */
using UnityEngine;
using System.Collections;
using System.Timers;

public class BonusCookMgr : MonoBehaviour
{
	#region Time Second
	/// <summary>
	/// Random.Range with integers excludes the maximum, so the wait is always 1200 seconds.
	/// </summary>
	public const int TIME_MIN = 1200;
	#endregion

	#region Time Second
	public const int TIME_MAX = 1201;
	#endregion
	protected int iLeftTime;
	protected bool bBonus;

	/// <summary>
	/// 이전 보너스 상태 체크용
	/// </summary>
	protected bool bCurBonus;

	private void Awake()
	{
		iLeftTime = Random.Range(TIME_MIN, TIME_MAX);
		bBonus = false;
		bCurBonus = TCDataMgr.playData.BonusCook;
	}

	private void Start()
	{
		StartCoroutine(AutoProcessTime());
	}

	protected IEnumerator AutoProcessTime()
	{
		do
		{
			if (bCurBonus)
			{
				// While a bonus is active, check every 10 seconds until GetIsBonus reads a false
				// saved state.
				do
				{
					yield return new WaitForSeconds(10);
				} while (bCurBonus);
			}
			else
			{
				yield return new WaitForSeconds(iLeftTime);

				bBonus = true;
				bCurBonus = true;
			}
		} while (true);
	}

	/// <summary>
	/// Returns true only once per elapsed wait, then draws the next wait time.
	/// </summary>
	public bool GetIsBonus()
	{
		if (bBonus)
		{
			iLeftTime = Random.Range(TIME_MIN, TIME_MAX);
			bBonus = false;
			return true;
		}
		bCurBonus = TCDataMgr.playData.BonusCook;
		return false;
	}
}

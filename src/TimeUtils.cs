using System;
using System.Net.Http;
using UnityEngine;

/// <summary>
/// 네트워크 시간: Resources/TimeServer 주소의 HTTP 응답 Date 헤더를 읽는다
/// </summary>
public static class TimeUtils
{
	private static bool bNetworkTime;
	private static DateTime dtNetwork;
	private static readonly System.Diagnostics.Stopwatch swNetwork = new System.Diagnostics.Stopwatch();

	/// <summary>
	/// 시간 서버에서 현재 시간을 읽었을 때만 true
	/// </summary>
	public static bool IsNetworkTime()
	{
		return bNetworkTime;
	}

	public static void RequestNetworkTime()
	{
		bNetworkTime = false;
		try
		{
			using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(3) })
			{
				DateTimeOffset? date = client.GetAsync(Resources.Load<TextAsset>("TimeServer").text.Trim()).Result.Headers.Date;
				if (date.HasValue)
				{
					dtNetwork = date.Value.LocalDateTime;
					swNetwork.Restart();
					bNetworkTime = true;
				}
			}
		}
		catch (Exception e)
		{
			Debug.Log("TimeUtils : no network time, " + e.GetBaseException().Message);
		}
	}

	/// <summary>
	/// 네트워크 시간을 읽었으면 그 시간, 아니면 기기 시간
	/// </summary>
	public static DateTime GetCurrentTime()
	{
		return bNetworkTime ? dtNetwork + swNetwork.Elapsed : DateTime.Now;
	}
}

/*
 * Opens the SQLite file under persistentDataPath, creating it from the Schema resource when it is
 * missing, and loads its tables into TCDataMgr during Awake. Rows map onto objects by reflection:
 * Read sets each public field named like a column, and UpdateRow writes each public field back
 * through a bound parameter. Awake then compares the stored attendance date with TimeUtils'
 * current day, and on a new day it raises the attendance counters, saves and opens the attendance
 * popup; quitting saves again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// 로컬 DB (SQLite): 읽어서 TCDataMgr 에 채우고, 저장한다
/// </summary>
public class ConnectDBMgr : MonoBehaviour
{
	public const string DB_NAME = "game.db";

	[Header("Manager Component")]
	public AttendMgr cmpAttendMgr;

	protected SqliteConnection dbConn;

	void Awake()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		string path = Path.Combine(Application.persistentDataPath, DB_NAME);
		// Checked before Open, because opening the connection creates the file when it does not
		// exist.
		bool bNew = !File.Exists(path);
		dbConn = new SqliteConnection("Data Source=" + path);
		dbConn.Open();
		// 새 DB 는 스키마와 기본 데이터로 만든다
		if (bNew)
		{
			Execute(Resources.Load<TextAsset>("Schema").text);
		}

		// PlayData, SubData and AttendData each take the columns matching their own fields from
		// the first row of PlayData, so the table must hold at least one row.
		TCDataMgr.playData = Read("PlayData", () => new PlayData())[0];
		TCDataMgr.subData = Read("PlayData", () => new SubData())[0];
		TCDataMgr.curAttendData = Read("PlayData", () => new AttendData())[0];
		// The TCDataMgr singleton is filled in place through create; the returned list is not
		// kept.
		Read("PlayData", () => Singleton<TCDataMgr>.Instance);
		Singleton<TCDataMgr>.Instance.achieveDataList = Read("Achieve", () => new AchieveData());
		Singleton<TCDataMgr>.Instance.cardDataList = Read("Card", () => new CardData());
		Singleton<TCDataMgr>.Instance.InitCards();

		TimeUtils.RequestNetworkTime();
		// Date drops the time of day, so the check below works per calendar day: a stored date of
		// yesterday at 23:59 counts as earlier.
		DateTime today = TimeUtils.GetCurrentTime().Date;
		// 새로운 날: 출석
		if (TCDataMgr.curAttendData.AttendDate < today)
		{
			TCDataMgr.curAttendData.AttendDate = today;
			TCDataMgr.playData.ConnectCount++;
			TCDataMgr.playData.AttendCount++;
			TCDataMgr.playData.AttendGet = 1;
			// ConnectCount becomes 1 only on the first day that is ever recorded.
			if (TCDataMgr.playData.ConnectCount == 1)
			{
				cmpAttendMgr.SetFirstAttend(true);
			}
			UpdateDataAndTime();
			AnalyticsMgr.EventNewDay();
			cmpAttendMgr.ShowAttendPopup();
		}
	}

	void OnApplicationQuit()
	{
		UpdateDataAndTime();
	}

	public void UpdateAchieveData(AchieveData data)
	{
		UpdateRow("Achieve", data, " WHERE Name = $Name");
	}

	public void UpdatePlayData(PlayData data)
	{
		// The empty where clause updates every row of PlayData.
		UpdateRow("PlayData", data, "");
	}

	/// <summary>
	/// 플레이, 추가, 출석 정보와 저장 시간
	/// </summary>
	public void UpdateDataAndTime()
	{
		UpdatePlayData(TCDataMgr.playData);
		UpdateRow("PlayData", TCDataMgr.subData, "");
		UpdateRow("PlayData", TCDataMgr.curAttendData, "");
		// SaveTime is a field of none of the three classes, so a separate statement sets it, bound
		// to $0.
		Execute("UPDATE PlayData SET SaveTime = $0", TimeUtils.GetCurrentTime());
	}

	/// <summary>
	/// 테이블의 줄마다 create() 의 필드 중 이름이 같은 열을 채운다
	/// </summary>
	protected List<T> Read<T>(string table, Func<T> create)
	{
		List<T> list = new List<T>();
		using (SqliteCommand cmd = new SqliteCommand("SELECT * FROM " + table + " ORDER BY rowid", dbConn))
		using (SqliteDataReader reader = cmd.ExecuteReader())
		{
			while (reader.Read())
			{
				T row = create();
				for (int i = 0; i < reader.FieldCount; i++)
				{
					// GetField finds only public fields and matches names case-sensitively, so a
					// column with no field of exactly that name is skipped.
					FieldInfo field = typeof(T).GetField(reader.GetName(i));
					if (field != null)
					{
						// ChangeType converts SQLite's stored type to the field type; for example,
						// an INTEGER read as long 1 becomes bool true for BonusCook.
						field.SetValue(row, Convert.ChangeType(reader.GetValue(i), field.FieldType, CultureInfo.InvariantCulture));
					}
				}
				list.Add(row);
			}
		}
		return list;
	}

	/// <summary>
	/// data 의 필드마다 같은 이름의 열을 값 매개변수로 저장한다
	/// </summary>
	protected void UpdateRow(string table, object data, string where)
	{
		using (SqliteCommand cmd = new SqliteCommand(null, dbConn))
		{
			List<string> sets = new List<string>();
			foreach (FieldInfo field in data.GetType().GetFields())
			{
				sets.Add(field.Name + " = $" + field.Name);
				cmd.Parameters.AddWithValue("$" + field.Name, field.GetValue(data));
			}
			// For AttendData this builds UPDATE PlayData SET AttendDate = $AttendDate, with the
			// where text appended as given.
			cmd.CommandText = "UPDATE " + table + " SET " + string.Join(", ", sets) + where;
			cmd.ExecuteNonQuery();
		}
	}

	protected void Execute(string sql, params object[] args)
	{
		using (SqliteCommand cmd = new SqliteCommand(sql, dbConn))
		{
			for (int i = 0; i < args.Length; i++)
			{
				// Arguments bind to $0, $1 and so on in order, matching placeholders such as $0 in
				// the SQL text.
				cmd.Parameters.AddWithValue("$" + i, args[i]);
			}
			cmd.ExecuteNonQuery();
		}
	}
}

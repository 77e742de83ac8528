/*
 * Tests the daily attendance reward across restarts, moving the stored AttendDate back a day with
 * Game.Yesterday so that the next start sees a new day. A TimeServer on loopback answers with its
 * now value, and a later-day claim pays only while one is running.
 */
using System;
using UnityEngine;
using Xunit;

public class AttendTests
{
	[Fact]
	public void FirstDayClaimPaysOnce()
	{
		string dir = Game.NewDir();
		Fresh.Run(FirstDay, dir);
		Fresh.Run(SameDayAgain, dir);
	}

	static void FirstDay(string dir)
	{
		Game.Start(dir);
		UIGame ui = Game.Find<UIGame>();
		AttendMgr attend = Game.Find<AttendMgr>();
		Assert.True(ui.goAttendPanel.activeSelf && attend.arAttendItem[0].goCurday.activeSelf);
		Assert.Equal("DAY 1", attend.lblVIP.text);
		// The press returns whether it paid, so the second press on the same day returns false.
		Assert.True(attend.BtnGetAttendPressed());
		Assert.False(attend.BtnGetAttendPressed());
		EngineHost.Advance(2);
		Assert.Equal("150", ui.lblDiamond.text);
		Assert.True(attend.arAttendItem[0].goGetDone.activeSelf);
		// Read straight from the database to show the claim was saved, not just shown.
		Assert.Equal(2L, Game.Sql(dir, "SELECT AttendGet FROM PlayData"));
	}

	static void SameDayAgain(string dir)
	{
		Game.Start(dir);
		Assert.False(Game.Find<UIGame>().goAttendPanel.activeSelf);
		Assert.False(Game.Find<AttendMgr>().BtnGetAttendPressed());
		Assert.Equal(150UL, TCDataMgr.playData.Diamond);
	}

	[Fact]
	public void LaterDayClaimNeedsNetworkTime()
	{
		string dir = Game.NewDir();
		Fresh.Run(Game.StartAndQuit, dir);
		Game.Yesterday(dir);
		// Without a time server the panel still opens but the claim pays nothing.
		Assert.Equal(0UL, Fresh.Run(ClaimNewDay, dir));
		Game.Yesterday(dir);
		using (new TimeServer(DateTime.Now))
		{
			Assert.Equal(50UL, Fresh.Run(ClaimNewDay, dir));
		}
	}

	static ulong ClaimNewDay(string dir)
	{
		Game.Start(dir);
		Assert.True(Game.Find<UIGame>().goAttendPanel.activeSelf);
		ulong diamond = TCDataMgr.playData.Diamond;
		Game.Find<AttendMgr>().BtnGetAttendPressed();
		return TCDataMgr.playData.Diamond - diamond;
	}

	[Fact]
	public void DaySevenPaysMostThenDayOneComesAgain()
	{
		string dir = Game.NewDir();
		Fresh.Run(Game.StartAndQuit, dir);
		Game.Sql(dir, "UPDATE PlayData SET AttendCount = $0", 6);
		using (new TimeServer(DateTime.Now))
		{
			Game.Yesterday(dir);
			// From AttendCount 6 the next claim pays 200 and the one after pays 50, with the count
			// back at 1.
			Assert.Equal(200UL, Fresh.Run(ClaimNewDay, dir));
			Game.Yesterday(dir);
			Assert.Equal(50UL, Fresh.Run(ClaimNewDay, dir));
		}
		Assert.Equal(1L, Game.Sql(dir, "SELECT AttendCount FROM PlayData"));
	}

	[Fact]
	public void ChristmasEventCreditsDaysInItsWindowUpToThree()
	{
		string dir = Game.NewDir();
		using (TimeServer server = new TimeServer(DateTime.Now))
		{
			Func<int, string> day = d =>
			{
				server.now = new DateTime(2017, 12, d, 12, 0, 0);
				return Fresh.Run(EventDays, dir);
			};
			// Each call moves the server clock and restarts: before the window nothing is
			// credited, inside it the count rises, and after it the panel stays hidden.
			Assert.Equal(new[] { "0 False", "1 True", "2 True", "2 False" }, new[] { day(17), day(18), day(27), day(28) });
			// Moving AttendDate back makes the next start a new day again, so the count reaches 3
			// and then stays there with no panel.
			Game.Sql(dir, "UPDATE PlayData SET AttendDate = $0", new DateTime(2017, 12, 20));
			Assert.Equal(new[] { "3 True", "3 False" }, new[] { day(21), day(22) });
		}
	}

	static string EventDays(string dir)
	{
		Game.Start(dir);
		return PlayerPrefs.GetInt("eventattend") + " " + Game.Find<UIGame>().goXmasAttendPanel.activeSelf;
	}
}

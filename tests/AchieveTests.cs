/*
 * Drives the achievement list through claim presses and database edits, with each phase of a test
 * in its own Fresh.Run so that a later start reads back what an earlier one saved. Progress is
 * planted by writing PlayData or Achieve columns with Game.Sql between runs, so the next start
 * must pick it up from the database.
 */
using System.Collections.Generic;
using Xunit;

public class AchieveTests
{
	[Fact]
	public void ClaimButtonPaysAndSavesTheRow()
	{
		string dir = Game.NewDir();
		Fresh.Run(Game.StartAndQuit, dir);
		// Written between runs, so the next start sees this cook level as progress already made.
		Game.Sql(dir, "UPDATE PlayData SET CookLevelMax = $0", 12);
		Fresh.Run(ClaimCookLevel, dir);
		// Expected saved row after two claims: level 3, target 30, IHave 0 because 12 is below 30,
		// and the 100 starting diamonds raised to 120.
		Assert.Equal("3 30 0 120", Fresh.Run(CookLevelRow, dir));
	}

	static void ClaimCookLevel(string dir)
	{
		Game.Start(dir);
		UnityEngine.GameObject badge = Game.Find<UIGame>().arGoMenuBadge[10];
		AchieveItem row = Game.Find<AchieveItem>(0);
		Assert.True(badge.activeSelf);
		// 12 는 레벨 2 의 목표 10 도 넘으므로 바로 다시 받을 수 있다
		row.BtnGetRewPressed();
		Assert.True(badge.activeSelf && row.goBtnGet.activeSelf);
		row.BtnGetRewPressed();
		Assert.False(badge.activeSelf || row.goBtnGet.activeSelf);
		// This third press is on a row whose button is hidden, so it must change nothing, which
		// the checks below confirm.
		row.BtnGetRewPressed();
		Assert.Equal("120", Game.Find<UIGame>().lblDiamond.text);
		Assert.Equal("Cook Level(3)", row.lblName.text);
		UnityEngine.EngineHost.Quit();
	}

	static string CookLevelRow(string dir)
	{
		Game.Start(dir);
		AchieveData data = Singleton<TCDataMgr>.Instance.achieveDataList[0];
		return data.Level + " " + data.TargetCond + " " + data.IHave + " " + TCDataMgr.playData.Diamond;
	}

	[Fact]
	public void TargetFollowsTheLevelUntilMaxLevel()
	{
		string dir = Game.NewDir();
		Fresh.Run(Game.StartAndQuit, dir);
		Game.Sql(dir, "UPDATE PlayData SET CookLevelMax = $0", 1000);
		// Capping MaxLevel at 5 lets five presses reach the end of the row.
		Game.Sql(dir, "UPDATE Achieve SET MaxLevel = $0 WHERE Name = $1", 5, "achieve_cooklv");
		Assert.Equal("10 30 50 70 70", Fresh.Run(ClaimToMaxLevel, dir));
	}

	static string ClaimToMaxLevel(string dir)
	{
		Game.Start(dir);
		AchieveData data = Singleton<TCDataMgr>.Instance.achieveDataList[0];
		List<ulong> targets = new List<ulong>();
		for (int i = 0; i < 5; i++)
		{
			Game.Find<AchieveItem>(0).BtnGetRewPressed();
			// The target is read after each press; it stays at 70 once MaxLevel is reached, and
			// the asserts below pair IHave 2 with goDone shown for the finished row.
			targets.Add(data.TargetCond);
		}
		Assert.Equal(5, data.Level);
		Assert.Equal(2, data.IHave);
		Assert.True(Game.Find<AchieveItem>(0).goDone.activeSelf);
		return string.Join(" ", targets);
	}

	[Fact]
	public void StartBringsStoredStatesInLineWithProgress()
	{
		string dir = Game.NewDir();
		Fresh.Run(Game.StartAndQuit, dir);
		Game.Sql(dir, "UPDATE Achieve SET IHave = $0 WHERE Name = $1", 1, "achieve_ads");
		Game.Sql(dir, "UPDATE PlayData SET CookLevelMax = $0", 5);
		Fresh.Run(Game.Start, dir);
		// Start recomputes each stored IHave from progress: the edited ads row drops back to 0,
		// and only the first row ends at 1.
		Assert.Equal("1,0,0,0,0,0,0,0,0", Game.Sql(dir, "SELECT group_concat(IHave) FROM Achieve"));
	}

	[Fact]
	public void ClaimScrollsTheRowIntoView()
	{
		string dir = Game.NewDir();
		Fresh.Run(Game.StartAndQuit, dir);
		Game.Sql(dir, "UPDATE PlayData SET CookLevelMax = $0, ContestRoundMax = $0", 100);
		// Claiming the last row scrolls the panel so its clip offset y is -350, and claiming the
		// first brings it back to 0.
		Assert.Equal("-350 0", Fresh.Run(ClaimLastThenFirst, dir));
	}

	static string ClaimLastThenFirst(string dir)
	{
		Game.Start(dir);
		Assert.True(Game.Find<UIScrollView>().enabled);
		UIPanel panel = Game.Find<UIPanel>();
		Game.Find<AchieveItem>(8).BtnGetRewPressed();
		float below = panel.clipOffset.y;
		Game.Find<AchieveItem>(0).BtnGetRewPressed();
		return below + " " + panel.clipOffset.y;
	}
}

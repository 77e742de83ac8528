/*
 * Checks the bonus cook timer under EngineHost.Advance, and that a stored pending bonus holds it
 * back.
 */
using UnityEngine;
using Xunit;

public class BonusCookTests
{
	[Fact]
	public void BonusComesEveryTwentyMinutesUnlessOneIsPending()
	{
		string dir = Game.NewDir();
		Fresh.Run(Timer, dir);
		Game.Sql(dir, "UPDATE PlayData SET BonusCook = $0", true);
		Fresh.Run(PendingBonus, dir);
	}

	static void Timer(string dir)
	{
		Game.Start(dir);
		BonusCookMgr bonus = Game.Find<BonusCookMgr>();
		EngineHost.Advance(1199);
		Assert.False(bonus.GetIsBonus());
		EngineHost.Advance(1);
		Assert.True(bonus.GetIsBonus());
		// GetIsBonus uses the bonus up, so a second call right away is false.
		Assert.False(bonus.GetIsBonus());
	}

	static void PendingBonus(string dir)
	{
		Game.Start(dir);
		BonusCookMgr bonus = Game.Find<BonusCookMgr>();
		EngineHost.Advance(1300);
		Assert.False(bonus.GetIsBonus());
		TCDataMgr.playData.BonusCook = false;
		// Clearing the flag gives no bonus at once; one is ready within 1210 more seconds.
		Assert.False(bonus.GetIsBonus());
		EngineHost.Advance(1210);
		Assert.True(bonus.GetIsBonus());
	}
}

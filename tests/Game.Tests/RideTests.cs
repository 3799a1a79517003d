using System;
using UnityEngine;
using Xunit;
using static TestGame;

// The ride in full from the start: the double jump, a double flip banked into the boost, and the
// wingsuit; then the rules it rests on.
public class RideTests {
	static Player player { get { return Singleton<Player>.Instance; } }
	static StatsManager.RunStats run { get { return Singleton<StatsManager>.Instance.currentRun; } }

	// A start from a saved profile that owns the wingsuit.
	static void StartOwningTheWingsuit() {
		string dir = Start();
		Singleton<StatsManager>.Instance.statsProfile.wingsuit = 1;
		Singleton<iCloudSyncManager>.Instance.SaveProfile();
		Start(dir);
	}

	// A steady slope with nothing on it, where a double flip held for two turns lands.
	static void SteadySlope() {
		TerrainManager.TerrainZone zone = TerrainManager.Instance.terrainZones[0];
		zone.shapes = new HillShape[] { HillShape.Linear };
		zone.hillWidth = new MinMaxFloat(40, 40);
		zone.hillDrop = new MinMaxFloat(20, 20);
		zone.chasmChance = 0;
		zone.iceChance = 0;
		Item coins = ItemManager.Instance.terrainItems[ItemManager.Instance.coin.index];
		foreach (Item item in ItemManager.Instance.terrainItems) item.enabled = item == coins;
	}

	// A jump, a tap in the air, then two turns held and a release to land.
	static string DoubleFlip(string hold) {
		Do("press", "release", "wait 0.2", "press", "release");
		string doubleJump = Do("screen");
		Do("press", "wait " + hold, "release", "wait 1.5");
		return doubleJump;
	}

	[Fact]
	public void ADoubleJumpAndBankedDoubleFlipsChargeTheWingsuitThatTheButtonTogglesInAndOut() {
		StartOwningTheWingsuit();
		Assert.True(player.wingsuitAvailable);
		SteadySlope();
		Do("press", "release", "wait 3");
		// Before the charge the button takes no tap.
		Do("tap Wingsuit Button", "wait 0.3");
		Assert.Equal(Player.Movement.Snowboarding, player.currentMovement);
		// On past the hill made before the slope was set.
		WaitFor(() => player.transform.position.x > 250, 15);

		Assert.Contains("sound Jump", DoubleFlip("1.9"));
		// Backflip and double backflip, banked x2 on landing: two boost levels, and the sonic boom.
		Assert.Equal(GameState.Gameplay, Singleton<GameStateManager>.Instance.currentGameState);
		Assert.Equal(700, run.score);
		Assert.Equal(2, player.snowboard.currentBoostLevel);
		Assert.True(player.currentSonicBoomAlpha > 0);
		Assert.Contains("label Boost Level Label: x2", Do("screen"));
		Assert.False(player.wingsuitCharged);

		// A second one in a row, and the scarf has charged the wingsuit.
		DoubleFlip("1.9");
		Assert.Equal(1400, run.score);
		Assert.True(player.wingsuitCharged);
		Assert.Contains("button Wingsuit Button", Do("screen"));
		Do("tap Wingsuit Button", "wait 0.3");
		Assert.Equal(Player.Movement.Wingsuiting, player.currentMovement);
		Assert.Equal(Player.PlayerState.wingsuit, player.currentPlayerState);
		Assert.True(player.wingsuit.enabled);
		Do("tap Wingsuit Button", "wait 0.1");
		Assert.Equal(Player.Movement.Snowboarding, player.currentMovement);
		Assert.True(player.snowboard.enabled);
	}

	[Fact]
	public void OneDoubleJumpAnAirTimeAndNoneFromALongHold() {
		Start();
		Do("press", "release", "wait 3");
		int jumps = run.timesJumped;
		// A hold longer than a tap ends without a double jump; the tap after it jumps.
		Do("press", "release", "wait 0.2", "press", "wait 0.3", "release", "wait 0.1");
		Assert.Equal(jumps + 1, run.timesJumped);
		Do("press", "release", "wait 0.1");
		Assert.Equal(jumps + 2, run.timesJumped);
		Do("press", "release", "wait 0.1");
		Assert.Equal(jumps + 2, run.timesJumped);
	}

	[Fact]
	public void AWingsuitNotOwnedIsNotChargedByAFullScarfAndItsButtonTakesNoTap() {
		Start();
		Do("press", "release", "wait 3");
		player.snowboard.IncreaseBoostLevel(player.snowboard.boostLevelsTotal);
		Do("wait 1");
		Assert.True(Singleton<PlayerScarfs>.Instance.scarfLengthScale >= player.wingsuitActivationLength);
		Assert.False(player.wingsuitCharged);
		Assert.DoesNotContain("button Wingsuit Button", Do("tap Wingsuit Button", "wait 0.3", "screen"));
		Assert.Equal(Player.Movement.Snowboarding, player.currentMovement);
	}
}

using System;
using System.Linq;
using SerializableClasses;
using UnityEngine;
using Xunit;
using static TestGame;

// Pickups along a run from the start: the super coin and its ring, the magnet and the hover, and
// every coin touched counted; then the rules they rest on.
public class PickupTests {
	static GameState state { get { return Singleton<GameStateManager>.Instance.currentGameState; } }
	static Player player { get { return Singleton<Player>.Instance; } }
	static StatsManager.RunStats run { get { return Singleton<StatsManager>.Instance.currentRun; } }
	static StatProfile profile { get { return Singleton<StatsManager>.Instance.statsProfile; } }
	static TimedPowerUp magnet { get { return Singleton<CollectableManager>.Instance.timedPowerUps[0]; } }
	static TimedPowerUp hover { get { return Singleton<CollectableManager>.Instance.timedPowerUps[1]; } }

	// The super coin, magnet and hover items.
	static Item[] powerItems {
		get {
			return ItemManager.Instance.terrainItems.Where(item => {
				Collectable pickup = item.prefabs[0].prefab.GetComponent<Collectable>();
				return pickup != null && (pickup.powerupName != "" || pickup.collectableType == Collectable.CollectableType.superCoin);
			}).ToArray();
		}
	}

	[Fact]
	public void ARunCountsEveryCoinTouchedAndTheHoverHoldsOffACrashUntilItsTimerEnds() {
		Start();
		// On a steady slope, the super coin, the magnet and the hover come often.
		SteadySlope();
		Singleton<ItemZoneManager>.Instance.zoneSwitchingEnabled = false;
		Singleton<ItemZoneManager>.Instance.InsertItemZone(-1);
		foreach (Item item in powerItems) {
			item.enabled = true;
			item.useSpacing = new MinRangeInt(15, 10);
		}
		Do("press", "release");

		// The super coin's ring of ten comes back to the rider and each of its coins counts.
		WaitFor(() => profile._superCoinsCollected > 0, 30);
		int coins = run.coins;
		Assert.Contains("sound Super Coin", Do("screen"));
		Do("wait 2.5");
		Assert.True(run.coins >= coins + 10);
		WaitFor(() => magnet.isActive && hover.isActive, 30);
		Assert.Contains("sound MagnetHum", Do("screen"));

		// A landing far off the slope is a hover landing while the hover runs...
		Do("press", "wait 2.5", "release");
		Assert.Equal(GameState.Gameplay, state);
		Assert.Equal(Player.PlayerState.boarding, player.currentPlayerState);
		// ...and a crash once its timer has run out.
		foreach (Item item in powerItems) item.enabled = false;
		WaitFor(() => !hover.isActive, 20);
		Do("press", "wait 2.5", "release");
		Assert.Equal(GameState.GameOver, state);
		Assert.Contains("label Game Over Message: You landed badly!", Do("screen"));

		// A coin touched after the game over counts nothing.
		coins = run.coins;
		GameObject coin = ItemPoolManager.Instance.SpawnItem(ItemManager.Instance.coin.index, player.rotateTrans.position);
		Do("wait 0.5");
		Assert.False(coin.GetComponent<Collectable>().isCollected);
		Assert.Equal(coins, run.coins);
		Do("tap Game Over Next", "wait 2.5", "tap Level Up Next", "wait 1");
		Assert.Contains("label Coins Label: " + coins.ToString("n0", LocalisationManager.currentCulture) + " coins", Do("screen"));
	}

	[Fact]
	public void TheMagnetOfALaterRunPullsOnlyTheCoinsInReachAndStopsWithItsHumAtItsTimer() {
		Start();
		// The level loaded again, as for each new run.
		Application.LoadLevel(0);
		Do("wait 0.1");
		NoPickups();
		CoinMagnetEffect effect = (CoinMagnetEffect)magnet;
		profile.magnetTimerLevel = 1;
		Do("press", "release");
		Func<GameObject, float> distance = coin => (coin.transform.position - player.transform.position).magnitude;
		WaitFor(() => Shown("Coin").Exists(c => distance(c) < effect.attractDistance - 1) && Shown("Coin").Exists(c => distance(c) > effect.attractDistance + 1), 10);

		Singleton<CollectableManager>.Instance.PowerUp("Magnet");
		float started = Time.time;
		Do("wait 0.01");
		foreach (GameObject coin in Shown("Coin").Where(c => !c.GetComponent<Collectable>().isCollected)) {
			if (distance(coin) < effect.attractDistance - 1) Assert.True(coin.GetComponent<Collectable>().magnetised);
			if (distance(coin) > effect.attractDistance + 1) Assert.False(coin.GetComponent<Collectable>().magnetised);
		}
		Assert.Contains("sound MagnetHum", Do("screen"));

		// Its time grows with the store level; then the hum stops, and a coin in reach stays put.
		WaitFor(() => !magnet.isActive, 20);
		Assert.Equal(magnet.baseTime + magnet.timePerLevel, Time.time - started, 0.11f);
		Assert.DoesNotContain("sound MagnetHum", Do("screen"));
		GameObject near = ItemPoolManager.Instance.SpawnItem(ItemManager.Instance.coin.index, player.transform.position + new Vector3(10, 5, 0));
		Do("wait 0.5");
		Assert.False(near.GetComponent<Collectable>().magnetised);
	}
}

/*
 * Covers the menus that can be reached from a started game. The first test goes through the pause
 * menu's pages, the sound toggle and resuming, then buys from the shop with coins put into a saved
 * profile, then picks a character once it is unlocked. The other tests cover the shop's price at
 * each upgrade level, the settings toggles, and the level at which a character unlocks. Each test
 * begins with Start, which returns a save directory. Later calls to Start with that directory
 * reopen the same save.
 */
using System.Linq;
using SerializableClasses;
using UnityEngine;
using Xunit;
using static TestGame;

// The menus from the start: the pause menu's pages and settings and the resume, the shop with a
// saved profile's coins, and the second character picked on the title; then the rules they rest on.
public class MenuTests {
	/// <summary>
	/// Each property reads its singleton on every access, so after a Start call it points at the
	/// new game's objects and not the old ones.
	/// </summary>
	static Player player { get { return Singleton<Player>.Instance; } }
	static StatProfile profile { get { return Singleton<StatsManager>.Instance.statsProfile; } }
	/// <summary>
	/// Index 1 of the store's in-game products is the row the tests tap as "1 magnetTimerLevel".
	/// </summary>
	static Product magnet { get { return Singleton<StoreManager>.Instance.inGameProducts[1]; } }

	// Saved as the game saves, then started again from it.
	static void Restart(string dir) {
		Singleton<iCloudSyncManager>.Instance.SaveProfile();
		Start(dir);
	}

	[Fact]
	public void APauseTurnsPagesAndResumesWhereItWasAndTheMenusShopAndCharacterPickAreSaved() {
		Start();
		Do("press", "release", "wait 3", "tap Pause", "wait 0.5");
		Vector3 at = player.transform.position;
		// While the pause menu is open, time is stopped.
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("label Caption: Jump 5 times", Do("screen"));
		Assert.Contains("sound UI Tap", Do("tap 5 Credits", "screen"));
		Assert.Contains("label Value: Code", Do("wait 1", "screen"));
		Assert.Contains("toggle Sound: on", Do("swipe left", "wait 1", "screen"));
		Do("tap Sound");
		Assert.False(Singleton<AudioManager>.Instance.soundOn);
		// Sound was switched off on the settings page, so tapping a page no longer plays the UI
		// sound.
		Assert.DoesNotContain("sound UI Tap", Do("swipe right", "wait 1", "tap 3 Stats", "screen"));
		Assert.Contains("label Caption: Coins", Do("wait 1", "screen"));
		Do("tap Resume", "wait 1");
		// A second after Resume the player has still not moved. Only after another second has x
		// grown, so the run is held for a while after resuming.
		Assert.Equal(at, player.transform.position);
		Do("wait 1");
		Assert.True(player.transform.position.x > at.x);
		Assert.Contains("label Speed Label", Do("screen"));
		// Left by Back, the run's distance is the best.
		int distance = Singleton<StatsManager>.Instance.currentRun.distance;
		// The distance is read before leaving. The title then shows that distance as the best.
		Assert.Contains("label Best Distance Label: Best " + distance + " m", Do("tap Pause", "tap Back", "wait 1", "screen"));

		string dir = Start();
		profile._coins = 400;
		Restart(dir);
		Do("tap Menu", "wait 0.5", "tap 0 wingsuit", "tap 1 magnetTimerLevel", "tap 2 hoverTimerLevel");
		// Wingsuit and the first magnet level take 250 and 100 coins, leaving 50. The hover tap
		// buys nothing, as the restart below shows hoverTimerLevel still at 0.
		Assert.Equal(400 - 250 - 100, profile.coins);
		string shop = Do("screen");
		Assert.Contains("label Price: Purchased", shop);
		Assert.Contains("label Price: [coin] 200", shop);
		// The game is reopened without Restart's SaveProfile, so the purchases must already have
		// been written by the shop itself.
		Start(dir);
		Assert.True(player.wingsuitAvailable);
		Assert.Equal(1, profile.magnetTimerLevel);
		Assert.Equal(0, profile.hoverTimerLevel);

		dir = Start();
		Singleton<GoalManager>.Instance.currentLevel = 2;
		Singleton<TutorialManager>.Instance.CompleteTutorial();
		Restart(dir);
		// Level 2 with the tutorial done makes the title show the new-character popup after two
		// seconds.
		Assert.Contains("label Popup Message: A new character", Do("wait 2", "screen"));
		Assert.Contains("label Izel Chosen", Do("tap Popup Box", "tap Characters", "tap Pick Izel", "screen"));
		Assert.Equal(Character.Type.Izel, Singleton<CharacterManager>.Instance.currentCharacter);
		Start(dir);
		Do("wait 2");
		Assert.Equal(Character.Type.Izel, Singleton<CharacterManager>.Instance.currentCharacter);
		// After reopening, the pick is kept and the popup does not show again.
		Assert.DoesNotContain("Popup Message", Do("screen"));
	}

	[Fact]
	public void EachLevelShowsItsPriceAndAtMaxNoPurchaseTakesTheCoins() {
		Start();
		profile._coins = 10000;
		Do("tap Menu", "wait 0.5");
		// Each pass checks the label for the next level's price, formatted with "n0" in the
		// current culture, and then buys it. Because the total spent equals the sum of
		// priceLevels, that array holds exactly magnet.max prices.
		for (int level = 0; level < magnet.max; level++) {
			Assert.Contains("label Price: [coin] " + magnet.priceLevels[level].ToString("n0", LocalisationManager.currentCulture), Do("screen"));
			Do("tap 1 magnetTimerLevel");
			Assert.Equal(level + 1, profile.magnetTimerLevel);
		}
		Assert.Equal(10000 - magnet.priceLevels.Sum(), profile.coins);
		Assert.Contains("label Price: Fully upgraded", Do("screen"));
		// At the maximum level Purchase returns false and takes no coins.
		Assert.False(Singleton<StoreManager>.Instance.Purchase(magnet));
		Assert.Equal(10000 - magnet.priceLevels.Sum(), profile.coins);
		Assert.Equal(magnet.max, profile.magnetTimerLevel);
	}

	[Fact]
	public void TheCloudToggleIsKeptAndTheSoundTogglesSwitchTheSettings() {
		string dir = Start();
		Do("tap Menu", "wait 0.5", "tap 6 Settings", "wait 1", "tap iCloud", "tap Music");
		Assert.False(Singleton<iCloudSyncManager>.Instance.useCloud);
		Assert.False(Singleton<AudioManager>.Instance.musicOn);
		// The iCloud choice outlives a plain reopen with no explicit save.
		Start(dir);
		Assert.Contains("toggle iCloud: off", Do("tap Menu", "wait 0.5", "tap 6 Settings", "wait 1", "screen"));
		Assert.NotNull(Singleton<AudioManager>.Instance.PlaySound("UI Tap"));
		Do("tap Sound");
		// PlaySound returns a non-null value while sound is on and null once the Sound toggle has
		// turned it off.
		Assert.Null(Singleton<AudioManager>.Instance.PlaySound("UI Tap"));
	}

	[Fact]
	public void ACharacterUnlocksOneLevelAheadOfTheCurrentLevelAndLockedCantBePicked() {
		Start();
		Singleton<TutorialManager>.Instance.CompleteTutorial();
		Singleton<GoalManager>.Instance.currentLevel = 1;
		string locked = Do("tap Menu", "wait 0.5", "tap Menu Characters", "tap Pick Izel", "screen");
		// At currentLevel 1, Izel's card shows "Level 3" in place of its name, gives no info, and
		// tapping Pick leaves Rider selected.
		Assert.Contains("label Izel Name: Level 3", locked);
		Assert.DoesNotContain("Izel Info", locked);
		Assert.Equal(Character.Type.Rider, Singleton<CharacterManager>.Instance.currentCharacter);

		Singleton<GoalManager>.Instance.currentLevel = 2;
		// Raising currentLevel to 2 unlocks Izel as soon as the screen is reopened, without a
		// restart.
		Assert.Contains("label Izel Name: Izel", Do("tap Done", "tap Menu Characters", "screen"));
		Assert.Contains("button Characters", Do("tap Done", "tap Back", "wait 0.5", "screen"));
	}
}

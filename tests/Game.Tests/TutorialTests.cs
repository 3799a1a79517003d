/*
 * Runs the first-run tutorial and checks that its prompts come in order, from the jump through the
 * flip to the landing, and that the tutorial is not shown again after a restart. It then makes
 * popups of each dismiss type to see what a tap does to them, and checks how the popup pool reuses
 * hidden popups. Last, it checks that the music's low-pass filter follows the slowed time scale
 * only while the slow-motion button is held.
 */
using UnityEngine;
using Xunit;
using static TestGame;

// The tutorial on a first run, through Play's scene; then the popups' dismissals and pool, and the
// music's low-pass filter under the slow-motion button.
public class TutorialTests {
	/// <summary>
	/// The player counts as riding while its body is kinematic. A jump leaves that state, which is
	/// how the tests tell whether a tap reached the player.
	/// </summary>
	static bool riding { get { return Singleton<Player>.Instance.rigidbody2D.isKinematic; } }

	[Fact]
	public void AFirstRunTeachesTheJumpTheFlipAndTheLandingOnce() {
		string dir = Start(tutorial: true);
		SteadySlope();
		// A tap at once, as the title shows.
		Assert.DoesNotContain("Best Distance", Do("screen"));
		Assert.Contains("label Popup Message: Tap to jump", Do("press", "release", "wait 2", "screen"));
		Do("press", "release");
		Assert.False(riding);
		Assert.Contains("label Popup Message: Hold to flip", Do("wait 0.3", "screen"));
		Assert.Contains("label Popup Message: Let go to land", Do("press", "wait 0.3", "release", "wait 1.2", "screen"));
		Do("press", "release");
		// The last tap, after the landing prompt, is what marks the tutorial complete in the stats
		// profile.
		Assert.Equal(1, Singleton<StatsManager>.Instance.statsProfile.tutorialComplete);

		// Left from the pause menu, and started again.
		Do("tap Pause", "tap Back", "wait 0.5");
		Start(dir, true);
		Assert.Contains("label Best Distance Label", Do("wait 0.5", "screen"));
		// Once reopened, the title shows a best distance and a tap starts a run with no tutorial
		// popups.
		Assert.DoesNotContain("Popup", Do("press", "release", "wait 2", "screen"));
	}

	[Fact]
	public void PopupsAreDismissedAsTheirTypeSaysAndPooled() {
		Start();
		SteadySlope();
		Do("wait 0.5", "press", "release");
		WaitFor(() => Singleton<Player>.Instance.transform.position.x > 250, 15);
		PopupNotificationManager popups = Singleton<PopupNotificationManager>.Instance;
		// Each type gets its own popup, and it is bound to the tutorial trigger with step 2. Only
		// SendClick passes the tap on to the player so that it jumps. Only NextStep moves the
		// tutorial on to the "Let go to land" prompt. The two-second wait lets each popup clear
		// before the next one.
		foreach (PopupNotification.DismissType type in new[] { PopupNotification.DismissType.Nothing, PopupNotification.DismissType.SendClick, PopupNotification.DismissType.NextStep }) {
			PopupNotification popup = popups.SpawnPopup(new PopupNotification.Settings(), true);
			popup.tutorialEvent = Singleton<TutorialManager>.Instance.tutorialTrigger;
			popup.nextStep = 2;
			popup.dismissType = type;
			popup.Show();
			Do("wait 0.5", "press", "release", "wait 0.1");
			Assert.Equal(type == PopupNotification.DismissType.SendClick, !riding);
			Assert.Equal(type == PopupNotification.DismissType.NextStep, Do("wait 0.5", "screen").Contains("Let go to land"));
			Do("wait 2");
		}

		// The pool takes the first hidden popup, and grows only when all show.
		Do("press", "release", "wait 0.5");
		PopupNotification first = popups.SpawnPopup(new PopupNotification.Settings());
		// Three popups that are all showing are named in order from a pool that grows one at a
		// time.
		Assert.Equal(new[] { "Popup_0", "Popup_1", "Popup_2" }, new[] { first.name, popups.SpawnPopup(new PopupNotification.Settings()).name, popups.SpawnPopup(new PopupNotification.Settings()).name });
		Do("wait 0.5");
		first.Hide();
		Do("wait 0.5");
		// After the first popup is hidden, the next spawn returns that same object and no new one.
		Assert.Same(first, popups.SpawnPopup(new PopupNotification.Settings()));
	}

	[Fact]
	public void TheLowPassFilterFollowsSlowedTimeOnlyInGameplay() {
		Start();
		AudioLowPassFilter filter = Singleton<AudioManager>.Instance.music.GetComponent<AudioLowPassFilter>();
		Singleton<DebugManager>.Instance.slowDownButton.SetActive(true);
		Do("wait 0.5", "press", "release", "wait 1");
		Assert.False(filter.enabled);
		Do("press Slow Motion Button", "wait 1");
		Assert.True(filter.enabled);
		// The cutoff follows the time scale. For example, at 0.5 it is 500 + 4500 × 0.5 = 2750,
		// compared to one decimal place.
		Assert.Equal(500 + 4500 * Time.timeScale, filter.cutoffFrequency, 1);
		Do("tap", "wait 0.1");
		// A tap while the button is held turns the filter off within 0.1 s.
		Assert.False(filter.enabled);
		Do("tap x", "wait 2", "release Slow Motion Button", "wait 1");
		// Releasing the button after "tap x" does not turn the filter back on.
		Assert.False(filter.enabled);
	}
}

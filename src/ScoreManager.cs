using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Awards the score events by id. A Trick joins the chain: its points add to currentTrickPoints
/// and each trick raises the multiplier by one. Landing banks points x multiplier into the run's
/// score, crashing loses them. Events, Silent events and tricks awarded as singles go to the run's
/// score at once. ScoreMessageManager shows the chain, the singles and the events.
/// </summary>
public class ScoreManager : Singleton<ScoreManager> {

	public ScoreEvent[] scoreEvents;

	[Header("Player pulse on scoring")]
	public MinMaxFloat pulseSize = new MinMaxFloat(0, 6);
	public MinMaxFloat pulseAlpha = new MinMaxFloat(0.6f, 0);
	public float pulseTime = 0.25f;

	public int currentTrickPoints;
	public int currentChainMultiplier;

	// The tricks in the standing chain
	List<ScoreEvent> chainEvents = new List<ScoreEvent>();

	public ScoreEvent GetEvent(string id) {
		for (int i = 0; i < scoreEvents.Length; i++) {
			if (scoreEvents[i].id == id) {
				return scoreEvents[i];
			}
		}
		Debug.LogWarning("No score event " + id);
		return null;
	}

	// single: a trick scored on its own (a message that drifts up), outside the chain
	public void TriggerScoreEvent(string id, bool single = false) {
		ScoreEvent e = GetEvent(id);
		if (e != null) {
			Award(e, single);
		}
	}

	// A repeated event: once it is in the chain, each repeat adds its scoreIncrementValue
	public void IncrementScoreEvent(ScoreEvent e) {
		if (e.type == ScoreEvent.Type.Trick && chainEvents.Contains(e)) {
			currentTrickPoints += e.scoreIncrementValue;
			Singleton<ScoreMessageManager>.Instance.UpdateChainTotal(false);
		} else {
			Award(e, false);
		}
	}

	void Award(ScoreEvent e, bool single) {
		ScoreMessageManager messages = Singleton<ScoreMessageManager>.Instance;
		string text = Localization.Get(e.eventMessage);
		if (e.type == ScoreEvent.Type.Trick && !single) {
			// The first trick after a bank or a loss starts a new chain at x1
			currentChainMultiplier = chainEvents.Count > 0 ? currentChainMultiplier + 1 : 1;
			currentTrickPoints += e.scoreValue;
			chainEvents.Add(e);
			// The chain entry also updates the total, so the points must be in first
			messages.SpawnMessage(text, e.scoreValue);
		} else {
			Singleton<StatsManager>.Instance.currentRun.score += e.scoreValue;
			// The messages belong to the gameplay screen: none shows for an event while it is
			// hidden (a new day on the title screen)
			if (e.type != ScoreEvent.Type.Silent && messages != null) {
				messages.SpawnMessage(text, e.scoreValue, single, e.type == ScoreEvent.Type.Event);
			}
		}
		if (e.pulse) {
			Singleton<Player>.Instance.Pulse(pulseSize.min, pulseSize.max, pulseAlpha.min, pulseAlpha.max, pulseTime);
		}
	}

	// Adds points x multiplier to the run's score; returns the number of tricks banked (0: none)
	public int BankChainScore() {
		if (chainEvents.Count == 0) {
			return 0;
		}
		int tricks = currentChainMultiplier;
		int chainScore = currentTrickPoints * tricks;
		StatsManager stats = Singleton<StatsManager>.Instance;
		stats.currentRun.score += chainScore;
		stats.currentRun.bestChainScore = Mathf.Max(stats.currentRun.bestChainScore, chainScore);
		stats.statsProfile._bestChainScore = Mathf.Max(stats.statsProfile._bestChainScore, chainScore);
		stats.statsProfile._bestChainMultiplier = Mathf.Max(stats.statsProfile._bestChainMultiplier, tricks);
		// The total slides out showing the banked product, so the chain is cleared after
		Singleton<ScoreMessageManager>.Instance.CollapseList(true);
		ClearChain();
		return tricks;
	}

	public void LoseChainScore() {
		if (chainEvents.Count == 0) {
			return;
		}
		Singleton<ScoreMessageManager>.Instance.CollapseList(false);
		ClearChain();
	}

	void ClearChain() {
		currentTrickPoints = 0;
		currentChainMultiplier = 0;
		chainEvents.Clear();
	}
}

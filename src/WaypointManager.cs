/*
 * Builds in-game waypoint markers: one for the player's best distance, and one for each Game
 * Center distance score except the player's own. Every rebuild destroys the previous Waypoints
 * before creating new ones. The class runs in edit mode with inspector buttons, but friend markers
 * are built only while playing, and the best-distance marker only after the tutorial is complete
 * and during Gameplay.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
public class WaypointManager : Singleton<WaypointManager> {

	public GameObject 	waypointPrefab;

	[NonSerialized]
	public Waypoint			bestDistanceWaypoint;
	[NonSerialized]
	public List<Waypoint>	friendWaypoints = new List<Waypoint>();
	
	[Button(typeof(WaypointManager), "CreateFriendWaypoints")]
	public bool createFriendWaypoints;
	[Button(typeof(WaypointManager), "CreateBestDistanceWaypoint")]
	public bool createBestDistanceWaypoint;

	public void CreateBestDistanceWaypoint() {
		// This returns before anything is destroyed, so an existing marker survives when the
		// conditions fail.
		if (!TutorialManager.Instance.tutorialComplete || GameStateManager.Instance.currentGameState != GameState.Gameplay) {
			return;
		}

		if (bestDistanceWaypoint != null) {
			bestDistanceWaypoint.Destroy();
		}
		
		// A best distance of zero or less gets no marker, and by this point the old one has
		// already been destroyed.
		if (StatsManager.Instance.statsProfile.bestDistance <= 0) {
			return;
		}
				
		bestDistanceWaypoint = new Waypoint(
			Localization.Get("stat_bestDistance"),
			StatsManager.Instance.statsProfile.bestDistance,
			null
		);
	}
	
	// Create waypoints for friends
	public void CreateFriendWaypoints() {		
		if (!Application.isPlaying) {
			return;
		}
			
		// destroy the exisiting waypoitns
		for (int i = 0; i < friendWaypoints.Count; i++) {
			friendWaypoints[i].Destroy();
		}
		friendWaypoints.Clear();
		
		// Create waypoints
		if (GCManager.Instance.isGameCenterActive && GCManager.Instance.distances.Count > 0) {
			for (int i = 0; i < GCManager.Instance.distances.Count; i++) {
				// Skip the player's own score
				if (GCManager.Instance.distances[i].alias == GCManager.Instance.playerAlias) {
					continue;
				}
				
				GameCenterScore score = GCManager.Instance.distances[i];
				GameCenterPlayer friend = GCManager.Instance.FindFriendWithId(score.playerId);
				
				// Uses the friend's display name and photo when available, otherwise the
				// leaderboard alias and the default avatar.
				string name = friend != null ? friend.displayName : score.alias;
				Texture2D friendTexture = null;
				if (friend != null && friend.hasProfilePhoto) {
					friendTexture = friend.profilePhoto;
				} else {
					friendTexture = GCManager.Instance.defaultAvatar;
				}
				
				// The score value is cast to int, which drops any fraction.
				Waypoint waypoint = new Waypoint(
					name,
					(int)score.value,
					friendTexture
				);

				friendWaypoints.Add(
					waypoint
				);
			}
		}
	}
}

using UnityEngine;

/// <summary>
/// A hand-built run of keypoints. The points are relative: the first keypoint's startPoint is
/// moved onto the end of the terrain when the sequence is inserted, and the rest keep their
/// offsets from it.
/// </summary>
[System.Serializable]
public class CustomSequence {
	public string sequenceName;
	public Keypoint[] keypoints = new Keypoint[0];
}

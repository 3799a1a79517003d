using UnityEngine;
using System.Collections.Generic;

namespace Options {
	/// <summary>
	/// An icy stretch of terrain, from min to max along x. The zones live in a static list in order
	/// of x, filled by TerrainManager. current is the first zone the player has not yet passed (or the
	/// last one once all are passed), so it is set whenever count is above 0.
	/// </summary>
	public class IceZone {
		public float min;
		public float max;

		static List<IceZone> zones = new List<IceZone>();
		static float trackedX = float.MinValue;

		public static int count { get { return zones.Count; } }
		public static IceZone current;

		public IceZone (float min, float max) {
			this.min = min;
			this.max = max;
		}

		public static void Add (float min, float max) {
			zones.Add(new IceZone(min, max));
			Track(trackedX);
		}

		public static void Clear () {
			zones.Clear();
			current = null;
			trackedX = float.MinValue;
		}

		// True when x lies on any zone (used to colour the terrain)
		public static bool Contains (float x) {
			for (int i = 0; i < zones.Count; i++) {
				if (x >= zones[i].min && x <= zones[i].max) {
					return true;
				}
			}
			return false;
		}

		// Drops zones that end before x (behind the view)
		public static void RemoveBefore (float x) {
			zones.RemoveAll(z => z.max < x);
			Track(trackedX);
		}

		// Drops zones that start at or after x (terrain that is being replaced)
		public static void RemoveAfter (float x) {
			zones.RemoveAll(z => z.min >= x);
			Track(trackedX);
		}

		// The player's x: current becomes the first zone ending at or after it
		public static void Track (float x) {
			trackedX = x;
			current = (zones.Count > 0) ? zones[zones.Count - 1] : null;
			for (int i = 0; i < zones.Count; i++) {
				if (zones[i].max >= x) {
					current = zones[i];
					return;
				}
			}
		}
	}
}

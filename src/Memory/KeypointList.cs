using System.Collections.Generic;
using System.Text;

namespace Memory {
	/// <summary>
	/// The terrain's keypoints in order of x, kept by TerrainManager.keypoints.
	/// </summary>
	public class KeypointList {
		public List<Keypoint> list = new List<Keypoint>();

		public override string ToString () {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < list.Count; i++) {
				sb.Append(i).Append(": ").Append(list[i].ToString()).Append('\n');
			}
			return sb.ToString();
		}
	}
}

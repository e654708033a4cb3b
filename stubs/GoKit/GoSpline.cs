// Stand-in for GoKit's tween engine: a path through points, walked at even speed along straight lines between them.
using UnityEngine;

public class GoSpline {
	readonly Vector3[] nodes;
	readonly float[] lengths;
	readonly float total;

	public GoSpline(Vector3[] nodes) : this(nodes, false) {}

	/// <summary>
	/// Ignores straightPath and always walks straight segments, whereas GoKit curves the path
	/// through the nodes unless straightPath is true.
	/// </summary>
	public GoSpline(Vector3[] nodes, bool straightPath) {
		this.nodes = nodes;
		lengths = new float[System.Math.Max(nodes.Length - 1, 0)];
		for (int i = 0; i < lengths.Length; i++) {
			Vector3 d = nodes[i + 1] - nodes[i];
			lengths[i] = (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			total += lengths[i];
		}
	}

	public Vector3 getPointOnPath(float t) {
		if (nodes.Length == 0) return Vector3.zero;
		if (t <= 0f || lengths.Length == 0) return nodes[0];
		if (t >= 1f) return nodes[nodes.Length - 1];
		if (total <= 0f) return nodes[0];
		float dist = t * total;
		for (int i = 0; i < lengths.Length; i++) {
			if (dist <= lengths[i] && lengths[i] > 0f) return nodes[i] + (nodes[i + 1] - nodes[i]) * (dist / lengths[i]);
			dist -= lengths[i];
		}
		return nodes[nodes.Length - 1];
	}
}

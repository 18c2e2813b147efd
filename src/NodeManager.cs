using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the board's nodes, its children, column by column: index = x * n + y, x from the left and
/// y from the bottom.
/// </summary>
public class NodeManager : MonoBehaviour {
	public static NodeManager instance;

	public List<Node> nodes = new List<Node>();

	void Awake() {
		instance = this;
		foreach (Transform child in transform) {
			nodes.Add(child.GetComponent<Node>());
		}
		nodes.Sort(delegate(Node a, Node b) {
			Vector3 pa = a.transform.position, pb = b.transform.position;
			return pa.x != pb.x ? pa.x.CompareTo(pb.x) : pa.y.CompareTo(pb.y);
		});
	}

	/// <summary>
	/// Returns the node whose collider holds the position, or null.
	/// </summary>
	public Node getNodeFromPosition(Vector3 position) {
		foreach (Collider2D collider in Physics2D.OverlapPointAll(position)) {
			Node node = collider.GetComponent<Node>();
			if (node != null) {
				return node;
			}
		}
		return null;
	}
}

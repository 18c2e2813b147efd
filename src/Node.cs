using UnityEngine;

/// <summary>
/// A board cell.
/// </summary>
public class Node : MonoBehaviour {
	/// <summary>
	/// True while a piece stands on this node.
	/// </summary>
	public bool isBlockade() {
		return GetComponent<PieceChecker>().piece != null;
	}
}

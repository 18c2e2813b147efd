using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A click on a piece selects it; a click on a free node then moves the selected piece along the
/// shortest path over free nodes, or raises OnMoveDenied at that node when there is none. No move
/// starts while a piece moves.
/// </summary>
public class NodeInputProcessor2D : MonoBehaviour {
	public delegate void MoveDeniedEvent(Vector3 position);
	public event MoveDeniedEvent OnMoveDenied = delegate {};

	private Piece _selectedPiece;
	private bool _isPieceMoving;

	void Awake() {
		PieceListener pieceListener = GetComponent<PieceListener>();
		pieceListener.OnPieceMoving += handleOnPieceMoving;
		// A table flip destroys a moving piece before its move ends.
		pieceListener.OnPieceDestroyed += delegate { _isPieceMoving = false; };
	}

	void handleOnPieceMoving(bool isMoving) {
		_isPieceMoving = isMoving;
	}

	void Update() {
		if (!Input.GetMouseButtonUp(0) || _isPieceMoving) {
			return;
		}
		Node node = NodeManager.instance.getNodeFromPosition(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		if (node == null) {
			return;
		}
		Transform piece = node.GetComponent<PieceChecker>().piece;
		if (piece != null) {
			_selectedPiece = piece.GetComponent<Piece>();
		} else if (_selectedPiece != null) {
			List<Node> path = findPath(NodeManager.instance.getNodeFromPosition(_selectedPiece.transform.position), node);
			if (path == null) {
				OnMoveDenied(node.transform.position);
			} else {
				_selectedPiece.MoveAlongPath(path);
				_selectedPiece = null;
			}
		}
	}

	/// <summary>
	/// Breadth-first search over free nodes (left, right, up, down); the path leaves out the start
	/// node. Returns null when the target cannot be reached.
	/// </summary>
	private List<Node> findPath(Node start, Node target) {
		Dictionary<Node, Node> cameFrom = new Dictionary<Node, Node>();
		Queue<Node> queue = new Queue<Node>();
		cameFrom[start] = null;
		queue.Enqueue(start);
		Vector3[] directions = { new Vector3(1, 0), new Vector3(-1, 0), new Vector3(0, 1), new Vector3(0, -1) };
		while (queue.Count > 0) {
			Node node = queue.Dequeue();
			if (node == target) {
				List<Node> path = new List<Node>();
				for (; node != start; node = cameFrom[node]) {
					path.Insert(0, node);
				}
				return path;
			}
			foreach (Vector3 direction in directions) {
				Node next = NodeManager.instance.getNodeFromPosition(node.transform.position + direction);
				if (next != null && !cameFrom.ContainsKey(next) && !next.isBlockade()) {
					cameFrom[next] = node;
					queue.Enqueue(next);
				}
			}
		}
		return null;
	}
}

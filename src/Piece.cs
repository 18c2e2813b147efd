/*
 * Coroutine that moves a piece node by node along a path. It reports the move's start and end to
 * the PieceListener on the GameManager-tagged object and adds one point on arrival.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Piece : MonoBehaviour {
	public delegate void MoveEvent();
	
	public event MoveEvent OnMoved = delegate {};
	
	private RigidBody2DTargetedMovement _movement;
	private PieceListener _pieceListener;
	private PiecesOnLineCheck _piecesOnLineCheck;

	public bool IsMoving { get; private set; }
	
	void Start() {
		_movement = GetComponent<RigidBody2DTargetedMovement>();
		_pieceListener = GameObject.FindWithTag("GameManager").GetComponent<PieceListener>();
	}

	void OnEnable () {
		IsMoving = false;
	}
	
	public void MoveAlongPath(List<Node> path) {
		StartCoroutine(moveAlongPath(path));
	}

	public IEnumerator moveAlongPath(List<Node> path) {
		if (_movement != null) {
			IsMoving = true;
			_pieceListener.FireOnPieceMoving(true);

			int i = 0;
			// The path must be non-empty. The target index advances only once the current node is
			// reached and stays clamped at the last node, so three nodes give targets 0, 1, 2, 2…
			// until arrival.
			while (!_movement.ReachedDestination(path[path.Count - 1].transform.position)) {
				_movement.destination = path[i].transform.position;
				
				if (_movement.ReachedDestination(path[i].transform.position)) {
					i = Mathf.Min(i + 1, path.Count - 1);
				}
				yield return 0;
			}

			ScoreManager.instance.score++;

			IsMoving = false;
			_pieceListener.FireOnPieceMoving(false);
			yield return 0;
		}
	}
}

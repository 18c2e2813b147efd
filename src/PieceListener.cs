/*
 * Relays piece events through the Fire methods. Each event starts with an empty delegate, so
 * firing one with no subscribers does not throw.
 */
using UnityEngine;

public class PieceListener : MonoBehaviour {
	public delegate void PieceMovementEvent(bool isMoving);
	public delegate void PieceEvent();
	
	public event PieceMovementEvent OnPieceMoving = delegate {};
	public event PieceEvent OnPieceDestroyed = delegate {};
	public event PieceEvent OnPiecesChecked = delegate {};
	
	public void FireOnPieceMoving(bool isMoving) {
		OnPieceMoving(isMoving);
	}
	
	public void FireOnPieceDestroyed() {
		OnPieceDestroyed();
	}
	
	public void FireOnPiecesChecked() {
		OnPiecesChecked();
	}
}

using UnityEngine;

/// <summary>
/// Flips the table and resets the score when clicked.
/// </summary>
public class ResetButton : MonoBehaviour {
	public delegate void ResetEvent();
	public event ResetEvent OnResetPressed = delegate {};

	void OnMouseUp() {
		OnResetPressed();
		PieceManager.instance.DestroyObjects();
		ScoreManager.instance.reset();
	}
}

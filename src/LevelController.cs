using UnityEngine;

/// <summary>
/// Ends the level: fires OnLevelEnd, then loads the end scene.
/// </summary>
public class LevelController : MonoBehaviour {
	public delegate void LevelEvent();
	public event LevelEvent OnLevelEnd = delegate {};

	public string endSceneName = "End";

	public void EndLevel() {
		OnLevelEnd();
		Application.LoadLevel(endSceneName);
	}
}

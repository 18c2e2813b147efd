using UnityEngine;

/// <summary>
/// Ends the level when no node is free.
/// </summary>
public class LevelEndCheck : MonoBehaviour {
	public void CheckEnd() {
		foreach (Node node in NodeManager.instance.nodes) {
			if (!node.isBlockade()) {
				return;
			}
		}
		GameObject.FindWithTag("LevelController").GetComponent<LevelController>().EndLevel();
	}
}

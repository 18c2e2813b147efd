using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the name input overlay when no cloud user is stored, else shows the leaderboard.
/// </summary>
public class LeaderboardButton : MonoBehaviour {
	public static LeaderboardButton instance;

	public Transform inputOverlay;
	public TextMesh leaderboardText;
	public int rankerCount = 10;

	void Awake() {
		instance = this;
	}

	void OnMouseUp() {
		string userName = PersistentData.loadData<string>("CloudUserName");
		if (string.IsNullOrEmpty(userName)) {
			inputOverlay.gameObject.SetActive(true);
			toggleAllCollidersExcludeLayer(false, inputOverlay.gameObject.layer);
		} else {
			ShowLeaderboard();
		}
	}

	/// <summary>
	/// Switches every active collider that is not on the given layer.
	/// </summary>
	public static void toggleAllCollidersExcludeLayer(bool enabled, int layer) {
		foreach (Collider2D collider in FindObjectsOfType<Collider2D>()) {
			if (collider.gameObject.layer != layer) {
				collider.enabled = enabled;
			}
		}
	}

	/// <summary>
	/// Saves the stored high score, then shows the top scores and the player's rank in place of the
	/// input overlay.
	/// </summary>
	public static void ShowLeaderboard() {
		Transform overlay = instance.inputOverlay;
		TextMesh text = instance.leaderboardText;
		Leaderboard.SaveHighScore(PersistentData.loadData<int>("HighScore"), delegate(bool saved) {
			Leaderboard.GetLeaderboardData(instance.rankerCount, delegate(bool success, List<HighScoreUserData> rankers) {
				text.text = "Leaderboard";
				if (success) {
					foreach (HighScoreUserData ranker in rankers) {
						text.text += "\n" + ranker.placement + ". " + ranker.name + " " + ranker.highScore;
					}
				}
				Leaderboard.GetUserRank(delegate(bool found, HighScoreUserData user) {
					if (found) {
						text.text += "\nYour rank: " + user.placement;
					}
				});
			});
		});
		if (overlay.gameObject.activeSelf) {
			toggleAllCollidersExcludeLayer(true, overlay.gameObject.layer);
			overlay.gameObject.SetActive(false);
		}
		text.gameObject.SetActive(true);
	}
}

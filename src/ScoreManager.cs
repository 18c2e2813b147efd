/*
 * Keeps the current and best score and restores the session score from PersistentData unless the
 * NewSession flag is set. It writes the scores back on level end, pause and disable.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {
	public static ScoreManager instance;
	
	public int score = 0;
	public int highScore;

	public LevelController levelController;

	public Transform backgroundScore;
	public Transform backgroundHighScore;
	
	void Awake () {
		if (instance == null) {
			instance = this;
		}
		
		if (levelController == null) {
			levelController = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelController>();
		}
		levelController.OnLevelEnd += handleLevelEnd;
		
		bool newSession = PersistentData.loadData<bool>("NewSession");
		if (!newSession) {
			score = PersistentData.loadData<int>("SessionScore");
		}

		highScore = PersistentData.loadData<int>("HighScore");
	}

	void Update () {
		// Ties count as a high score, so at equal values, zero included, the high-score background
		// shows.
		highScore = Mathf.Max(score, highScore);

		if (score == highScore) {
			backgroundScore.gameObject.SetActive(false);
			backgroundHighScore.gameObject.SetActive(true);
		} else {
			backgroundScore.gameObject.SetActive(true);
			backgroundHighScore.gameObject.SetActive(false);
		}
	}

	void OnApplicationPause () {
		// The tutorial's score is not saved as the session's.
		if (!PieceManager.instance.IsTutorialLevel) {
			PersistentData.saveData("SessionScore", score);
		}
	}

	public void handleLevelEnd() {
		PersistentData.saveData("Score", score);
		
		highScore = Mathf.Max(score, highScore);
		int currentHighScore = PersistentData.loadData<int>("HighScore");
		
		// Compares against the stored value, because Update may already have raised the field.
		// With 10 stored, a score of 12 saves 12 and sets NewHighScore, while a score of 8 leaves
		// 10 and clears the flag.
		if (currentHighScore < highScore) {
			PersistentData.saveData("HighScore", highScore);
			PersistentData.saveData("NewHighScore", true);
		} else {
			PersistentData.saveData("NewHighScore", false);
		}
		
		resetSessionScore();
	}
	
	private void resetSessionScore() {
		PersistentData.saveData("SessionScore", 0);
	}

	void OnDisable () {
		// Reads PieceManager.instance, so a PieceManager must have set it first.
		if (!PieceManager.instance.IsTutorialLevel) {
			PersistentData.saveData("SessionScore", score);
		}
	}
	
	public void reset () {
		score = 0;
		// Reloads the stored best, dropping any in-memory high score not yet saved.
		highScore = PersistentData.loadData<int>("HighScore");
	}
}

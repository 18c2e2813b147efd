/*
 * Reads the saved score, high score and new-high-score flag in Awake and shows them on text
 * meshes. The format puts spaces between groups of three digits, so 1234567 shows as "1 234 567".
 */
using UnityEngine;

public class EndScoreUI : MonoBehaviour {
    public TextMesh scoreAmountText;
    public TextMesh highScoreAmountText;

    public TextMesh newHighScoreText;

	// Use this for initialization
	void Awake () {
        int score = PersistentData.loadData<int>("Score");
        int highScore = PersistentData.loadData<int>("HighScore");
        bool newHighScore = PersistentData.loadData<bool>("NewHighScore");

        scoreAmountText.text = score.ToString("### ### ##0");
        highScoreAmountText.text = highScore.ToString("### ### ##0");
        newHighScoreText.gameObject.SetActive(newHighScore);
	}
}

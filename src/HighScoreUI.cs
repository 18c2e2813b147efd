/*
 * Each frame, rewrites the label as "Best " followed by ScoreManager's high score.
 */
using UnityEngine;

public class HighScoreUI : MonoBehaviour {
    public TextMesh bestScoreText;

    void Update()
    {
        bestScoreText.text = "Best " + ScoreManager.instance.highScore;
    }
}

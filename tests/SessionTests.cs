/*
 * Covers whole sessions: resetting the board, filling it to reach the End scene, and restoring a
 * game after quitting.
 */
using UnityEngine;
using Xunit;

public class SessionTests : GameTest
{
	[Fact]
	public void ResetFlipsTheTableClearsTheScoreAndDealsANewBoard()
	{
		Resume("B -3 -4, G 0 0, P 2 2, O 1 -2", "Y 3 2, B 3 0, G 1 2", 5);
		Run("wait 0.1");
		Assert.Equal(5, ScoreManager.instance.score);
		// The reset button flips the table: the score and indicators go at once, and after 4
		// seconds the old indicators' colours are dealt as pieces on their nodes.
		Run("click 0 4");
		Assert.Equal(0, ScoreManager.instance.score);
		Assert.Equal(0, Count(true));
		Run("wait 4");
		Assert.Equal(3, GameObject.Find("PieceContainer").transform.childCount);
		Assert.Equal("YBG", Pieces(3, 2, 3, 0, 1, 2));
		Assert.Equal(3, Count(true));
	}

	/// <summary>Fills the board but for three nodes, each of which an indicator marks, in colours
	/// that make no run; moving the piece beside the free corner fills the board.</summary>
	static void PlayToAFullBoard()
	{
		string pieces = Patterned((x, y) => !(x == -3 && y == -4) && !(x == 3 && y >= 1));
		// By the pattern (-2,-4) would be B, as -2 + 2 * -4 = -10 gives index 0; it becomes O.
		Resume(pieces.Replace("B -2 -4", "O -2 -4"), "B -3 -4, P 3 2, G 3 1");
		Run("wait 0.1", "click -2 -4", "click -3 -4");
	}

	[Fact]
	public void FullBoardEndsTheLevelAndOnlyABeatenHighScoreIsNew()
	{
		PlayToAFullBoard();
		Assert.Equal("End", Engine.sceneName);
		Assert.Equal("1", GameObject.Find("ScoreAmount").GetComponent<TextMesh>().text.Trim());
		Assert.Equal("1", GameObject.Find("HighScoreAmount").GetComponent<TextMesh>().text.Trim());
		Assert.Contains("NewHighScore (0, 3): New high score!", Program.Show());

		// A second game scores 1 again, which only equals the best of 1, so no new high score
		// shows.
		PlayToAFullBoard();
		Assert.Equal("End", Engine.sceneName);
		Assert.DoesNotContain("NewHighScore", Program.Show());

		Run("click 2 -3");
		Assert.Equal(0, ScoreManager.instance.score);
		Assert.Equal(3, GameObject.Find("PieceContainer").transform.childCount);
	}

	[Fact]
	public void QuitAndRestartRestoresPiecesIndicatorsAndScore()
	{
		Resume("B -3 -4, G -2 -4", "P 3 2, O 3 0, Y 1 2");
		Run("wait 0.1", "click -3 -4", "click -1 -4", "wait 1");
		string board = Program.Show();
		Run("quit");
		Engine.LoadScene("Game");
		Run("wait 0.1");
		Assert.Equal(board, Program.Show());
		Assert.Contains("score 1", board);
	}
}

/*
 * Plays the Splash, Menu, Game and Tutorial scenes through text commands and checks the outcome.
 * Most tests call Resume to save a session and load Game, then click a piece and a target node. At
 * gives a capital for a piece, a small letter for an indicator and '.' for an empty node.
 */
using UnityEngine;
using Xunit;

public class BoardTests : GameTest
{
	[Fact]
	public void SplashActivatesSignInAndLoadsMenuAfterThreeSeconds()
	{
		Engine.LoadScene("Splash");
		// 2.9 seconds leaves Splash on screen; 0.2 more passes the 3-second mark.
		Run("wait 2.9");
		Assert.Equal("Splash", Engine.sceneName);
		Run("wait 0.2");
		Assert.Equal("Menu", Engine.sceneName);
		Assert.Contains("Google Play Games activated", output.ToString());
	}

	[Fact]
	public void MenuButtonsLoadGameAndTutorial()
	{
		Engine.LoadScene("Menu");
		Run("click 0 2");
		Assert.Equal("Game", Engine.sceneName);
		Engine.LoadScene("Menu");
		Run("click 0 0");
		Assert.Equal("Tutorial", Engine.sceneName);
	}

	[Fact]
	public void NewGameTurnsThreeIndicatorsIntoPiecesAndShowsThreeMore()
	{
		Engine.LoadScene("Game");
		Run("wait 1");
		Assert.Equal(3, Count(false));
		Assert.Equal(3, Count(true));
		Assert.Equal(3, GameObject.Find("PieceContainer").transform.childCount);
	}

	[Fact]
	public void MoveGoesAroundABlockingPieceScoresOneAndSpawnsTheIndicators()
	{
		Resume("B -3 -4, G -2 -4", "P 3 2, O 3 0, Y 1 2");
		// G at (-2,-4) stands between (-3,-4) and (-1,-4), so the blue piece must go round it;
		// "B." means it arrived and its start is empty, and the move alone scores 1.
		Run("wait 0.1", "click -3 -4", "click -1 -4", "wait 1");
		Assert.Equal("B.", Pieces(-1, -4, -3, -4));
		Assert.Equal(1, ScoreManager.instance.score);
		Assert.Equal("POY", Pieces(3, 2, 3, 0, 1, 2));
		Assert.Equal(3, Count(true));

		// A full board but for two indicator nodes: moving the piece on the first indicator's node
		// onto the second leaves no replacement for it, and the third keeps its yellow, which makes
		// a run.
		string pieces = Patterned((x, y) => x != 3 || (y != 0 && y != 1));
		Resume(pieces.Replace("G 1 0,", "Y 1 0,").Replace("P 2 0,", "Y 2 0,"), "B 3 2, O 3 1, Y 3 0");
		Run("wait 0.1", "click 3 2", "click 3 1");
		Assert.Equal("Game", Engine.sceneName);
		Assert.Equal(1 + 3, ScoreManager.instance.score);
	}

	[Fact]
	public void MoveWithNoFreePathShowsARedFadeAndNothingMoves()
	{
		Resume("B 0 0, G -3 -3, P -2 -4", "P 3 2, O 3 0, Y 1 2");
		Run("wait 0.1", "click 0 0", "click -3 -4");
		// (-3,-4) is boxed in by G and P, so the target shows '!', the piece stays and the
		// indicator stays small.
		Assert.Equal('!', At(-3, -4));
		Assert.Equal('B', At(0, 0));
		Assert.Equal(0, ScoreManager.instance.score);
		Assert.Equal('p', At(3, 2));
		Run("wait 2");
		Assert.Equal('.', At(-3, -4));
	}

	[Fact]
	public void RunsOfThreeAndFourAreClearedAndScored()
	{
		Resume("B -3 -4, B -2 -4, B 0 2", "P 3 2, O 3 0, Y 1 2");
		Run("wait 0.1", "click 0 2", "click -1 -4", "wait 1");
		// Three blues in row -4 give 1 for the move and 3 for the run; the container's three
		// children are the new pieces.
		Assert.Equal(1 + 3, ScoreManager.instance.score);
		Assert.Equal("...", Pieces(-3, -4, -2, -4, -1, -4));
		Assert.Equal(3, GameObject.Find("PieceContainer").transform.childCount);
		Assert.Contains("plays tileflip", output.ToString());

		Resume("G -3 0, G -3 1, G -3 2, G 2 -1", "P 3 2, O 3 0, Y 1 2");
		Run("wait 0.1", "click 2 -1", "click -3 -1", "wait 1");
		// Four greens in column -3 give 1 plus 6, so a run of four scores twice a run of three.
		Assert.Equal(1 + 6, ScoreManager.instance.score);
		Assert.Equal(3, GameObject.Find("PieceContainer").transform.childCount);
		Assert.Equal("....", Pieces(-3, 0, -3, 1, -3, 2, -3, -1));
	}

	[Fact]
	public void SquareModeClearsATwoByTwoSquare()
	{
		Resume("B -3 -4, B -2 -4, B -3 -3, B 2 2", "P 3 2, O 3 0, Y 1 2");
		GameObject.FindWithTag("GameManager").GetComponent<PiecesOnLineCheck>().PieceCheck = PiecesOnLineCheck.CheckType.Square;
		// The blue from (2,2) completes the square on x -3..-2, y -4..-3, which scores 6.
		Run("wait 0.1", "click 2 2", "click -2 -3", "wait 1");
		Assert.Equal("....", Pieces(-3, -4, -2, -4, -3, -3, -2, -3));
		Assert.Equal(1 + 6, ScoreManager.instance.score);
		Assert.Equal(3, GameObject.Find("PieceContainer").transform.childCount);
	}

	[Fact]
	public void BestScoreAndItsBackgroundFollowTheScore()
	{
		PersistentData.saveData("HighScore", 3);
		Resume("B -3 -4, B -2 -4, B 0 2", "P 3 2, O 3 0, Y 1 2");
		Run("wait 0.1");
		// The move makes the score 4, above the saved best of 3, so the best follows it and the
		// background changes.
		Assert.Contains("ScoreBackground (-2, 5): Score\nHighScoreUI (2, 5): Best 3", Program.Show());
		Run("click 0 2", "click -1 -4", "wait 1");
		Assert.Contains("HighScoreBackground (-2, 5): High score\nHighScoreUI (2, 5): Best 4", Program.Show());
	}

	[Fact]
	public void TutorialPlacesItsFixedPiecesAndIndicators()
	{
		Resume("B -3 -4", "P 3 2, O 3 0, Y 1 2", 5);
		Run("wait 0.1");
		Engine.LoadScene("Tutorial");
		Run("wait 0.5");
		Assert.Equal("BGP", "" + At(1, -2) + At(2, 2) + At(-2, 1));
		Assert.Equal("bgp", "" + At(0, -2) + At(-2, -4) + At(-2, 2));
		Assert.Equal(6, Count(false) + Count(true));

		// A move and a pause in the tutorial save nothing: the game before it comes back.
		Run("click 1 -2", "click 1 0", "pause", "quit");
		Engine.LoadScene("Game");
		Run("wait 0.1");
		Assert.Equal('B', At(-3, -4));
		Assert.Equal(5, ScoreManager.instance.score);
	}
}

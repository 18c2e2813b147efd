using UnityEngine;
using Xunit;

public class LeaderboardTests : GameTest
{
	// The cloud keeps its users for the whole test run, so names are made unique.
	static string Unique(string name) { return name + System.Guid.NewGuid().ToString("N").Substring(0, 6); }

	static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

	static bool Clickable(string name) { return GameObject.Find(name).GetComponent<Collider2D>().enabled; }

	/// <summary>On a new device with that high score, opens the leaderboard from the End scene and
	/// registers the name.</summary>
	static void Register(string name, int highScore)
	{
		NewDevice();
		PersistentData.saveData("HighScore", highScore);
		Engine.LoadScene("Splash");
		Engine.LoadScene("End");
		Run("wait 0.1", "click 0 -5", "type " + name, "click -2 0");
	}

	[Fact]
	public void RegisteredNameShowsTheTopScoresAndThePlayersRank()
	{
		string rival = Unique("rival"), player = Unique("player");
		Register(rival, 950000);
		Register(player, 900000);
		Assert.Null(GameObject.Find("InputOverlay"));
		Assert.StartsWith("Leaderboard\n1. " + rival + " 950000\n2. " + player + " 900000\n", Text("LeaderboardText"));
		Assert.EndsWith("\nYour rank: 2", Text("LeaderboardText"));
		Assert.True(Clickable("MenuButton"));

		// A better high score later gives the rank of the best of the player's scores.
		PersistentData.saveData("HighScore", 1000000);
		Engine.LoadScene("End");
		Run("wait 0.1", "click 0 -5");
		Assert.EndsWith("\nYour rank: 1", Text("LeaderboardText"));
	}

	[Fact]
	public void ConfirmRefusesEmptyTakenAndUnusableNamesAndCancelClosesTheOverlay()
	{
		string taken = Unique("taken");
		Register(taken, 10);
		NewDevice();
		Engine.LoadScene("End");
		Run("wait 0.1", "click 0 -5");
		Assert.False(Clickable("ConfirmButton"));
		Assert.False(Clickable("MenuButton"));

		Run("type a b", "click -2 0");
		Assert.Equal("Please choose another name", Text("Message"));
		Run("type \\b\\b\\b" + taken, "click -2 0");
		Assert.Equal("Username already taken!", Text("Message"));

		Run("click 2 0");
		Assert.Null(GameObject.Find("InputOverlay"));
		Assert.True(Clickable("MenuButton"));
		Assert.Null(PersistentData.loadData<string>("CloudUserName"));
	}
}

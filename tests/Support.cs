using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with the game closed, a clean data folder and the console captured;
/// it plays through the start program's commands and scene builders.</summary>
public abstract class GameTest : System.IDisposable
{
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Engine.Quit();
		System.Console.SetOut(output);
		NewDevice();
		Scenes.Register();
		SoundEffectManager.mute = false;
		SoundEffectManager.volume = 1;
	}

	public void Dispose() { Engine.Quit(); }

	/// <summary>Moves the saved data to a new, empty folder.</summary>
	protected static void NewDevice()
	{
		System.Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "board-tests", System.Guid.NewGuid().ToString()));
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands) Program.Run(command);
	}

	protected static char At(float x, float y) { return Program.Cell(new Vector3(x, y)); }

	/// <summary>The piece on each node given as x, y pairs, or '.' for none.</summary>
	protected static string Pieces(params float[] xy)
	{
		string pieces = "";
		for (int i = 0; i < xy.Length; i += 2) pieces += char.IsUpper(At(xy[i], xy[i + 1])) ? At(xy[i], xy[i + 1]) : '.';
		return pieces;
	}

	/// <summary>Saves an unfinished session as PieceManager.save does, pieces and indicators given as
	/// "B -3 -4, G 0 2" (a colour's first letter and a node), then loads the Game scene.</summary>
	protected static void Resume(string pieces, string indicators, int score = 0)
	{
		Engine.Quit();
		Save(pieces, "SessionPiecePositions", "SessionPieceTags");
		Save(indicators, "SessionIndicatorPositions", "SessionIndicatorTags");
		PersistentData.saveData("NewSession", false);
		PersistentData.saveData("SessionScore", score);
		Engine.LoadScene("Game");
	}

	static void Save(string list, string positionsKey, string tagsKey)
	{
		var positions = new List<Vector3>();
		var tags = new List<string>();
		foreach (string item in list.Split(','))
		{
			string[] words = item.Trim().Split(' ');
			tags.Add(System.Array.Find(Scenes.colours, colour => colour[0] == words[0][0]));
			positions.Add(new Vector3(float.Parse(words[1]), float.Parse(words[2])));
		}
		PersistentData.saveData(positionsKey, positions.ToArray());
		PersistentData.saveData(tagsKey, tags.ToArray());
	}

	/// <summary>Pieces, as Resume takes them, on each node that keep is true for, in colours that make
	/// no run in a row or a column.</summary>
	protected static string Patterned(System.Func<int, int, bool> keep)
	{
		string pieces = "";
		for (int x = -3; x <= 3; x++)
			for (int y = -4; y <= 2; y++)
				if (keep(x, y))
					pieces += "BGPOY"[((x + 2 * y) % 5 + 10) % 5] + " " + x + " " + y + ", ";
		return pieces.TrimEnd(',', ' ');
	}

	/// <summary>The pieces (capitals) or indicators (small letters) on the board.</summary>
	protected static int Count(bool indicators)
	{
		int count = 0;
		for (int x = -3; x <= 3; x++)
			for (int y = -4; y <= 2; y++)
				if (char.IsLetter(At(x, y)) && char.IsLower(At(x, y)) == indicators) count++;
		return count;
	}
}

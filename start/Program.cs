using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Starts the game: does the engine's part (the scenes, the frame loop) and takes typed commands on
/// standard input; end of input closes the game as quit does.
/// </summary>
public static class Program
{
	const string help = "commands: click X Y | type TEXT (\\b is backspace) | wait SECONDS | show | pause | quit"
		+ " | device NAME (another phone's saved data, on the same cloud)"
		+ " | music on|off | musicvolume V | effects (mute on/off) | effectsvolume V";

	/// <summary>The game time that runs after each click or typed text, as a user takes before the next.</summary>
	public const float settle = 1f;

	public static void Main()
	{
		Scenes.Register();
		Engine.LoadScene("Splash");
		string line;
		while ((line = System.Console.ReadLine()) != null)
			if (!Run(line)) return;
		Engine.Quit();
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>Runs one command; false once the game is closed.</summary>
	public static bool Run(string line)
	{
		line = line.Trim();
		string[] words = line.Split(' ');
		string rest = line.Substring(words[0].Length).TrimStart();
		switch (words[0])
		{
			case "click": Engine.Frame(new Vector2(Number(words[1]), Number(words[2]))); Engine.Run(settle); break;
			case "type": Engine.Frame(null, rest.Replace("\\b", "\b")); Engine.Run(settle); break;
			case "wait": Engine.Run(Number(rest)); break;
			case "show": System.Console.Write(Show()); break;
			case "pause": Engine.Pause(); break;
			case "device": System.Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", System.IO.Path.Combine(Application.persistentDataPath, rest)); break;
			case "quit": Engine.Quit(); return false;
			case "music": case "musicvolume": case "effects": case "effectsvolume":
				SoundSettings[] sound = Object.FindObjectsOfType<SoundSettings>();
				if (sound.Length == 0) System.Console.WriteLine("no sound settings in this scene");
				else if (words[0] == "music") sound[0].MuteMusic(rest == "off");
				else if (words[0] == "musicvolume") sound[0].SetMusicVolume(Number(rest));
				else if (words[0] == "effects") sound[0].MuteSoundEffects();
				else sound[0].SetSoundEffectsVolume(Number(rest));
				break;
			case "": break;
			default: System.Console.WriteLine(help); break;
		}
		return true;
	}

	/// <summary>The scene's name, every active text, the music that plays and, on a board, each
	/// node's piece (capital), indicator (small letter) or red fade (!).</summary>
	public static string Show()
	{
		StringBuilder show = new StringBuilder("scene " + Engine.sceneName + "\n");
		foreach (TextMesh text in Object.FindObjectsOfType<TextMesh>())
			show.Append(text.gameObject.name + " " + text.transform.position + ": " + text.text.Replace("\n", "\n  ") + "\n");
		foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
			if (source.isPlaying && !source.mute) show.Append("music " + source.clip.name + " at volume " + source.volume + "\n");
		if (NodeManager.instance == null) return show.ToString();
		show.Append("score " + ScoreManager.instance.score + "\n");
		for (int y = 2; y >= -4; y--)
		{
			show.Append(y.ToString().PadLeft(3) + " |");
			for (int x = -3; x <= 3; x++)
				show.Append(" " + Cell(new Vector3(x, y)));
			show.Append("\n");
		}
		return show.Append("      -3-2-1 0 1 2 3\n").ToString();
	}

	public static char Cell(Vector3 position)
	{
		Transform piece = NodeManager.instance.getNodeFromPosition(position).GetComponent<PieceChecker>().piece;
		if (piece != null) return piece.tag[0];
		foreach (Transform indicator in GameObject.Find("IndicatorContainer").transform)
			if (indicator.position == position) return char.ToLower(indicator.tag[0]);
		GameObject fade = GameObject.Find("RedFade(Clone)");
		return fade != null && fade.transform.position == position ? '!' : '.';
	}
}

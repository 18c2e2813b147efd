/*
 * Checks single components and scene parts: the sound settings across scenes, the Menu layout
 * fitted to the screen, a sprite animation frame by frame and a delayed piece clip.
 */
using UnityEngine;
using Xunit;

public class ComponentTests : GameTest
{
	[Fact]
	public void SoundSettingsMuteAndSetTheVolumeOfMusicAndEffects()
	{
		Engine.LoadScene("Menu");
		Run("wait 0.1", "music off");
		Assert.DoesNotContain("music theme", Program.Show());
		Run("music on", "musicvolume 0.3");
		Assert.Contains("music theme at volume 0.3", Program.Show());

		Run("effects", "effectsvolume 0.5");
		Engine.LoadScene("Game");
		SoundEffectManager.playSoundEffect("tileflip");
		Assert.DoesNotContain("plays tileflip", output.ToString());
		Engine.LoadScene("Menu");
		// A second "effects" unmutes them, and the 0.5 volume set while muted is kept.
		Run("wait 0.1", "effects");
		Engine.LoadScene("Game");
		SoundEffectManager.playSoundEffect("tileflip");
		Assert.Contains("plays tileflip at volume 0.5", output.ToString());
	}

	[Fact]
	public void RepositionPlacesMenuItemsAtTheScreenEdges()
	{
		Engine.LoadScene("Menu");
		Run("wait 0.1");
		// The camera shows 14 units high and 14 * 1080 / 1920 = 7.875 wide.
		Assert.Equal(new Vector3(0, 7 - 1.5f), GameObject.Find("Title").transform.position);
		// x = 3.9375 - 1.5 = 2.4375 and y = -6, one unit above the bottom edge.
		Assert.Equal(new Vector3(7.875f / 2 - 1.5f, -7 + 1), GameObject.Find("LeaderboardButton").transform.position);
	}

	[Fact]
	public void SpriteAnimationPlaysItsFramesOnceAndAgainFromTheFirst()
	{
		GameObject go = new GameObject("Spinner");
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		SpriteAnimation animation = go.AddComponent<SpriteAnimation>();
		animation.Sprites = new[] { new Sprite { name = "0" }, new Sprite { name = "1" }, new Sprite { name = "2" } };
		animation.SampleRate = 10;
		Run("wait 0.1");
		foreach (string expected in new[] { "012", "012" })
		{
			animation.PlayAnimation();
			Sprite last = renderer.sprite;
			string shown = "";
			// At 10 samples a second each sprite lasts 0.1 s, five 0.02 s frames; 25 frames give
			// 0.5 s, so a looping animation would show more than three changes.
			for (int frame = 0; frame < 25; frame++, Engine.Frame())
				if (renderer.sprite != last) shown += (last = renderer.sprite).name;
			Assert.Equal(expected, shown);
		}
	}

	[Fact]
	public void DelayedPieceScaleClipPlaysReportsAndRemovesThePiece()
	{
		Resume("B 0 0", "P 3 2, O 3 0, Y 1 2");
		Run("wait 0.1");
		Transform piece = GameObject.Find("PieceContainer").transform.GetChild(0);
		piece.GetComponent<LegacyAnimationPlayer>().InvokePlayAnimationWithDelay(0.5f, "PieceScale");
		Run("wait 0.4");
		Assert.False(piece.GetComponent<PieceScaleStateListener>().IsPlayingPieceScale);
		Run("wait 0.2");
		Assert.True(piece.GetComponent<PieceScaleStateListener>().IsPlayingPieceScale);
		// By 0.9 seconds the clip has ended and taken the only piece out of the container.
		Run("wait 0.3");
		Assert.Equal(0, GameObject.Find("PieceContainer").transform.childCount);
	}
}

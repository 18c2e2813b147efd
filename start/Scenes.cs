using UnityEngine;

/// <summary>
/// Does the engine's part of the scene files: builds each scene's objects and prefabs in code from
/// the game's own classes. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Piece and indicator prefabs are built in this order, so pieces[i] and indicators[i] carry
	/// the same colour tag.
	/// </summary>
	public static readonly string[] colours = { "BluePiece", "GreenPiece", "PinkPiece", "OrangePiece", "YellowPiece" };

	public static void Register()
	{
		Engine.scenes["Splash"] = Splash;
		Engine.scenes["Menu"] = Menu;
		// Game and Tutorial share one builder and differ only in PieceManager.IsTutorialLevel.
		Engine.scenes["Game"] = delegate { Board(false); };
		Engine.scenes["Tutorial"] = delegate { Board(true); };
		Engine.scenes["End"] = End;
	}

	static GameObject Obj(string name, float x, float y, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		// The position is set before the parent. Setting a parent keeps the world position, so the
		// object stays at (x, y).
		go.transform.position = new Vector3(x, y);
		go.transform.parent = parent;
		return go;
	}

	static TextMesh Text(GameObject go, string text)
	{
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static GameObject Button(string name, float x, float y, string label, Transform parent = null)
	{
		GameObject go = Obj(name, x, y, parent);
		// A click lands on the button within this 3 x 1 box around its position. The tests click
		// at the positions given here.
		go.AddComponent<Collider2D>().size = new Vector2(3, 1);
		go.AddComponent<SpriteRenderer>();
		Text(go, label);
		return go;
	}

	static GameObject SceneButton(string name, float x, float y, string label, string scene)
	{
		GameObject button = Button(name, x, y, label);
		button.AddComponent<LoadSceneColliderClick>().scene = new UnityScene { sceneName = scene };
		return button;
	}

	static void Camera()
	{
		GameObject go = Obj("Main Camera", 0, 0);
		// At z = -10 the camera sits in front of everything at z = 0. An orthographic size of 7
		// shows y from -7 to 7.
		go.transform.position = new Vector3(0, 0, -10);
		go.tag = "MainCamera";
		go.AddComponent<Camera>().orthographicSize = 7;
	}

	/// <summary>Gives the object a LegacyAnimationPlayer and an "Animation" child holding the clip,
	/// whose end event (if any) is sent to the child's behaviours.</summary>
	static LegacyAnimationPlayer Animated(GameObject go, string clipName, float length, string endEvent = null)
	{
		// The child starts at its parent's position and moves with the parent from there.
		GameObject child = Obj("Animation", go.transform.position.x, go.transform.position.y, go.transform);
		AnimationClip clip = new AnimationClip { length = length };
		if (endEvent != null)
		{
			// An event at time = length fires as the clip ends.
			clip.AddEvent(new AnimationEvent { functionName = endEvent, time = length });
			// Only clips with an end event get a DestroyParentOnEvent, so a node's tile flip never
			// removes the node.
			child.AddComponent<DestroyParentOnEvent>();
		}
		child.AddComponent<Animation>().AddClip(clip, clipName);
		return go.AddComponent<LegacyAnimationPlayer>();
	}

	static void Splash()
	{
		Camera();
		Text(Obj("Title", 0, 0), "Loading...");
		Obj("SplashManager", 0, 0).AddComponent<SplashManager>();
		Obj("GooglePlayLogin", 0, 0).AddComponent<GooglePlayLogin>();
		Obj("Leaderboard", 0, 0).AddComponent<Leaderboard>();
	}

	static void Menu()
	{
		Camera();
		// With a 1.5 margin from the top edge at y = 7, the title ends at y = 5.5.
		Reposition title = Text(Obj("Title", 0, 0), "Line up the colours").gameObject.AddComponent<Reposition>();
		title.verticalReposition = "top";
		title.verticalMargin = 1.5f;
		// The tests click (0, 2) for Play and (0, 0) for How to play.
		SceneButton("PlayButton", 0, 2, "Play", "Game");
		SceneButton("HelpButton", 0, 0, "How to play", "Tutorial").AddComponent<HelpButton>();
		// Repositioned to the bottom right: x = 7.875 / 2 - 1.5 = 2.4375, y = -7 + 1 = -6.
		Reposition corner = LeaderboardButton(2.5f, -6).gameObject.AddComponent<Reposition>();
		corner.verticalReposition = "bottom";
		corner.horizontalReposition = "right";
		corner.verticalMargin = 1;
		corner.horizontalMargin = 1.5f;
		AudioSource music = Obj("BackgroundMusic", 0, 0).AddComponent<AudioSource>();
		// The tests look for this clip name in the shown state.
		music.clip = new AudioClip { name = "theme" };
		Obj("SoundSettings", 0, 0).AddComponent<SoundSettings>();
	}

	static void End()
	{
		Camera();
		EndScoreUI ui = Obj("EndScoreUI", 0, 0).AddComponent<EndScoreUI>();
		ui.scoreAmountText = Text(Obj("ScoreAmount", 0, 4), "");
		ui.newHighScoreText = Text(Obj("NewHighScore", 0, 3), "New high score!");
		ui.highScoreAmountText = Text(Obj("HighScoreAmount", 0, 2), "");
		SceneButton("MenuButton", -2, -3, "Menu", "Menu");
		SceneButton("PlayAgainButton", 2, -3, "Play again", "Game");
		LeaderboardButton(0, -5);
	}

	/// <summary>The leaderboard button, its name input overlay (on a layer of its own, hidden) and
	/// the leaderboard's text (hidden).</summary>
	static LeaderboardButton LeaderboardButton(float x, float y)
	{
		GameObject overlay = Obj("InputOverlay", 0, 0);
		Text(Obj("Prompt", 0, 3, overlay.transform), "Choose a name");
		TextField field = Obj("TextField", 0, 2, overlay.transform).AddComponent<TextField>();
		field.inputText = Text(field.gameObject, "");
		InputConfirmButton confirm = Button("ConfirmButton", -2, 0, "OK", overlay.transform).AddComponent<InputConfirmButton>();
		confirm.textField = field;
		confirm.messageText = Text(Obj("Message", 0, 1, overlay.transform), "");
		confirm.loadingIcon = Obj("LoadingIcon", 0, -1, overlay.transform).transform;
		confirm.loadingIcon.gameObject.SetActive(false);
		Button("CancelButton", 2, 0, "Cancel", overlay.transform).AddComponent<InputCancelButton>().inputOverlay = overlay.transform;
		// Only the overlay and its direct children get the layer. None of these children has
		// children of its own.
		overlay.layer = LayerMask.NameToLayer("Overlay");
		foreach (Transform child in overlay.transform) child.gameObject.layer = overlay.layer;
		overlay.SetActive(false);

		LeaderboardButton button = Button("LeaderboardButton", x, y, "Leaderboard").AddComponent<LeaderboardButton>();
		button.inputOverlay = overlay.transform;
		// The leaderboard text is not under the overlay, so hiding the overlay leaves it alone.
		button.leaderboardText = Text(Obj("LeaderboardText", 0, 0), "");
		button.leaderboardText.gameObject.SetActive(false);
		return button;
	}

	/// <summary>The Game and Tutorial scenes: 7 x 7 nodes, x from -3 to 3, y from -4 to 2.</summary>
	static void Board(bool tutorial)
	{
		Camera();
		Transform nodes = Obj("NodeManager", 0, 0).AddComponent<NodeManager>().transform;
		// 7 x 7 = 49 nodes, all children of NodeManager.
		for (int x = -3; x <= 3; x++)
			for (int y = -4; y <= 2; y++)
			{
				GameObject node = Obj("Node", x, y, nodes);
				node.layer = LayerMask.NameToLayer("Nodes");
				node.AddComponent<Collider2D>();
				node.AddComponent<Node>();
				node.AddComponent<PieceChecker>();
				node.AddComponent<NodeDestroyAnimation>();
				Animated(node, "TileFlip", 0.3f);
			}

		Transform[] pieces = new Transform[colours.Length], indicators = new Transform[colours.Length];
		for (int i = 0; i < colours.Length; i++)
		{
			GameObject piece = Obj("Piece", 0, 0);
			piece.tag = colours[i];
			piece.layer = LayerMask.NameToLayer("Pieces");
			piece.AddComponent<Collider2D>().size = new Vector2(0.8f, 0.8f);
			piece.AddComponent<SpriteRenderer>();
			piece.AddComponent<Piece>();
			piece.AddComponent<RigidBody2DTargetedMovement>().speed = 20;
			piece.AddComponent<Rigidbody2D>();
			// After the 0.3 s scale clip, the "DestroyParent" event removes the piece.
			Animated(piece, "PieceScale", 0.3f, "DestroyParent");
			piece.AddComponent<PieceScaleStateListener>();
			pieces[i] = Engine.Prefab(piece.transform);
			GameObject indicator = Obj("Indicator", 0, 0);
			indicator.tag = colours[i];
			indicator.AddComponent<SpriteRenderer>();
			indicators[i] = Engine.Prefab(indicator.transform);
		}
		GameObject redFade = Obj("RedFade", 0, 0);
		redFade.AddComponent<SpriteRenderer>().color = new Color(1, 0, 0);
		// Plays as soon as it is created and removes itself after 2 s.
		Animated(redFade, "RedFade", 2f, "DestroyParent").AwakeAnimation = "RedFade";
		Engine.Prefab(redFade.transform);

		Obj("LevelController", 0, 0).AddComponent<LevelController>().gameObject.tag = "LevelController";
		ScoreManager score = Obj("ScoreManager", 0, 0).AddComponent<ScoreManager>();
		// Both backgrounds sit at (-2, 5). The tests see one or the other, depending on whether
		// the score has passed the best.
		score.backgroundScore = Text(Obj("ScoreBackground", -2, 5), "Score").transform;
		score.backgroundHighScore = Text(Obj("HighScoreBackground", -2, 5), "High score").transform;
		HighScoreUI best = Obj("HighScoreUI", 2, 5).AddComponent<HighScoreUI>();
		best.bestScoreText = Text(best.gameObject, "");
		// The tests click (0, 4) to reset.
		Button("ResetButton", 0, 4, "Reset").AddComponent<ResetButton>();
		SoundEffectManager sound = Obj("SoundEffectManager", 0, 0).AddComponent<SoundEffectManager>();
		sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
		// Sound effects are played by these clip names, such as "tileflip".
		sound.soundEffects = new AudioClip[] {
			new AudioClip { name = "tileflip" }, new AudioClip { name = "tileflip_lower" }, new AudioClip { name = "tileflip_higher" } };

		GameObject manager = Obj("GameManager", 0, 0);
		// The tests find PiecesOnLineCheck through this tag.
		manager.tag = "GameManager";
		manager.AddComponent<PieceListener>();
		manager.AddComponent<PieceDestroyer>();
		manager.AddComponent<LevelEndCheck>();
		manager.AddComponent<PiecesOnLineCheck>();
		manager.AddComponent<NodeInputProcessor2D>();
		// The spawner gets the template object itself, the one passed to Engine.Prefab above.
		manager.AddComponent<SpawnRedFade>().RedFade = redFade;
		PieceManager pieceManager = manager.AddComponent<PieceManager>();
		// Parallel arrays, indexed by position in colours.
		pieceManager.piecePrefabs = pieces;
		pieceManager.indicatorPrefabs = indicators;
		pieceManager.pieceContainer = Obj("PieceContainer", 0, 0).transform;
		pieceManager.indicatorContainer = Obj("IndicatorContainer", 0, 0).transform;
		pieceManager.IndicatorSpawnDelay = 0.3f;
		pieceManager.IsTutorialLevel = tutorial;
	}
}

/*
 * Builds each scene in code when its level loads. Every scene method makes GameObjects through the
 * small helpers at the end, adds components and wires them to one another through their public
 * fields, and points each button's onClick at a HUD method. Place sets the parent before the
 * position, so each position given is a world position. Box adds a collider only for a layer of
 * zero or more, and Tween stores iTween settings as name and value pairs on an iTweenEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engine's part: each scene's objects, made in code with src/'s components, and their
/// inspector fields set. The build order is that of All.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These are layer numbers as Box assigns them. The components that raycast are given them
	/// shifted into bit masks instead.
	/// </summary>
	public const int GuiLayer = 8;
	public const int GlovesPlaneLayer = 9;
	public const int TabloidLayer = 10;

	/// <summary>
	/// Program.Show indexes this array by Application.loadedLevel, so the order here fixes each
	/// scene's level number: Preloader 0, Main 1, Loading 2, Game 3.
	/// </summary>
	public static readonly Action[] All = { Preloader, Main, Loading, Game };

	public static void Preloader()
	{
		new GameObject("PreloaderHUD").AddComponent<PreloaderHUD>();
	}

	public static void Main()
	{
		MainHUD hud = new GameObject("MainHUD").AddComponent<MainHUD>();
		ClickAfterSoundButton start = new GameObject("Start").AddComponent<ClickAfterSoundButton>();
		// The UIPlaySound is looked up, not added, so it must already be on the start button once
		// the button component is added. Its clip is given a 0.3-second length.
		start.GetComponent<UIPlaySound>().audioClip = new AudioClip { length = 0.3f };
		start.onClick = hud.NGUI_StartGame;
		// A button made with a null parent sits unparented at the world origin, and only its
		// object name and onClick matter to Program.Click.
		Button("Achievements", hud.NGUI_ShowAchivement, null);
		Button("Leaderboard", hud.NGUI_ShowLeaderboard, null);
		Button("Scores", hud.NGUI_ShowScoresLeaderboard, null);
		hud.soundOn = Button("SoundOn", hud.NGUI_SoundOn, null);
		hud.soundOff = Button("SoundOff", hud.NGUI_SoundOff, null);
		Button("Quit", hud.NGUI_Quit, null);
		Hint("Drag the gloves to the ball. ");
		new GameObject("Music").AddComponent<SingletParts>();

		Camera main = NewCamera("MainCamera", new Vector3(0f, 0f, -10f));
		Camera tabloid = Tabloid();
		UIViewport viewport = tabloid.gameObject.AddComponent<UIViewport>();
		// The viewport corners are world points spanning x −2 to 2 and y −1 to 3.
		viewport.sourceCamera = main;
		viewport.topLeft = Place(new GameObject("TabloidTopLeft"), new Vector3(-2f, 3f, 0f), null).transform;
		viewport.bottomRight = Place(new GameObject("TabloidBottomRight"), new Vector3(2f, -1f, 0f), null).transform;
		viewport.fullSize = 2f;
		// The scoreboard sits at x 100, ten units ahead of the tabloid camera at (100, 0, −10),
		// and on TabloidLayer. That lets the MenuGesture mask of 1 << 10 = 1024 hit it, and a tap
		// on it opens the scores leaderboard.
		GameObject board = Box("TabloidScores", new Vector3(100f, 0f, 0f), new Vector3(2f, 1f, 1f), TabloidLayer, null);
		board.AddComponent<UIButton>().onClick = hud.NGUI_ShowScoresLeaderboard;
	}

	public static void Loading()
	{
		LoadingHUD hud = new GameObject("LoadingHUD").AddComponent<LoadingHUD>();
		hud.soundOn = Button("SoundOn", hud.NGUI_SoundOn, null);
		hud.soundOff = Button("SoundOff", hud.NGUI_SoundOff, null);
		hud.toRemove = new GameObject[] {
			hud.gameObject, hud.soundOn.gameObject, hud.soundOff.gameObject, Hint("Loading... "),
			NewCamera("LoadingCamera", new Vector3(0f, 0f, -10f)).gameObject
		};
	}

	public static void Game()
	{
		GameLogic logic = new GameObject("GameLogic").AddComponent<GameLogic>();
		// Four separate AudioSources sit on one object, one for each sound field.
		logic.ringSound = logic.gameObject.AddComponent<AudioSource>();
		logic.catchSound = logic.gameObject.AddComponent<AudioSource>();
		logic.beatSound = logic.gameObject.AddComponent<AudioSource>();
		logic.missSound = logic.gameObject.AddComponent<AudioSource>();
		logic.pauseController = new GameObject("PauseController").AddComponent<PauseController>();
		Camera userCamera = NewCamera("UserCamera", new Vector3(0f, 1f, -10f));
		// The user camera sits at (0, 1, −10), level with the ball and gloves at y 1, with an
		// orthographic size of 3.
		userCamera.orthographicSize = 3f;

		logic.ball = NewBall(logic);
		// The kicker stands at z 13, one unit behind the ball's start at z 12, and below it is
		// given the same Ball through its ball field.
		logic.kicker = Place(new GameObject("Kicker"), new Vector3(0f, 1f, 13f), null).AddComponent<Kicker>();
		logic.kicker.kick = logic.kicker.gameObject.AddComponent<AudioSource>();
		logic.kicker.animator = logic.kicker.gameObject.AddComponent<Animator>();
		// Once the KickUp state has played 0.3 seconds of scaled time, the Animator sends
		// Timeline_Kick to every component on the Kicker object, including the KickerEventer added
		// below.
		logic.kicker.animator.AddEvent("KickUp", "Timeline_Kick", 0.3f);
		logic.kicker.ball = logic.ball;
		logic.kicker.gameObject.AddComponent<KickerEventer>().kicker = logic.kicker;
		logic.gloves = NewGloves(logic, userCamera);

		GestureController gesture = new GameObject("GestureController").AddComponent<GestureController>();
		gesture.mainCamera = userCamera;
		// One camera serves as both the main and the GUI camera here.
		gesture.guiCamera = userCamera;
		gesture.gloves = logic.gloves;
		// These fields take masks, not layer numbers: 1 << 8 = 256 and 1 << 9 = 512.
		gesture.guiLayer = 1 << GuiLayer;
		gesture.glovesPlaneLayer = 1 << GlovesPlaneLayer;
		// The plane is 40 by 40 and thin, at the gloves' own depth of z 1.5.
		Box("GlovesPlane", new Vector3(0f, 1f, 1.5f), new Vector3(40f, 40f, 0.1f), GlovesPlaneLayer, null);

		logic.gameHUD = NewGameHUD(logic, userCamera);
		// This is a second tabloid camera, left disabled. Program.Tap and Program.Show pass over
		// cameras that are not enabled.
		Tabloid().enabled = false;
	}

	private static Ball NewBall(GameLogic logic)
	{
		// Layer 0 gives the ball a collider. Its start position (0, 1, 12) is copied into
		// StartSpot below.
		GameObject ball = Box("Ball", new Vector3(0f, 1f, 12f), new Vector3(0.4f, 0.4f, 0.4f), 0, null);
		Ball component = ball.AddComponent<Ball>();
		component.gameLogic = logic;
		component.goalArea = Box("GoalArea", new Vector3(0f, 1f, 0f), new Vector3(6f, 2f, 0.1f), -1, null);
		component.middleArea = Box("MiddleArea", new Vector3(0f, 2f, 6f), new Vector3(4f, 2f, 0.1f), -1, null);
		component.startSpot = Place(new GameObject("StartSpot"), ball.transform.position, null).transform;
		// Only the 2-second time and an oncomplete naming iTween_MoveComplete are set on this
		// tween.
		component.moving = Tween(ball, "Moving", 2f, "oncomplete", "iTween_MoveComplete");
		component.rotation = NewTweener(ball, null);
		return component;
	}

	// A ball that reaches the catch zone, deep toward the kicker, is caught; one that reaches only
	// the wider beat zone is beaten; the miss zone lies behind both, before the goal line.
	private static Gloves NewGloves(GameLogic logic, Camera userCamera)
	{
		GameObject gloves = Place(new GameObject("Gloves"), new Vector3(0f, 1f, 1.5f), null);
		Gloves component = gloves.AddComponent<Gloves>();
		component.gameLogic = logic;
		component.userCamera = userCamera;
		// Offsets are measured from the gloves at (0, 1, 1.5). The catch zone is centred at z 2.5
		// and 2 deep, the beat zone at z 2.0 and 1 deep but twice as wide, and the miss zone at z
		// 0.8.
		component.catchZone = Zone("CatchZone", new Vector3(0f, 0f, 1f), new Vector3(0.8f, 0.8f, 2f), gloves);
		component.beatZone = Zone("BeatZone", new Vector3(0f, 0f, 0.5f), new Vector3(1.6f, 1.6f, 1f), gloves);
		component.missZone = Zone("MissZone", new Vector3(0f, 0f, -0.7f), new Vector3(40f, 40f, 0.6f), gloves);
		GameObject web = new GameObject("GoalWeb");
		web.AddComponent<Renderer>();
		// The goal web stays unparented, and it gets a Renderer before its 0.5-second tween.
		component.goalweb = Tween(web, "GoalWeb", 0.5f);
		return component;
	}

	private static GameHUD NewGameHUD(GameLogic logic, Camera userCamera)
	{
		GameHUD hud = new GameObject("GameHUD").AddComponent<GameHUD>();
		hud.gameLogic = logic;
		hud.pauseController = logic.pauseController;
		hud.gamePanel = new GameObject("GamePanel");
		hud.pausePanel = new GameObject("PausePanel");
		hud.resultPanel = new GameObject("ResultPanel");
		hud.hudPanel = new GameObject("HudPanel");

		hud.currentScore = Label("Score", "0", hud.hudPanel);
		List<GameObject> markers = new List<GameObject>();
		// This makes one @ marker per allowed miss, named Ball1 up to BallN. A missCount of 3
		// gives Ball1, Ball2 and Ball3, and 0 gives an empty array.
		for (int i = 1; i <= logic.missCount; i++)
			markers.Add(Label("Ball" + i, "@", hud.hudPanel).gameObject);
		hud.missCount = markers.ToArray();
		hud.combo = Label("Combo", "combo", hud.hudPanel);
		hud.comboCount = Label("ComboCount", "0", hud.hudPanel);
		hud.comboCountTween = NewTweener(hud.comboCount.gameObject, hud.NGUI_ComboCountFinish);
		hud.comboPadMove = NewTweener(new GameObject("ComboPad"), hud.NGUI_ComboPadFinish);
		// The pad is parented after it is made, which keeps its world position at the origin.
		hud.comboPadMove.transform.parent = hud.hudPanel.transform;
		hud.comboMinColor = Color.white;
		hud.comboMaxColor = new Color(1f, 0f, 0f, 1f);
		GameObject pause = Button("Pause", hud.NGUI_Pause, hud.hudPanel).gameObject;
		// The Pause button stays under hudPanel but moves to (4, 3.5, −9), just ahead of the user
		// camera. There it gets a 1 by 1 collider on GuiLayer, which the gesture's guiLayer mask
		// of 256 selects.
		Box(Place(pause, new Vector3(4f, 3.5f, -9f), null), new Vector3(1f, 1f, 0.1f), GuiLayer);

		hud.soundOn = Button("SoundOn", hud.NGUI_SoundOn, hud.gamePanel);
		hud.soundOff = Button("SoundOff", hud.NGUI_SoundOff, hud.gamePanel);
		hud.scoresPause = Label("PauseScore", string.Empty, hud.pausePanel);
		hud.missCountPause = Label("PauseBalls", string.Empty, hud.pausePanel);
		Button("Resume", hud.NGUI_UnPause, hud.pausePanel);
		Button("Leave", hud.NGUI_Leave, hud.pausePanel);
		hud.scoresResult = Label("ResultScore", string.Empty, hud.resultPanel);
		hud.bestScoresResult = Label("BestScore", string.Empty, hud.resultPanel);
		Button("Restart", hud.NGUI_Restart, hud.resultPanel);
		Button("Exit", hud.NGUI_Exit, hud.resultPanel);
		Button("Scores", hud.NGUI_ShowScoresLeaderboard, hud.resultPanel);

		hud.userCamera = userCamera;
		hud.gameCamera = NewCamera("GameCamera", new Vector3(0f, 6f, -20f));
		GameObject cam = hud.gameCamera.gameObject;
		Vector3 gameSpot = new Vector3(0f, 1f, -10f);
		// Moving to the game ends at (0, 1, −10), the user camera's spot. Moving back ends at this
		// camera's start (0, 6, −20), read now before any tween runs. The oncomplete messages go
		// to the HUD object, and ignoretimescale keeps these tweens running while time is scaled
		// to zero.
		Tween(cam, hud.moveToGameName, 1f, "position", gameSpot, "ignoretimescale", true,
			"oncomplete", "iTween_CameraMoveToGameFinish", "oncompletetarget", hud.gameObject);
		Tween(cam, hud.rotateToGameName, 1f, "ignoretimescale", true);
		Tween(cam, hud.moveToTabloidName, 1f, "position", cam.transform.position, "ignoretimescale", true,
			"oncomplete", "iTween_CameraMoveToTabloidFinish", "oncompletetarget", hud.gameObject);
		Tween(cam, hud.rotateToTabloidName, 1f, "ignoretimescale", true);
		return hud;
	}

	/// <summary>The camera that MenuGesture's taps go through, with the tabloid's objects before it.</summary>
	private static Camera Tabloid()
	{
		// The camera is placed at x 100, well to the side of the play area at x 0.
		Camera camera = NewCamera("TabloidCamera", new Vector3(100f, 0f, -10f));
		MenuGesture gesture = camera.gameObject.AddComponent<MenuGesture>();
		gesture.tabloidCamera = camera;
		gesture.tabloidLayer = 1 << TabloidLayer;
		return camera;
	}

	private static GameObject Place(GameObject go, Vector3 position, GameObject parent)
	{
		// The parent is set before the position, and the parent setter keeps the world position,
		// so the position given always lands as a world position.
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.position = position;
		return go;
	}

	private static Camera NewCamera(string name, Vector3 position)
	{
		return Place(new GameObject(name), position, null).AddComponent<Camera>();
	}

	private static UIButton Button(string name, Action action, GameObject parent)
	{
		UIButton button = Place(new GameObject(name), Vector3.zero, parent).AddComponent<UIButton>();
		button.onClick = action;
		return button;
	}

	private static UILabel Label(string name, string text, GameObject parent)
	{
		UILabel label = Place(new GameObject(name), Vector3.zero, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	private static GameObject Hint(string text)
	{
		GameObject hint = Label("Hint", text, null).gameObject;
		hint.AddComponent<MovableHints>();
		return hint;
	}

	/// <summary>An object with a box collider on the given layer; layer -1 gives no collider.</summary>
	private static GameObject Box(string name, Vector3 position, Vector3 size, int layer, GameObject parent)
	{
		return Box(Place(new GameObject(name), position, parent), size, layer);
	}

	private static GameObject Box(GameObject go, Vector3 size, int layer)
	{
		go.transform.localScale = size;
		// A negative layer skips both the layer and the collider, which is how the ball's goal and
		// middle areas stay without colliders.
		if (layer >= 0)
		{
			go.layer = layer;
			go.AddComponent<Collider>();
		}
		return go;
	}

	private static GlovesHitZone Zone(string name, Vector3 offset, Vector3 size, GameObject gloves)
	{
		GameObject zone = Box(name, gloves.transform.position + offset, size, 0, gloves);
		// Zones are triggers on layer 0 and children of the gloves, so their positions follow the
		// gloves.
		zone.GetComponent<Collider>().isTrigger = true;
		return zone.AddComponent<GlovesHitZone>();
	}

	private static UITweener NewTweener(GameObject go, Action finished)
	{
		UITweener tweener = go.AddComponent<UITweener>();
		// The tweener is disabled at once so it stays still until Play turns it back on.
		tweener.enabled = false;
		tweener.onFinished = finished;
		return tweener;
	}

	private static iTweenEvent Tween(GameObject go, string name, float time, params object[] values)
	{
		iTweenEvent tween = go.AddComponent<iTweenEvent>();
		tween.tweenName = name;
		tween.Values["time"] = time;
		// The extra values are read as name and value pairs, so ("position", spot,
		// "ignoretimescale", true) sets two entries. An odd count or a key that is not a string
		// throws, and a pair named time would replace the time set above.
		for (int i = 0; i < values.Length; i += 2)
			tween.Values[(string)values[i]] = values[i + 1];
		return tween;
	}
}

/*
 * Runs the game from the console. Main opens the Preloader scene through Open, then passes each
 * typed line, split on spaces, to Run until input ends or PlayerLoop.quit is set. Run picks a
 * handler by the first word. wait advances time in fixed 1/30-second frames; hold and release set
 * the pointer that Input.GetMouseButton reads between frames. click and tap send OnClick and OnTap
 * messages straight to scene objects, and show prints what is live.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: runs the frames and turns typed commands into input, one a line, until
/// the game quits or the input ends.
/// </summary>
public static class Program
{
	public const float FrameTime = 1f / 30f;

	private const string Help = "commands: wait S | hold X Y | release | click NAME | tap X Y | show";

	public static void Main(string[] args)
	{
		Open("Preloader");
		Console.WriteLine(Help);
		string line;
		while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
			Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
	}

	/// <summary>Starts the engine afresh and opens the scene.</summary>
	public static void Open(string scene)
	{
		PlayerLoop.Reset(Scenes.All);
		Application.LoadLevel(scene);
		// LoadLevel only records the level to load, and this frame is what builds it, so the scene
		// exists before the first command.
		PlayerLoop.Frame(FrameTime);
	}

	public static void Run(string[] command)
	{
		if (command.Length == 0)
			return;
		string name = command[0];
		// A known word with the wrong number of arguments falls through to the help text, while
		// release and show ignore any extra words.
		if (name == "wait" && command.Length == 2)
			Wait(Number(command[1]));
		else if (name == "hold" && command.Length == 3)
			Hold(Number(command[1]), Number(command[2]));
		else if (name == "release")
			Input.mouseHeld = false;
		else if (name == "click" && command.Length == 2)
			Click(command[1]);
		else if (name == "tap" && command.Length == 3)
			Tap(Number(command[1]), Number(command[2]));
		else if (name == "show")
			Show();
		else
			Console.WriteLine(Help);
	}

	public static void Wait(float seconds)
	{
		// The frame count is the rounded ratio: 1 second gives 30 frames, and 0.01 gives 0.3, so
		// none. The loop also stops as soon as the game quits.
		for (int i = 0; i < Math.Round(seconds / FrameTime) && !PlayerLoop.quit; i++)
			PlayerLoop.Frame(FrameTime);
	}

	public static void Hold(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0f);
		Input.mouseHeld = true;
	}

	/// <summary>A touch on the active button of that name, as the UI camera sends it.</summary>
	public static void Click(string name)
	{
		// Only buttons on active objects are found, and when two share a name the first one found
		// wins.
		UIButton button = UnityEngine.Object.FindObjectsOfType<UIButton>().FirstOrDefault(b => b.gameObject.name == name);
		if (button == null)
			Console.WriteLine("no button " + name + " on the screen");
		else
			button.gameObject.SendMessage("OnClick");
	}

	/// <summary>A tap raycast through the enabled cameras, handed on as the tap recognizer does.</summary>
	public static void Tap(float x, float y)
	{
		RaycastHit hit = new RaycastHit();
		// Each enabled camera is tried in turn until one ray hits. If none hits, OnTap still goes
		// out carrying the unset hit.
		foreach (Camera camera in UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.enabled))
			if (hit.collider == null)
				Physics.Raycast(camera.ScreenPointToRay(new Vector3(x, y, 0f)), out hit, Mathf.Infinity, -1);
		MenuGesture gesture = UnityEngine.Object.FindObjectOfType<MenuGesture>();
		if (gesture != null)
			gesture.gameObject.SendMessage("OnTap", new TapGesture { Raycast = new ScreenRaycastData { Hit3D = hit } });
	}

	public static void Show()
	{
		// The loaded level is an index into Scenes.All, so a scene's method name, such as Main,
		// serves as its name here.
		Console.WriteLine("scene: " + Scenes.All[Application.loadedLevel].Method.Name);
		Console.WriteLine("cameras: " + string.Join(", ",
			UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.enabled).Select(c => c.gameObject.name)));
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			Console.WriteLine(label.gameObject.name + ": " + label.text);
		Console.WriteLine("buttons: " + string.Join(", ",
			UnityEngine.Object.FindObjectsOfType<UIButton>().Select(b => b.gameObject.name)));
		GestureController gesture = UnityEngine.Object.FindObjectOfType<GestureController>();
		if (gesture == null)
			return;
		Console.WriteLine("gloves at " + gesture.mainCamera.WorldToScreenPoint(gesture.gloves.transform.position)
			+ ", goal web turned " + gesture.gloves.goalweb.transform.rotation.eulerAngles.z);
		Ball ball = UnityEngine.Object.FindObjectOfType<Ball>();
		if (ball != null)
			Console.WriteLine("ball at " + gesture.mainCamera.WorldToScreenPoint(ball.transform.position));
	}

	private static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}

// Plays the engine's part: builds the game's two scenes in code, as a Unity scene would hold them,
// runs frames and takes typed input.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Start has to run before Press, Wait, Tap or Screen find anything, as all of them work on the
/// engine's static scene.
/// </summary>
public static class Example
{
	const string Commands = "commands: press NAME (a shown button) | wait N (frames) | tap X Y (a world point)";

	static readonly Color black = new Color(0f, 0f, 0f, 1f);
	static readonly Color white = new Color(1f, 1f, 1f, 1f);

	/// <summary>
	/// Prints the screen after Start and after every line, accepted or not, until ReadLine returns
	/// null at the end of input.
	/// </summary>
	public static void Main()
	{
		Start();
		Console.WriteLine(Screen());
		string line;
		while ((line = Console.ReadLine()) != null) {
			// RemoveEmptyEntries drops the gaps from repeated spaces, so "wait   3" still gives
			// two words.
			if (!Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
				Console.WriteLine(Commands);
			Console.WriteLine(Screen());
		}
	}

	/// <summary>
	/// False for a wrong word count, an unknown verb, an unparsable number or a negative wait;
	/// press passes on Press's result, so an unknown or hidden button also brings the usage.
	/// </summary>
	static bool Command(string[] words)
	{
		if (words.Length == 2 && words[0] == "press")
			return Press(words[1]);
		if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out int frames) && frames >= 0) {
			Wait(frames);
			return true;
		}
		if (words.Length == 3 && words[0] == "tap" && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y)) {
			Tap(x, y);
			return true;
		}
		return false;
	}

	// Registers the scenes, loads the main menu and runs its first frame. The circle prefabs are made
	// before any scene loads, so that, like Unity's prefab assets, they belong to none.
	public static void Start()
	{
		GameObject light_circle = Circle("light_circle", white);
		GameObject dark_circle = Circle("dark_circle", black);
		Engine.scenes[0] = MainMenu;
		// The lambda captures both prefabs, so every load of scene 1 hands the same two objects to
		// the new controller.
		Engine.scenes[1] = () => Survival(light_circle, dark_circle);
		SceneManager.LoadScene(0);
		// Runs the menu's Start methods; the tests expect ads to be initialized once Start
		// returns.
		Engine.RunFrame();
	}

	// Clicks the shown button whose field is name, then runs one frame.
	public static bool Press(string name)
	{
		// FindObjectsOfType sees only active objects of the loaded scene, so a button under an
		// inactive parent, as main_menu_button under a hidden menu_panel, is not found and no
		// frame runs.
		Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name);
		if (button == null)
			return false;
		// Listeners run before the frame, so a listener that loads a scene has that scene's Start
		// run in this same frame.
		button.onClick.Invoke();
		Engine.RunFrame();
		return true;
	}

	public static void Wait(int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.RunFrame();
	}

	// Clicks the world point x, y: the button is down for one frame, and the pointer stays there.
	public static void Tap(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0f);
		Input.mouseButtonDown = true;
		Engine.RunFrame();
		// Clearing it keeps later frames from seeing the same click.
		Input.mouseButtonDown = false;
	}

	/// <summary>
	/// Lists active Image, then SpriteRenderer, then Text components; anything inactive or under an
	/// inactive parent is left out.
	/// </summary>
	public static string Screen()
	{
		StringBuilder screen = new StringBuilder();
		foreach (Image image in Object.FindObjectsOfType<Image>())
			screen.AppendLine(image.gameObject.name + " " + image.color);
		foreach (SpriteRenderer sprite in Object.FindObjectsOfType<SpriteRenderer>()) {
			Transform t = sprite.transform;
			screen.Append(sprite.gameObject.name + " " + sprite.color);
			if (sprite.GetComponent<CircleSprite>() != null)
				screen.Append($" at ({t.position.x:F2}, {t.position.y:F2}) scale {t.localScale.x:F3} spin {t.rotation.eulerAngles.z:F0}");
			screen.AppendLine();
		}
		foreach (Text text in Object.FindObjectsOfType<Text>())
			screen.AppendLine(text.gameObject.name + " \"" + text.text + "\" " + text.color);
		return screen.ToString();
	}

	/// <summary>
	/// GameObject's constructor adds the object to the scene being built; a parent makes its
	/// activity follow the parent's.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		GameObject gameObject = new GameObject(name);
		if (parent != null)
			gameObject.transform.parent = parent.transform;
		return gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Collider radius 0.5 at scale 0.5 takes taps within 0.25 of the centre, and that reach grows
	/// with localScale.x.
	/// </summary>
	static GameObject Circle(string name, Color color)
	{
		SpriteRenderer circle = Add<SpriteRenderer>(name);
		circle.color = color;
		circle.gameObject.AddComponent<Collider2D>();
		circle.gameObject.AddComponent<CircleSprite>();
		circle.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		return circle.gameObject;
	}

	static void MainMenu()
	{
		MainMenuSceneController menu = Add<MainMenuSceneController>("main_menu");
		menu.background_image = Add<Image>("background_image");
		menu.darkness_button = Add<Button>("darkness_button");
		menu.light_button = Add<Button>("light_button");
		menu.survival_easy_button = Add<Button>("survival_easy_button");
		menu.survival_hard_button = Add<Button>("survival_hard_button");
		menu.survival_insane_button = Add<Button>("survival_insane_button");
		Default_SceneController play = Add<Default_SceneController>("default_menu");
		play.play_light_button = Add<Button>("play_light_button");
		play.play_darkness_button = Add<Button>("play_darkness_button");
		Add<UnityAdsInitializer>("unity_ads");
	}

	static void Survival(GameObject light_circle, GameObject dark_circle)
	{
		SurvivalSceneController game = Add<SurvivalSceneController>("survival");
		// Added in the order pop, boom, applause; the tests read them by that index through
		// GetComponents.
		foreach (string sound in new[] { "pop", "boom", "applause" })
			game.gameObject.AddComponent<AudioSource>().name = sound;
		game.light_circle = light_circle;
		game.dark_circle = dark_circle;
		game.new_circle_spawn = new GameObject("new_circle_spawn").transform;
		game.black_background = Add<SpriteRenderer>("black_background").gameObject;
		game.black_background.GetComponent<SpriteRenderer>().color = black;
		// Only the black background gets a colour; the white one keeps SpriteRenderer's default
		// white.
		game.white_background = Add<SpriteRenderer>("white_background").gameObject;
		game.score_text = Add<Text>("score_text");
		Image panel = Add<Image>("menu_panel");
		panel.color = new Color(1f, 1f, 1f, 0.392f); // a new Unity panel's
		game.menu_panel = panel.gameObject;
		// The game-over texts and button are children of the panel, so they show and hide with it.
		game.game_over_text = Add<Text>("game_over_text", game.menu_panel);
		game.game_over_text.text = "GAME OVER";
		game.game_over_text.color = new Color(1f, 0f, 0f, 1f);
		game.ending_score_text = Add<Text>("ending_score_text", game.menu_panel);
		game.high_score_text = Add<Text>("high_score_text", game.menu_panel);
		game.main_menu_button = Add<Button>("main_menu_button", game.menu_panel);
	}
}

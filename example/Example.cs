// The engine's part, on a console: builds each scene's objects in code, runs frames of 0.1 s and
// feeds them the touches and text that standard input asks for, printing the screen after each.
using System;
using System.Threading;
using UnityEngine;

static class Example {
	/// <summary>
	/// Every sprite button shares these, so Print names the sprite a button shows, as in "sprite
	/// ButtonPlay hover".
	/// </summary>
	static Sprite normal = new Sprite { name = "normal" };
	static Sprite hover = new Sprite { name = "hover" };
	static string scene;

	static void Main(string[] args) {
		Data.ratingUrl = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
		Time.deltaTime = 0.1f;
		Load("main_menu");
		Frame();
		Print();
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Splitting into at most two pieces keeps spaces in the argument: "type a b" gives arg
			// "a b". A blank line gives words[0] "" and falls to the unknown-command branch.
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1] : "";
			float seconds;
			if (words[0] == "tap") {
				Tap(arg);
			} else if (words[0] == "type") {
				// Exactly one frame's OnGUI sees the text, which is then emptied so it is not
				// typed again.
				Input.inputString = arg;
				Frame();
				Input.inputString = "";
			} else if (words[0] == "wait" && float.TryParse(arg, out seconds)) {
				// Ten frames per second, rounded: "wait 1.5" runs 15 frames, while "wait 0.04" or
				// a negative value runs none.
				for (int i = (int)Math.Round(seconds * 10); i > 0; i--) Frame();
			} else {
				Console.WriteLine("unknown command: " + line);
			}
			Print();
		}
	}

	/// <summary>
	/// Rebuilds a scene from nothing. Every object and GUI record goes, the camera is made first so
	/// Camera.main finds it, then the scene's objects follow. Any name other than main_menu builds
	/// the game scene.
	/// </summary>
	static void Load(string name) {
		scene = name;
		Application.levelToLoad = null;
		GameObject.all.Clear();
		GUI.drawn.Clear();
		new GameObject("Main Camera").AddComponent<Camera>();
		if (name == "main_menu") {
			new GameObject("MainMenu").AddComponent<MainMenu>();
			Button<ButtonPlay>(3);
			Button<ButtonLead>(1.5f);
			Button<ButtonSettings>(0);
			Button<ButtonOkChangeName>(-1.5f);
			Button<ButtonOkChangeNameCenter>(-3);
		} else {
			new GameObject("touch").AddComponent<GameTouch>();
			new GameObject("Frame").AddComponent<Frame>();
			Button<ButtonMenu>(3);
			Button<ButtonResume>(1.5f);
			Button<ButtonExit>(0);
			Button<ButtonRotate>(-3);
		}
		// Start runs only once every object exists, and ToArray lets a Start create or destroy
		// objects without breaking the loop.
		foreach (GameObject go in GameObject.all.ToArray()) go.SendMessage("Start");
	}

	static void Button<T>(float y) where T : MonoBehaviour, new() {
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.position = new Vector3(1.6f, y, 0);
		go.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
		go.AddComponent<SpriteRenderer>();
		// Fills the sprite fields as the editor would.
		T script = go.AddComponent<T>();
		// T must declare public fields named spriteNormal and spriteHover; otherwise GetField
		// returns null and SetValue throws.
		typeof(T).GetField("spriteNormal").SetValue(script, normal);
		typeof(T).GetField("spriteHover").SetValue(script, hover);
	}

	static void Frame() {
		// In real time, so that the network thread's answer can arrive during a wait.
		Thread.Sleep(100);
		foreach (GameObject go in GameObject.all.ToArray()) go.SendMessage("Update");
		// The list then holds only the controls of this frame's OnGUI, which Print and Tap read.
		GUI.drawn.Clear();
		foreach (GameObject go in GameObject.all.ToArray()) go.SendMessage("OnGUI");
		// A level requested during the frame is loaded after it, so the next frame runs in the new
		// scene.
		if (Application.levelToLoad != null) Load(Application.levelToLoad);
	}

	static void Tap(string name) {
		GameObject go = GameObject.Find(name);
		int control = GUI.drawn.FindIndex(drawn => drawn.Key == "button " + name);
		Vector2 at;
		if (go != null && go.GetComponent<BoxCollider2D>() != null) {
			at = Camera.main.WorldToScreenPoint(go.transform.position);
		} else if (control >= 0) {
			Rect rect = GUI.drawn[control].Value;
			// GUI rects count y down from the top, while touches count up from the bottom. A rect
			// at (40, 1100) sized 320 by 80 is tapped at (200, 140) on the 1280-pixel screen.
			at = new Vector2(rect.x + rect.width / 2, Screen.height - rect.y - rect.height / 2);
		} else {
			Console.WriteLine("no object or button named " + name);
			return;
		}
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended }) {
			Input.touches = new[] { new Touch { phase = phase, position = at } };
			Frame();
		}
		Input.touches = new Touch[0];
	}

	static void Print() {
		Console.WriteLine("scene " + scene);
		foreach (GameObject go in GameObject.all) {
			SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
			if (renderer != null && renderer.enabled && renderer.sprite != null) Console.WriteLine("sprite " + go.name + " " + renderer.sprite.name);
		}
		foreach (var drawn in GUI.drawn) Console.WriteLine(drawn.Key);
	}
}

/*
 * Tests the game's scripts one object at a time with no frame loop. Each test builds just the
 * objects it needs, sends Start, Update and OnGUI itself, and checks Data, the saved profile, the
 * sprites and what GUI drew. The constructor runs before each test: it resets the shared static
 * engine and Data state and points HOME at a temporary folder, where saved profiles land on Unix.
 * Small helpers turn a world position or a drawn control into a one-frame touch. The network test
 * runs a RatingServer inside the process and waits for the game's network thread to post.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// Data and the engine's scene are static: the tests share one class, so they run one at a time.
public class GameTests {
	static readonly string home = Directory.CreateTempSubdirectory().FullName;
	static readonly Sprite hover = new Sprite();

	public GameTests() {
		Environment.SetEnvironmentVariable("HOME", home);
		GameObject.all.Clear();
		GUI.drawn.Clear();
		Input.touches = new Touch[0];
		Time.deltaTime = 0.1f;
		Application.levelToLoad = null;
		AudioSource.lastPlayed = null;
		Data.leadWindow = Data.optionWindow = Data.changeNameWindow = Data.changeNameWindowFirst = false;
		Data.gameWindow = Data.isSendRating = Data.isRotate = false;
		Data.ratingUrl = "http://127.0.0.1:1/";
		// A non-null player makes MainMenu.Start return at once, so tests of a first launch set it
		// to null.
		Data.player = new Profile();
		Data.sounds = new Sounds();
		// Camera.main looks up this name, and Tap uses it to place touches.
		new GameObject("Main Camera").AddComponent<Camera>();
	}

	/// <summary>
	/// At x 0, a world point (0, y) lands at screen (400, 640 + 128y), since the camera shows 5
	/// units above centre on 1280 pixels: y 2 gives (400, 896). Only spriteHover is set, so
	/// spriteNormal stays null.
	/// </summary>
	static GameObject Button<T>(float y = 0) where T : MonoBehaviour, new() {
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.position = new Vector3(0, y, 0);
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<SpriteRenderer>();
		typeof(T).GetField("spriteHover").SetValue(go.AddComponent<T>(), hover);
		go.SendMessage("Start");
		return go;
	}

	/// <summary>
	/// Plays one frame for a single object: Update with the touch, then OnGUI on a freshly cleared
	/// drawn list, then the finger is lifted so later calls see none.
	/// </summary>
	static void Touch(GameObject go, TouchPhase phase, Vector2 at) {
		Input.touches = new[] { new Touch { phase = phase, position = at } };
		go.SendMessage("Update");
		GUI.drawn.Clear();
		go.SendMessage("OnGUI");
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// The first OnGUI only finds where the control is drawn. The touch lands 1 pixel inside its
	/// top-left corner with y flipped, so a rect at (40, 1100) is touched at (41, 179), and Touch's
	/// own OnGUI then sees it.
	/// </summary>
	static void TapControl(GameObject go, string control) {
		go.SendMessage("OnGUI");
		Rect rect = GUI.drawn.Find(drawn => drawn.Key == control).Value;
		Touch(go, TouchPhase.Began, new Vector2(rect.x + 1, Screen.height - rect.y - 1));
	}

	static GameObject Menu() {
		GameObject menu = new GameObject("MainMenu");
		menu.AddComponent<MainMenu>();
		menu.SendMessage("Start");
		return menu;
	}

	/// <summary>
	/// Presses at the object's centre and never sends an Ended phase.
	/// </summary>
	static void Tap(GameObject go) {
		Touch(go, TouchPhase.Began, Camera.main.WorldToScreenPoint(go.transform.position));
	}

	[Fact]
	public void PlayLoadsGameWithClickAndShowsHoverUntilRelease() {
		GameObject play = Button<ButtonPlay>();
		Tap(play);
		Assert.Equal("Game", Application.levelToLoad);
		Assert.Equal("button", AudioSource.lastPlayed);
		Assert.Same(hover, play.GetComponent<SpriteRenderer>().sprite);
		Touch(play, TouchPhase.Ended, Camera.main.WorldToScreenPoint(play.transform.position));
		// Null, because Button leaves spriteNormal unset.
		Assert.Null(play.GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void LeadAndSettingsOpenTheirWindows() {
		Tap(Button<ButtonLead>(2));
		Assert.True(Data.leadWindow);
		Data.leadWindow = false;
		Tap(Button<ButtonSettings>(-2));
		Assert.True(Data.optionWindow);
	}

	[Fact]
	public void MenuButtonsAreInertWhileAWindowIsOpen() {
		// Two units apart, the default 1 by 1 boxes leave each tap point inside only one box.
		GameObject play = Button<ButtonPlay>(2), lead = Button<ButtonLead>(), settings = Button<ButtonSettings>(-2);
		Data.changeNameWindow = true;
		Tap(play);
		Tap(lead);
		Data.changeNameWindow = false;
		Data.leadWindow = true;
		Tap(settings);
		Assert.Null(Application.levelToLoad);
		Assert.False(Data.optionWindow);
		Data.leadWindow = false;
		Data.optionWindow = true;
		Tap(lead);
		Assert.False(Data.leadWindow);
		Assert.False(play.GetComponent<BoxCollider2D>().enabled);
	}

	[Fact]
	public void MenuOpensPauseAndResumeClosesIt() {
		GameObject menu = Button<ButtonMenu>(2), resume = Button<ButtonResume>(-2);
		resume.SendMessage("Update");
		Assert.False(resume.GetComponent<SpriteRenderer>().enabled);
		Tap(menu);
		Assert.True(Data.gameWindow);
		resume.SendMessage("Update");
		Assert.True(resume.GetComponent<SpriteRenderer>().enabled);
		Tap(resume);
		Assert.False(Data.gameWindow);
	}

	[Fact]
	public void ExitSavesFlagsRatingAndLoadsMenuTwoSecondsAfterFirstTap() {
		GameObject exit = Button<ButtonExit>();
		Data.player.name = "Exiter";
		Tap(exit);
		Assert.Null(Application.levelToLoad);
		Data.gameWindow = true;
		Tap(exit);
		Assert.Equal("Exiter", Profile.Load().name);
		Assert.True(Data.isSendRating && Data.leadWindow);
		Assert.Equal("MatchTron_goodbye", AudioSource.lastPlayed);
		// Neither 1.5 s nor the later 0.5 s alone reaches two seconds, but together they do, so
		// the final load shows the third tap did not restart the wait.
		Time.deltaTime = 1.5f;
		exit.SendMessage("Update");
		Time.deltaTime = 0.1f;
		Data.gameWindow = true;
		Tap(exit);
		Assert.Null(Application.levelToLoad);
		Time.deltaTime = 0.5f;
		exit.SendMessage("Update");
		Assert.Equal("main_menu", Application.levelToLoad);
	}

	[Fact]
	public void RotateSetsTheFlag() {
		Tap(Button<ButtonRotate>());
		Assert.True(Data.isRotate);
	}

	[Fact]
	public void RenameFromSettingsTurnsShortNameIntoPlayerAndSaves() {
		GameObject ok = Button<ButtonOkChangeName>();
		Data.changeNameWindow = Data.changeNameWindowFirst = true;
		Tap(ok);
		Assert.True(Data.changeNameWindow);
		Data.changeNameWindowFirst = false;
		Data.editName = "ab";
		Tap(ok);
		Assert.False(Data.changeNameWindow);
		Assert.Equal("Player", Profile.Load().name);
		Assert.True(Data.isSendRating);
	}

	[Fact]
	public void FirstLaunchNameIsKeptAndAnUnchangedNameIsNotResent() {
		GameObject ok = Button<ButtonOkChangeNameCenter>();
		Data.changeNameWindow = Data.changeNameWindowFirst = true;
		// The typed name equals the current one, so nothing should be resent.
		Data.player.name = Data.editName = "Anna";
		Tap(ok);
		Assert.False(Data.changeNameWindow);
		Assert.False(Data.isSendRating);
		Data.changeNameWindow = true;
		Data.editName = "Berta";
		Tap(ok);
		Assert.Equal("Berta", Profile.Load().name);
		Assert.True(Data.isSendRating);
	}

	[Fact]
	public void FlyTextFadesInAndIsGoneAfterOneSecond() {
		GameObject go = new GameObject("fly");
		FlyText fly = go.AddComponent<FlyText>();
		fly.text = "+10";
		// 0.25 s gives alpha 0.5. Another 0.8 s passes the one-second life, and the object is
		// destroyed.
		Time.deltaTime = 0.25f;
		go.SendMessage("Update");
		Assert.Equal(0.5f, fly.alpha);
		go.SendMessage("OnGUI");
		Assert.Equal("label +10", GUI.drawn[0].Key);
		Time.deltaTime = 0.8f;
		go.SendMessage("Update");
		Assert.Null(GameObject.Find("fly"));
	}

	[Fact]
	public void FrameStandsOnColorFourBoxPlusDrag() {
		GameObject touch = new GameObject("touch");
		touch.AddComponent<GameTouch>();
		GameObject frame = new GameObject("Frame");
		frame.AddComponent<Frame>();
		frame.SendMessage("Start");
		GameObject other = new GameObject("box"), target = new GameObject("box");
		other.AddComponent<Box>().color = 1;
		target.AddComponent<Box>().color = 4;
		target.transform.position = new Vector3(1, 2, 0);
		Data.map[0, 0] = other;
		Data.map[3, 5] = target;
		try {
			// Began at (100, 100) records the start. Moved at (164, 36) then leaves deltaPos at
			// (64, -64), which is half a world unit each way at 128 pixels per unit.
			Touch(touch, TouchPhase.Began, new Vector2(100, 100));
			Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(164, 36) } };
			touch.SendMessage("Update");
			frame.SendMessage("Update");
			Assert.Equal(3f, frame.transform.position.x);
			Assert.Equal(0f, frame.transform.position.y);
		} finally {
			// Data.map is static, so the boxes are removed for later tests even when an assert
			// fails.
			Data.map[0, 0] = Data.map[3, 5] = null;
		}
	}

	[Fact]
	public void TablesAreReadFromResources() {
		Data.LoadLevels();
		Assert.Equal(1000UL, Data.levels[0]);
		File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "mult.txt"), "1.5\n2.25\n");
		Data.LoadMulty();
		Assert.Equal(new[] { 1.05f, 2.25f }, Data.multy);
	}

	[Fact]
	public void FirstLaunchAsksForANameAndSavesTheTypedOne() {
		// With no saved file, Profile.Load gives an empty name, and a null player makes Start run
		// the full first launch.
		File.Delete(Path.Combine(Application.persistentDataPath, "profile.txt"));
		Data.player = null;
		GameObject menu = Menu();
		Assert.True(Data.changeNameWindow && Data.changeNameWindowFirst);
		Data.editName = "";
		// The backspace removes the x, so the field ends as "Anna".
		Input.inputString = "Annx\ba";
		menu.SendMessage("OnGUI");
		Input.inputString = "";
		Tap(Button<ButtonOkChangeNameCenter>());
		Assert.Equal("Anna", Profile.Load().name);
		Menu();
		Assert.Equal("Anna", Data.player.name);
	}

	[Fact]
	public void LeaderboardShowsRatingRowsAndCloses() {
		// The empty row is skipped as a gap from the parser, and the place key puts "12. " before
		// Bob.
		Data.new_rating = new List<Dictionary<string, string>> {
			new Dictionary<string, string> { { "name", "Ann" }, { "flag", "0" }, { "score", "90" } },
			new Dictionary<string, string>(),
			new Dictionary<string, string> { { "place", "12" }, { "name", "Bob" }, { "score", "5" } } };
		Data.leadWindow = true;
		GameObject menu = Menu();
		TapControl(menu, "button Close");
		// Only the second draw, made inside Touch, is left in drawn, so each control appears once.
		Assert.Equal(new[] { "label Ann 90", "label 12. Bob 5", "button Close" }, GUI.drawn.ConvertAll(drawn => drawn.Key));
		Assert.False(Data.leadWindow);
	}

	[Fact]
	public void OptionsNameOpensRenameWithCurrentName() {
		Data.player.name = "Carl";
		Data.optionWindow = true;
		TapControl(Menu(), "button Name");
		Assert.True(Data.changeNameWindow);
		Assert.False(Data.changeNameWindowFirst || Data.optionWindow);
		Assert.Equal("Carl", Data.editName);
	}

	[Fact]
	public void NetworkThreadSendsRatingAndTakesTheBoardBestFirst() {
		new RatingServer().Start("http://127.0.0.1:5081/");
		Data.ratingUrl = "http://127.0.0.1:5081/";
		Data.player = new Profile { uid = "ann", name = "Ann", score = 90 };
		// Posted on the test thread, so ann's 90 is on the board before the network thread sends
		// zoe's 120.
		Data.SendRating();
		Data.player = new Profile { uid = "zoe", name = "Zoë", score = 120 };
		Data.isSendRating = true;
		Data.InitNetGame();
		// Waits up to 100 times 0.1 s for the network thread to clear the flag.
		for (int i = 0; i < 100 && Data.isSendRating; i++) Thread.Sleep(100);
		Assert.False(Data.isSendRating);
		Assert.Equal(new[] { "Zoë", "Ann" }, Data.new_rating.Where(row => row.Count > 0).Take(2).Select(row => row["name"]));
		Assert.Equal(120, Data.maxScores);
		// Ten uids scoring 200 to 209 rank above zoe and ann, putting ann twelfth and outside the
		// top ten, so the server appends her row with place "12".
		for (int i = 0; i < 10; i++) {
			Data.player = new Profile { uid = "top" + i, name = "Top", score = 200 + i };
			Data.SendRating();
		}
		Data.player = new Profile { uid = "ann", name = "Ann", score = 90 };
		Data.SendRating();
		Assert.Equal("12", Data.new_rating.Last(row => row.Count > 0)["place"]);
		Assert.Equal(90, Data.maxScores);
	}
}

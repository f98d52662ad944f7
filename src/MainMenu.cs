using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start, in the main_menu scene: creates the shared objects on the first launch and draws the
/// windows that the Data flags open.
/// </summary>
public class MainMenu : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Data outlives the scene, so a return to the menu keeps what the first launch made.
		if (Data.player != null) return;
		Data.player = Profile.Load();
		Data.sounds = new Sounds();
		Data.LoadLevels();
		Data.LoadMulty();
		Data.InitNetGame();
		if (Data.player.name == string.Empty) {
			Data.changeNameWindow = true;
			Data.changeNameWindowFirst = true;
		}
	}
	
	// Controls stand on the left half; the sprite buttons stand on the right.
	void OnGUI () {
		if (!Data.lockNewRating) Data.rating = Data.new_rating;
		if (Data.leadWindow) {
			GUIStyle style = Res.GetFontStyle(24, Color.white, false, TextAnchor.MiddleCenter);
			float y = 100;
			foreach (Dictionary<string, string> row in Data.rating) {
				// The parser leaves empty pieces between the rows.
				if (row.Count == 0) continue;
				string place = row.ContainsKey("place") ? row["place"] + ". " : "";
				GUI.Label(new Rect(40, y += 50, 320, 50), place + row["name"] + " " + row["score"], style);
			}
			if (GUI.Button(new Rect(40, 1100, 320, 80), "Close")) Data.leadWindow = false;
		}
		if (Data.optionWindow) {
			if (GUI.Button(new Rect(40, 400, 320, 80), "Name")) {
				Data.optionWindow = false;
				Data.editName = Data.player.name;
				Data.changeNameWindow = true;
				Data.changeNameWindowFirst = false;
			}
			if (GUI.Button(new Rect(40, 1100, 320, 80), "Close")) Data.optionWindow = false;
		}
		if (Data.changeNameWindow) Data.editName = GUI.TextField(new Rect(40, 400, 320, 80), Data.editName);
	}
}

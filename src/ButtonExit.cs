/*
 * Shows an exit control while the in-game window or exit flag is set. A touch starting on it saves
 * the player, raises the leaderboard and rating flags, pauses play and plays two sounds. After a
 * two-second countdown it loads the main_menu scene.
 */
using System;
using UnityEngine;

public class ButtonExit : MonoBehaviour {
	
	public Sprite spriteNormal;
	public Sprite spriteHover;

	/// <summary>
	/// Seconds left before the scene change. 0 means no exit is pending; while it is positive,
	/// Update ignores every touch.
	/// </summary>
	float timeExit = 0;

	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().enabled = false;
		GetComponent<SpriteRenderer>().sprite  = spriteNormal;
		Debug.Log("name = "+gameObject.name);
	}
	
	// Update is called once per frame
	void Update () {
		if (timeExit > 0) {
			timeExit -= Time.deltaTime;
			if (timeExit <= 0) {
				Application.LoadLevel("main_menu");
			}
			return;
		}
		if (Data.gameWindow || Data.exitGame) {
			GetComponent<SpriteRenderer>().enabled = true;
		} else {
			GetComponent<SpriteRenderer>().enabled = false;
			return;
		}
		for ( int i = 0; i < Input.touchCount; i++ ) {
			Touch touch = Input.GetTouch(i);
			RaycastHit2D hitInformation = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero );
			if (hitInformation) {
				// Matching is by object name, so any collider that shares this name also triggers
				// the exit.
				if (hitInformation.collider.name == gameObject.name) {
					if (touch.phase.Equals(TouchPhase.Began)) {									
						ExitGame();
						GetComponent<SpriteRenderer>().sprite = spriteHover;
					} else if (touch.phase.Equals(TouchPhase.Ended) || touch.phase.Equals(TouchPhase.Moved)) {
						GetComponent<SpriteRenderer>().sprite = spriteNormal;
					}
				}
			}
		}
	}
	void ExitGame() {
		Data.player.Save();
		Data.gameWindow = false;
		Data.isSendRating = true;
		Data.leadWindow = true;
		Data.mode = EGameMode.pause;
		Data.sounds.Play("button");
		Data.sounds.Play("MatchTron_goodbye");
		timeExit = 2f;
	}
	void OnGUI() {
		
	}
}

/*
 * Starts play by playing the button sound and loading the Game scene when a touch begins on this
 * object. While the leaderboard, options or name-change window is open, its collider is off and
 * its sprite is reset, so it neither reacts nor catches raycasts.
 */
using System;
using UnityEngine;

public class ButtonPlay : MonoBehaviour {
	
	public Sprite spriteNormal;
	public Sprite spriteHover;
	
	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().sprite  = spriteNormal;
	}
	
	// Update is called once per frame
	void Update () {
		if (Data.leadWindow || Data.optionWindow || Data.changeNameWindow) {
			collider2D.enabled = false;
			GetComponent<SpriteRenderer>().sprite = spriteNormal;
		} else {
			collider2D.enabled = true;
		}
		// This checks the same flags as above; returning skips the touch scan entirely while any
		// window is open.
		if (Data.leadWindow || Data.optionWindow || Data.changeNameWindow) return;
		for ( int i = 0; i < Input.touchCount; i++ ) {
			Touch touch = Input.GetTouch(i);
			RaycastHit2D hitInformation = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero );
			if (hitInformation) {
				if (hitInformation.collider.name == gameObject.name) {
					if (touch.phase.Equals(TouchPhase.Began)) {
						GetComponent<SpriteRenderer>().sprite = spriteHover;
						Data.sounds.Play("button");
						Application.LoadLevel("Game");
					} else if (touch.phase.Equals(TouchPhase.Ended) || touch.phase.Equals(TouchPhase.Moved)) {
						GetComponent<SpriteRenderer>().sprite = spriteNormal;
					}
				}
			}
		}
	}
	void OnGUI() {
		
	}
}

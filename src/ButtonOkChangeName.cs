/*
 * Confirms the name-change window in its non-first-time form. It is shown and hit-testable only
 * while changeNameWindow is set and changeNameWindowFirst is clear. A touch starting on it commits
 * the edited name through Data.SetNewName, closes the window and plays the button sound.
 */
using System;
using UnityEngine;

public class ButtonOkChangeName : MonoBehaviour {
	
	public Sprite spriteNormal;
	public Sprite spriteHover;

	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().enabled = false;
		GetComponent<SpriteRenderer>().sprite = spriteNormal;
	}
	
	// Update is called once per frame
	void Update () {
		// This is the complement of the Center variant's condition, so exactly one of the two
		// confirm controls is live while the window is open.
		if (Data.changeNameWindow && !Data.changeNameWindowFirst) {
			GetComponent<SpriteRenderer>().enabled = true;
			collider2D.enabled = true;
		} else {
			GetComponent<SpriteRenderer>().enabled = false;
			collider2D.enabled = false;
			GetComponent<SpriteRenderer>().sprite = spriteNormal;
			return;
		}
		for ( int i = 0; i < Input.touchCount; i++ ) {
			Touch touch = Input.GetTouch(i);
			RaycastHit2D hitInformation = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero );
			if (hitInformation) {
				if (hitInformation.collider.name == gameObject.name) {
					if (touch.phase.Equals(TouchPhase.Began)) {						
						GetComponent<SpriteRenderer>().sprite = spriteHover;
						Data.SetNewName();
						Data.changeNameWindow = false;
						Data.sounds.Play("button");
					} else if (touch.phase.Equals(TouchPhase.Ended) || touch.phase.Equals(TouchPhase.Moved)) {
						GetComponent<SpriteRenderer>().sprite = spriteNormal;
					}
				}
			}
		}
	}
}

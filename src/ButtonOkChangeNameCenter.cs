/*
 * Confirms the name-change window when it opens as the first-time prompt. It is visible and
 * hit-testable only while changeNameWindow and changeNameWindowFirst are both set. A touch
 * starting on it commits the edited name via Data.SetNewName and closes the window, with no sound.
 */
using System;
using UnityEngine;

public class ButtonOkChangeNameCenter : MonoBehaviour {
	
	public Sprite spriteNormal;
	public Sprite spriteHover;

	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().enabled = false;
		GetComponent<SpriteRenderer>().sprite = spriteNormal;
	}
	
	// Update is called once per frame
	void Update () {
		if (Data.changeNameWindow && Data.changeNameWindowFirst) {
			GetComponent<SpriteRenderer>().enabled = true;
			collider2D.enabled = true;
		} else {
			GetComponent<SpriteRenderer>().enabled = false;
			collider2D.enabled = false;
			// Resetting to the normal sprite here means the window does not reopen still showing
			// the hover sprite.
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
					} else if (touch.phase.Equals(TouchPhase.Ended) || touch.phase.Equals(TouchPhase.Moved)) {
						GetComponent<SpriteRenderer>().sprite = spriteNormal;
					}
				}
			}
		}
	}
}

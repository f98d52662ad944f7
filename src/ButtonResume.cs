/*
 * Closes the in-game window. It is visible only while Data.gameWindow is set, and a touch starting
 * on it clears that flag and plays the button sound. On the next frame it hides itself again and
 * resets to its normal sprite.
 */
using System;
using UnityEngine;

public class ButtonResume : MonoBehaviour {
	
	public Sprite spriteNormal;
	public Sprite spriteHover;
	
	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().sprite  = spriteNormal;
		Debug.Log("name = "+gameObject.name);
	}
	
	// Update is called once per frame
	void Update () {
		if (Data.gameWindow) {
			GetComponent<SpriteRenderer>().enabled = true;
		} else {
			// Only the renderer is hidden, not the collider; the early return is what stops
			// touches on it while the window is closed.
			GetComponent<SpriteRenderer>().enabled = false;
			GetComponent<SpriteRenderer>().sprite = spriteNormal;
			return;
		}
		for ( int i = 0; i < Input.touchCount; i++ ) {
			Touch touch = Input.GetTouch(i);
			RaycastHit2D hitInformation = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero );
			if (hitInformation) {
				if (hitInformation.collider.name == gameObject.name) {
					if (touch.phase.Equals(TouchPhase.Began)) {
						Data.gameWindow = false;
						GetComponent<SpriteRenderer>().sprite = spriteHover;
						Data.sounds.Play("button");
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

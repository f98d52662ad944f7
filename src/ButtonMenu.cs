/*
 * Opens the in-game window by setting Data.gameWindow when a touch begins on an object with this
 * name. Unlike the play, leaderboard and settings buttons, it has no window checks. It shows the
 * hover sprite until the touch moves or ends.
 */
using System;
using UnityEngine;

public class ButtonMenu : MonoBehaviour {
	
	public Sprite spriteNormal;
	public Sprite spriteHover;
	
	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().sprite  = spriteNormal;
		Debug.Log("name = "+gameObject.name);
	}
	
	// Update is called once per frame
	void Update () {
		for ( int i = 0; i < Input.touchCount; i++ ) {
			Touch touch = Input.GetTouch(i);
			// A zero-length ray returns the collider lying under the touch point.
			RaycastHit2D hitInformation = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero );
			if (hitInformation) {
				if (hitInformation.collider.name == gameObject.name) {
					if (touch.phase.Equals(TouchPhase.Began)) {						
						Data.gameWindow = true;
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

/*
 * Opens the leaderboard window when a touch begins on this object. While the leaderboard, options
 * or name-change window is open, it goes inert and shows its normal sprite.
 */
using System;
using UnityEngine;

public class ButtonLead : MonoBehaviour {
	
	public Sprite spriteNormal;
	public Sprite spriteHover;
	
	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().sprite  = spriteNormal;
	}
	
	// Update is called once per frame
	void Update () {
		if (Data.leadWindow || Data.optionWindow || Data.changeNameWindow) {
			// Turning the collider off keeps the zero-length raycasts of other controls from
			// hitting this object while a window covers it.
			collider2D.enabled = false;
			GetComponent<SpriteRenderer>().sprite = spriteNormal;
		} else {
			collider2D.enabled = true;
		}
		if (Data.leadWindow || Data.optionWindow || Data.changeNameWindow) return;
		for ( int i = 0; i < Input.touchCount; i++ ) {
			Touch touch = Input.GetTouch(i);
			RaycastHit2D hitInformation = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero );
			if (hitInformation) {
				if (hitInformation.collider.name == gameObject.name) {
					// Only the first frame of a touch acts; a stationary touch changes nothing.
					if (touch.phase.Equals(TouchPhase.Began)) {				
						GetComponent<SpriteRenderer>().sprite = spriteHover;
						Data.leadWindow = true;
						Data.sounds.Play("button");						
					} else if (touch.phase.Equals(TouchPhase.Ended) || touch.phase.Equals(TouchPhase.Moved)) {
						GetComponent<SpriteRenderer>().sprite = spriteNormal;
					}
				}
			}
		}
	}
}

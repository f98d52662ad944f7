/*
 * Requests a rotation by setting Data.isRotate when a touch begins on this object, then swaps to
 * the hover sprite and plays the button sound. It has no window checks, so it reacts whenever it
 * is hit.
 */
using System;
using UnityEngine;

public class ButtonRotate : MonoBehaviour {
	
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
			RaycastHit2D hitInformation = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero );
			if (hitInformation) {
				if (hitInformation.collider.name == gameObject.name) {
					if (touch.phase.Equals(TouchPhase.Began)) {
						// This only sets the flag; nothing here clears it.
						Data.isRotate = true;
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

using UnityEngine;

/// <summary>
/// Sits on the object named "touch"; deltaPos is the current one-finger drag in pixels, zero when
/// no finger is down.
/// </summary>
public class GameTouch : MonoBehaviour {
	
	public Vector2 deltaPos;
	Vector2 startPos;
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount != 1) {
			deltaPos = Vector2.zero;
			return;
		}
		Touch touch = Input.GetTouch(0);
		if (touch.phase.Equals(TouchPhase.Began)) startPos = touch.position;
		deltaPos = touch.phase.Equals(TouchPhase.Ended) ? Vector2.zero : touch.position - startPos;
	}
}

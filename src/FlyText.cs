using UnityEngine;

/// <summary>
/// Floating text that rises and fades in then out over one second, then destroys itself.
/// </summary>
public class FlyText : MonoBehaviour {
	
	public GUISkin skin;
	public string text;
	public float time;
	public float alpha;
	public float offset;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		offset += Time.deltaTime*0.5f;
		time += Time.deltaTime;
		// Alpha climbs 0→1 over the first 0.5 s and falls back to 0 by 1 s; at 0.25 s it is 0.5.
		if (time < 0.5f) alpha = time*2;
		else alpha = 1f - (time - 0.5f)*2;
		if (time > 1f) Destroy(gameObject);
	}
    void OnGUI() {
		
		GUI.skin = skin;		
		GUI.color = new Color(1, 1, 1, alpha);
		GameObject mainCamera = GameObject.Find("Main Camera");
		// GUI y grows downward and screen y upward, hence Screen.height - y below.
		Vector3 screenPos = mainCamera.camera.WorldToScreenPoint(transform.position + new Vector3(0, offset, 0));
		// Sizes scale against a 1280 px tall reference; at 1280 px tall the font is 20.
		float scaleY = Screen.height/1280f;
		int fontSize = (int)(20*scaleY);
		float height = 50*scaleY;
		GUI.Label(new Rect(screenPos.x-Screen.width/4, Screen.height - screenPos.y-height/2f, Screen.width/2, height), text, Res.GetFontStyle(fontSize, Color.white, false, TextAnchor.MiddleCenter));
		GUI.color = new Color(1, 1, 1, 1);
	}
}

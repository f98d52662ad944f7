/*
 * Each frame moves this object onto the last Data.map cell whose Box color is 4, offset by the
 * GameTouch deltaPos divided by 32. If no cell matches, it stays put.
 */
using UnityEngine;

public class Frame : MonoBehaviour {
	
	private GameTouch touch;
	
	// Use this for initialization
	void Start () {
		touch = GameObject.Find("touch").GetComponent<GameTouch>();
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < Data.sizeX; i++) {
			for (int j = 0; j < Data.sizeY; j++) {
				if (Data.map[i, j] != null) {
					if (Data.map[i, j].GetComponent<Box>().color == 4) {
						transform.position = Data.map[i, j].transform.position + new Vector3(touch.deltaPos.x/32, touch.deltaPos.y/32, 0f);
					}
				}
			}
		}
	}
}

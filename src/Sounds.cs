using UnityEngine;

/// <summary>
/// Plays the sound clips kept in Resources.
/// </summary>
public class Sounds {
	public void Play(string name) {
		AudioSource.PlayClipAtPoint(Resources.Load(name) as AudioClip, Vector3.zero);
	}
}

using UnityEngine;

/// <summary>
/// A box on the board, kept in Data.map.
/// </summary>
public class Box : MonoBehaviour {
	public int color;
}

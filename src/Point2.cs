/*
 * Mutable pair of integer coordinates, defaulting to zero.
 */
using UnityEngine;

public class Point2 {
	public int x;
	public int y;
	
	public Point2() {
		x = 0;
		y = 0;
	}
	
	public Point2(int inX, int inY) {
		x = inX;
		y = inY;
	}
}

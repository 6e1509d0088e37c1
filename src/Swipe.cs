/*
 * Stores the swipe direction as flags, and Update resets it to None.
 */
using UnityEngine;

public class Swipe {

	Vector3 mousePosition;
	Vector2 touchPosition;
	float swipeResistanceX = 50f;
	
	public SwipeDirection Direction { get; set; }

	public void Update () 
	{
		//Reset swipe
		Direction = SwipeDirection.None;
	}

	public bool IsSwiping (SwipeDirection dir) 
	{
		// True only when every flag in dir is set.
		return (Direction & dir) == dir;
	}

}

/*
 * Adds per-touch gesture tracking, such as timing, tap counting and the last swipe, on top of
 * BaseFinger.
 */
using UnityEngine;


namespace HedgehogTeam.EasyTouch{
	public class Finger:BaseFinger{
		public float	startTimeAction;

		public Vector2 	oldPosition;
		public int		tapCount;

		public TouchPhase		phase;
		public EasyTouch.GestureType gesture;
		public EasyTouch.SwipeDirection oldSwipeType;
	}
}

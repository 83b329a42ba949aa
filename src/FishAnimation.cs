/*
 * Moves this object in an endless loop of four linear 4-second tweens, each starting the next from
 * its completion callback. It moves left twice, then right twice, and mirrors the horizontal scale
 * to face the way it swims. The offsets add up to zero on both axes, so each cycle returns it to
 * where it began.
 */
using UnityEngine;

public class FishAnimation : MonoBehaviour {

	#region FUNCIONS PADRÓ

	// Use this for initialization
	void Start () 
	{
		// The loop starts here and never stops.
		MoveToLeft1();
	}

	#endregion


	#region FUNCTIONS

		private void MoveToLeft1()
		{
			// Scale x of 1 faces left; MoveToLeft2 keeps this facing.
			gameObject.transform.localScale=new Vector3(1f,1f,1f);

			// This is a static setting, so it also changes the default ease for other tweens made
			// after this.
			Go.defaultEaseType=GoEaseType.Linear;
			// Targets are offsets from the position at call time: -17 x and +2 y here.
			Go.addTween (new GoTween (transform,4f, new GoTweenConfig().localPosition(new Vector3(transform.localPosition.x-17f,transform.localPosition.y+2f,transform.localPosition.z), false), _tween => MoveToLeft2()));
		}

		private void MoveToLeft2()
		{
			Go.defaultEaseType=GoEaseType.Linear;
			// Second leg left: -20 x and -5 y, so the left half totals -37 x and -3 y.
			Go.addTween (new GoTween (transform,4f, new GoTweenConfig().localPosition(new Vector3(transform.localPosition.x-20f,transform.localPosition.y-5f,transform.localPosition.z), false), _tween => MoveToRight1()));
		}

		private void MoveToRight1()
		{
			// A negative scale x mirrors the sprite so it faces right.
			gameObject.transform.localScale=new Vector3(-1f,1f,1f);

			Go.defaultEaseType=GoEaseType.Linear;
			// +20 x and -2 y.
			Go.addTween (new GoTween (transform,4f, new GoTweenConfig().localPosition(new Vector3(transform.localPosition.x+20f,transform.localPosition.y-2f,transform.localPosition.z), false), _tween => MoveToRight2()));
		}
		
		private void MoveToRight2()
		{
			Go.defaultEaseType=GoEaseType.Linear;
			// +17 x and +5 y, so the right half totals +37 x and +3 y, which cancels the left
			// half. It then loops back to MoveToLeft1.
			Go.addTween (new GoTween (transform,4f, new GoTweenConfig().localPosition(new Vector3(transform.localPosition.x+17f,transform.localPosition.y+5f,transform.localPosition.z), false), _tween => MoveToLeft1()));
		}

	#endregion

}

/*
 * Moves this object's local position to one of a set of preset points with iTween, then can
 * deactivate the object. A zero delay starts the tween at once and deactivates it through iTween's
 * "disable" oncomplete message. Any other delay, or any call with a callback, runs a coroutine
 * that waits the delay plus the tween time before acting.
 */
using System.Collections;
using UnityEngine;

public class AnimateTweenUsingPositionArray : MonoBehaviour
{
	public Vector3[] positionTarget;
	public float time = 0.7f;
	public iTween.EaseType easetype = iTween.EaseType.linear;

	public void MoveToPostion (int i, bool shouldDisableAfterFinish, float delay)
	{		
		// An index at or past positionTarget.Length is ignored, so no tween starts.
		if (i < positionTarget.Length) {
			if (delay == 0)
				startWithoutDelay (i, shouldDisableAfterFinish);
			else
				StartCoroutine (startAfterDelay(i, shouldDisableAfterFinish, delay, delegate {}));
		}
	}

	public void MoveToPostion (int i, bool shouldDisableAfterFinish, float delay, System.Action onComplete)
	{		
		// Even a zero delay goes through the coroutine here, so onComplete runs only after the
		// tween time has elapsed.
		if (i < positionTarget.Length) {			
			StartCoroutine (startAfterDelay (i, shouldDisableAfterFinish, delay, onComplete));
		}
	}


	IEnumerator startAfterDelay (int i, bool shouldDisable, float delay, System.Action onComplete)
	{
		yield return new WaitForSeconds (delay);
		// Stopping first makes the new move replace any tween still running on this object.
		iTween.Stop (gameObject);
		iTween.MoveTo (gameObject, iTween.Hash ("position", positionTarget[i], "time", time, "islocal", true, "easetype", easetype));

		yield return new WaitForSeconds (time);
		onComplete ();
		if (shouldDisable) {
			gameObject.SetActive (false);
		}
	}

	void startWithoutDelay (int i, bool shouldDisable)
	{		
		iTween.Stop (gameObject);
		if (shouldDisable) {
			iTween.MoveTo (gameObject, iTween.Hash ("position", positionTarget[i], "time", time, "islocal", true, "easetype", easetype, "oncomplete", "disable"));
		} else {
		
			iTween.MoveTo (gameObject, iTween.Hash ("position", positionTarget[i], "time", time, "islocal", true, "easetype", easetype));
		}
	}


	void disable ()
	{
		gameObject.SetActive (false);
	}

}

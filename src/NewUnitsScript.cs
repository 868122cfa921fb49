/*
 * Shows a new-unit banner: it points an arrow left or right according to NEW_UNIT_DIRECTION, shows
 * the unit name, slides the camera in and pauses the game. On confirmation it resumes, slides the
 * camera away and deactivates itself.
 */
using UnityEngine;

public class NewUnitsScript : MonoBehaviour
{
	public TextMesh newUnitName;
	public GameObject cam;

	public GameObject leftArrow,rightArrow;

	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnEnable ()
	{		
		if (Constants.NEW_UNIT_DIRECTION == 2) {
			leftArrow.SetActive(true);
			rightArrow.SetActive(false);
			// Cancelling first keeps repeated enables from stacking ping-pong tweens on the arrow.
			LeanTween.cancel (leftArrow);
			LeanTween.moveLocalX (leftArrow, - 230f, 0.3f).setLoopPingPong ().setUseEstimatedTime (true);
		} else if (Constants.NEW_UNIT_DIRECTION == 1) {
			leftArrow.SetActive(false);
			rightArrow.SetActive(true);
			LeanTween.cancel (rightArrow);
			LeanTween.moveLocalX (rightArrow, -570f, 0.3f).setLoopPingPong ().setUseEstimatedTime (true);
		}
		newUnitName.text = Constants.NEW_UNIT_NAME.ToString();
		// Estimated-time tweens run on real time, so they keep moving even when time scale is
		// zero.
		LeanTween.moveLocalY (cam, 273f, 1.5f).setUseEstimatedTime (true);
		Methods.pauseGame ();
	}

	void onYes ()
	{
		Methods.resumeGame ();
		LeanTween.moveLocalY (cam, -500f, 1.5f).setUseEstimatedTime (true).setOnComplete (delegate {
			ontweenDone ();
		});
	}

	void ontweenDone ()
	{
		gameObject.SetActive (false);
	}

}

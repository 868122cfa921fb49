using UnityEngine;

/// <summary>
/// Slides the level-up pop-up in on enable. OnYes resumes the game, slides it to index 1, then
/// turns it off.
/// </summary>
public class LevelUpScript : MonoBehaviour
{
	private AnimateTweenUsingPositionArray tweenObject;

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
		tweenObject = gameObject.GetComponent<AnimateTweenUsingPositionArray> ();
		tweenObject.MoveToPostion (0, false, 0f);
	}

	void OnYes ()
	{
		Methods.resumeGame ();
		tweenObject.MoveToPostion (1, true, 0f);
	}
}

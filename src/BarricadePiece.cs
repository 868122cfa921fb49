/*
 * Records a barricade piece's local pose on Awake. throwPiece frees the piece's rigidbody, pushes
 * it randomly and hides it after RECYCLE_TIME seconds. reset restores the pose, and Animating
 * stays true until reset.
 */
using UnityEngine;

public class BarricadePiece : MonoBehaviour {

	const float RECYCLE_TIME = 1;
	
	private Vector3 StartingPosition;
	private Vector3 StartingRotation;
	private bool isAnimating;
	
	void Awake()
	{
		StartingPosition = transform.localPosition;
		StartingRotation = transform.localEulerAngles;
	}
	
	public void reset()
	{
		transform.localPosition = 	StartingPosition;
		transform.localEulerAngles = StartingRotation;
		isAnimating = false;
		gameObject.SetActive(true);
	}

	public void throwPiece()
	{
		isAnimating = true;
		GetComponent<Rigidbody>().isKinematic = false;
		
		// Integer Random.Range excludes its maximum, so the X and Y forces span -200 to 180 and Z
		// spans 100 to 180.
		float addX = Random.Range(-10, 10) * 20;
		float addY = Random.Range(-10, 10) * 20;
		float addZ = Random.Range(5, 10) * 20;
		
		Vector3 force = new Vector3(addX, addY, addZ);
		
		GetComponent<Rigidbody>().AddForce(force);
			
		Invoke("recycle", RECYCLE_TIME);
	}
	
	public void recycle()
	{
		GetComponent<Rigidbody>().isKinematic = true;
		gameObject.SetActive(false);
	}

	
	public bool Animating
	{
		get
		{
			return isAnimating;
		}
	}
}

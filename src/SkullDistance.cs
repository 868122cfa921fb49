/*
 * Shows an off-screen indicator for one enemy, checked every frame until the coroutine is stopped.
 * While the enemy's renderer is not visible, it pins the sprite at x -290 or 290 and mirrors it
 * toward the side where the enemy lies relative to the player. Otherwise it hides the sprite with
 * zero scale.
 */
using UnityEngine;
using System.Collections;

public class SkullDistance : MonoBehaviour {

	private const float LEFT_X = -290f;
	private const float RIGHT_X = 290f;

	public tk2dSprite skull;
	Transform enemy,player;
	Renderer enemyRenderer;

	bool canProcess = false;

	public void launchSkull(Transform pt,Transform et,Renderer er){

		player = pt;
		enemy = et;
		enemyRenderer = er;
		transform.localScale = Vector3.zero;
		StartCoroutine ("skullRoutine");

	}

	IEnumerator skullRoutine(){

		while (true) {

			
			if (!enemyRenderer.isVisible) {
				float dir = getDirection ();
				if (dir == -1) {
					Debug.Log ("Left");
					setLeft ();
				} else {
					Debug.Log ("Right");
					setRight ();
				}
			} else {
				transform.localScale = Vector3.zero;
			}

			yield return null;
		}
	}

	float getDirection(){


		// Places the enemy in the player's local space; an x of exactly zero counts as right.
		if (player.InverseTransformPoint (enemy.position).x < 0) {
			//left
			return -1;
		} else {
			//right
			return 1;
		}

	}




	void setLeft(){
	
		Vector3 v = transform.localPosition;

		transform.localPosition = new Vector3 (LEFT_X, v.y, v.z);
		transform.localScale	= new Vector3 (-1f, 1f, 1f);

	}

	void setRight(){


		Vector3 v = transform.localPosition;

		transform.localPosition = new Vector3 (RIGHT_X, v.y, v.z);
		transform.localScale	= new Vector3 (1f, 1f, 1f);
	}





}

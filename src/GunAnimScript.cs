/*
 * Recoil tweens for gun models. Each Call moves a target along local Z and, on completion, tweens
 * it back over 0.15 seconds: Gun1 goes to -0.0377 and back to 0, Gun2 goes to 1.85 and back to
 * 1.9, and Gun4 moves this object to -0.07259 and back to -0.07119.
 */
using UnityEngine;

public class GunAnimScript : MonoBehaviour {
	public GameObject Gun1Parent;
	public GameObject Gun2Parent;
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Gun1Call()
    {
		LeanTween.moveLocalZ(Gun1Parent, -0.0377f, 0.35f).setOnComplete(Gun1Done);
    }
	void Gun1Done()
    {
	LeanTween.moveLocalZ(Gun1Parent,0,0.15f);
    }
    public void Gun2Call()
    { 
        LeanTween.moveLocalZ(Gun2Parent, 1.85f, 0.13f).setOnComplete(Gun2Done);
    }
    void Gun2Done()
    {
        LeanTween.moveLocalZ(Gun2Parent, 1.9f, 0.15f);
    }



	public void Gun4Call()
    {
        LeanTween.moveLocalZ(gameObject, -0.07259f, 0.35f).setOnComplete(Gun4Done);
    }

    void Gun4Done()
    {
        LeanTween.moveLocalZ(gameObject, -0.07119f, 0.15f);
    }
}

/*
 * Shrinks its object from full size along animationCurve over duration seconds each time it is
 * enabled, then calls this.Recycle().
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Explosion : MonoBehaviour {

    public AnimationCurve animationCurve;
    public float duration;

    void OnEnable()
    {
        StartCoroutine(Shrink());


    }
    IEnumerator Shrink()
    {

        transform.localScale = Vector3.one;

        float elapsed = 0f;
        while (elapsed < duration)
        {
            // Scale is 1 minus the curve value. A curve value of 0.25 at half time gives scale
            // 0.75. If duration is 0 or less, the loop is skipped and the object recycles at once.
            float scale = 1f - animationCurve.Evaluate(elapsed / duration);
            transform.localScale = new Vector3(scale, scale, scale);
            elapsed += Time.deltaTime;
            yield return null;
        }
        this.Recycle();
    }
}

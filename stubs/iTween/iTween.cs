// Stand-in for the iTween library: a component that moves its GameObject to a position over time, then removes itself.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear
    }

    private static List<iTween> live = new List<iTween>();

    private Vector3 from;
    private Vector3 to;
    private float time;
    private float elapsed;
    private bool isLocal;
    private bool finished;
    private string onComplete;

    public static Hashtable Hash(params object[] pairs)
    {
        Hashtable args = new Hashtable();
        for (int i = 0; i < pairs.Length; i += 2)
        {
            args[pairs[i]] = pairs[i + 1];
        }
        return args;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.from = tween.isLocal ? target.transform.localPosition : target.transform.position;
        tween.to = (Vector3)args["position"];
        tween.time = (float)args["time"];
        // args["easetype"] can only be linear, the ratio as it is, so it is not read.
        tween.onComplete = (string)args["oncomplete"];
        live.Add(tween);
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in live.ToArray())
        {
            if (tween == null)
            {
                live.Remove(tween);
            }
            else if (tween.gameObject == target)
            {
                tween.Finish();
            }
        }
    }

    void Update()
    {
        // Destroy may take effect at the end of the frame; a finished tween moves nothing more.
        if (finished)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float ratio = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
        Vector3 position = Vector3.Lerp(from, to, ratio);
        if (isLocal)
        {
            transform.localPosition = position;
        }
        else
        {
            transform.position = position;
        }
        if (ratio < 1)
        {
            return;
        }
        if (onComplete != null)
        {
            gameObject.SendMessage(onComplete);
        }
        Finish();
    }

    private void Finish()
    {
        finished = true;
        live.Remove(this);
        Destroy(this);
    }
}

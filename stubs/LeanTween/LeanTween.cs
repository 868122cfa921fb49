// Stand-in for the LeanTween library: starts tweens on a GameObject's transform and advances them every frame.
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
    private static List<LTDescr> tweens = new List<LTDescr>();
    private static Runner runner;

    public static LTDescr moveLocalX(GameObject go, float to, float time)
    {
        Transform t = go.transform;
        return Add(go, () => t.localPosition, v => t.localPosition = v, 0, new Vector3(to, 0, 0), time);
    }

    public static LTDescr moveLocalY(GameObject go, float to, float time)
    {
        Transform t = go.transform;
        return Add(go, () => t.localPosition, v => t.localPosition = v, 1, new Vector3(0, to, 0), time);
    }

    public static LTDescr moveLocalZ(GameObject go, float to, float time)
    {
        Transform t = go.transform;
        return Add(go, () => t.localPosition, v => t.localPosition = v, 2, new Vector3(0, 0, to), time);
    }

    public static LTDescr moveX(GameObject go, float to, float time)
    {
        Transform t = go.transform;
        return Add(go, () => t.position, v => t.position = v, 0, new Vector3(to, 0, 0), time);
    }

    public static LTDescr moveY(GameObject go, float to, float time)
    {
        Transform t = go.transform;
        return Add(go, () => t.position, v => t.position = v, 1, new Vector3(0, to, 0), time);
    }

    public static LTDescr moveLocal(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        return Add(go, () => t.localPosition, v => t.localPosition = v, -1, to, time);
    }

    public static LTDescr move(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        return Add(go, () => t.position, v => t.position = v, -1, to, time);
    }

    public static LTDescr rotateX(GameObject go, float to, float time)
    {
        Transform t = go.transform;
        return Add(go, () => t.localEulerAngles, v => t.localEulerAngles = v, 0, new Vector3(to, 0, 0), time);
    }

    public static LTDescr rotateY(GameObject go, float to, float time)
    {
        Transform t = go.transform;
        return Add(go, () => t.localEulerAngles, v => t.localEulerAngles = v, 1, new Vector3(0, to, 0), time);
    }

    public static LTDescr rotateZ(GameObject go, float to, float time)
    {
        Transform t = go.transform;
        return Add(go, () => t.localEulerAngles, v => t.localEulerAngles = v, 2, new Vector3(0, 0, to), time);
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        return Add(go, () => t.localScale, v => t.localScale = v, -1, to, time);
    }

    public static void cancel(GameObject go)
    {
        tweens.RemoveAll(d => d.target == go);
    }

    private static LTDescr Add(GameObject go, System.Func<Vector3> read, System.Action<Vector3> write, int axis, Vector3 to, float time)
    {
        // A scene load destroys the runner; the next tween makes a new one.
        if (runner == null)
        {
            // LeanTween keeps its runner object across scene loads. Here, tweens still in the list
            // stand still after a load until another tween is started.
            runner = new GameObject("LeanTween").AddComponent<Runner>();
        }
        LTDescr d = new LTDescr(go, read, write, axis, to, time);
        tweens.Add(d);
        return d;
    }

    private static void Advance()
    {
        // A copy, so tweens started by an onComplete wait for the next frame.
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.target == null || d.Advance())
            {
                tweens.Remove(d);
            }
        }
    }

    private class Runner : MonoBehaviour
    {
        void Update()
        {
            Advance();
        }
    }
}

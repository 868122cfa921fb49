// Stand-in for the LeanTween library: one running tween, its settings and its progress frame by frame.
using UnityEngine;

public class LTDescr
{
    internal GameObject target;

    private System.Func<Vector3> read;
    private System.Action<Vector3> write;
    private int axis;
    private Vector3 from;
    private Vector3 to;
    private float time;
    private float delay;
    private float elapsed;
    private bool started;
    private bool pingPong;
    private bool backwards;
    private bool estimatedTime;
    private LeanTweenType ease = LeanTweenType.linear;
    private System.Action onComplete;

    // axis: 0, 1 or 2 tweens only that component of the value; -1 tweens the whole vector.
    internal LTDescr(GameObject target, System.Func<Vector3> read, System.Action<Vector3> write, int axis, Vector3 to, float time)
    {
        this.target = target;
        this.read = read;
        this.write = write;
        this.axis = axis;
        this.to = to;
        this.time = time;
    }

    public LTDescr setOnComplete(System.Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        return this;
    }

    public LTDescr setUseEstimatedTime(bool useEstimatedTime)
    {
        estimatedTime = useEstimatedTime;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }

    // Moves the tween on by one frame; answers true when it has ended.
    internal bool Advance()
    {
        float dt = estimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0)
        {
            delay -= dt;
            return false;
        }
        if (!started)
        {
            from = read();
            started = true;
        }
        elapsed += dt;
        if (pingPong && elapsed >= time)
        {
            elapsed -= time;
            backwards = !backwards;
        }
        float ratio = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
        Apply(backwards ? 1 - ratio : ratio);
        if (pingPong || ratio < 1)
        {
            return false;
        }
        if (onComplete != null)
        {
            onComplete();
        }
        return true;
    }

    private void Apply(float ratio)
    {
        float k = Ease(ratio);
        Vector3 value = read();
        if (axis == 0)
        {
            value.x = from.x + (to.x - from.x) * k;
        }
        else if (axis == 1)
        {
            value.y = from.y + (to.y - from.y) * k;
        }
        else if (axis == 2)
        {
            value.z = from.z + (to.z - from.z) * k;
        }
        else
        {
            value = from + (to - from) * k;
        }
        write(value);
    }

    /// <summary>
    /// Only easeOutBack is eased here; every other LeanTweenType falls back to linear, while
    /// LeanTween gives each its own curve.
    /// </summary>
    private float Ease(float t)
    {
        if (ease == LeanTweenType.easeOutBack)
        {
            // Overshoots the end a little, then settles on it.
            const float s = 1.70158f;
            float u = t - 1;
            return 1 + (s + 1) * u * u * u + s * u * u;
        }
        return t;
    }
}

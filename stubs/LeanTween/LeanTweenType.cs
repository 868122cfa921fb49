// Stand-in for the LeanTween library: the easing curves a tween can follow.
public enum LeanTweenType
{
    linear,
    easeOutBack
}

// Stand-in for the FingerGestures library: only the swipe direction type that the game declares a field of.
public class FingerGestures
{
    public enum SwipeDirection
    {
        Left,
        Right,
        Up,
        Down
    }
}

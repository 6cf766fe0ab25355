/// <summary>
/// Easing curves and tween repeat modes for the transition components.
/// </summary>
public enum EaseType
{
    None, EaseInQuad, EaseOutQuad
}

public enum TweenType
{
    Once, Loop, PingPong
}

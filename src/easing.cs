/*
 * Computes eased values between two endpoints for elapsed time t out of duration d. changeValue,
 * changeVector2 and changeVector3 turn each pair of endpoints into a start b and a change c. They
 * then call Linear, EaseInQuad or EaseOutQuad per component, chosen by EaseType. Each of the three
 * curves gives b at t 0 and b plus c at t equal to d.
 */
using UnityEngine;

public static class Easing
{
    /// <summary>
    /// t is not clamped, so values past d overshoot the target; the transition components snap to
    /// the endpoint on that frame.
    /// </summary>
    public static float changeValue(float from, float to, float t, float d, EaseType type)
    {
        float change = to - from;

        switch (type)
        {
            case EaseType.None:
                return Linear(t, from, change, d);
            case EaseType.EaseInQuad:
                return EaseInQuad(t, from, change, d);
            case EaseType.EaseOutQuad:
                return EaseOutQuad(t, from, change, d);
        }

        // An EaseType without a case returns 0 rather than a value between the endpoints.
        return 0f;
    }

    public static Vector2 changeVector2(Vector2 from, Vector2 to, float t, float d, EaseType type)
    {
        float x = to.x - from.x;
        float y = to.y - from.y;


        // Axes stay 0 when the EaseType has no case below.
        float valueX = 0, valueY = 0;

        switch (type)
        {
            case EaseType.None:
                valueX = Linear(t, from.x, x, d);
                valueY = Linear(t, from.y, y, d);
                break;
            case EaseType.EaseInQuad:
                valueX = EaseInQuad(t, from.x, x, d);
                valueY = EaseInQuad(t, from.y, y, d);
                break;
            case EaseType.EaseOutQuad:
                valueX = EaseOutQuad(t, from.x, x, d);
                valueY = EaseOutQuad(t, from.y, y, d);
                break;
        }

        return new Vector2(valueX, valueY);
    }

    public static Vector3 changeVector3(Vector3 from, Vector3 to, float t, float d, EaseType type)
    {
        float x = to.x - from.x;
        float y = to.y - from.y;
        float z = to.z - from.z;


        // Axes stay 0 when the EaseType has no case below.
        float valueX = 0, valueY = 0, valueZ = 0;

        switch (type)
        {
            case EaseType.None:
                valueX = Linear(t, from.x, x, d);
                valueY = Linear(t, from.y, y, d);
                valueZ = Linear(t, from.z, z, d);
                break;
            case EaseType.EaseInQuad:
                valueX = EaseInQuad(t, from.x, x, d);
                valueY = EaseInQuad(t, from.y, y, d);
                valueZ = EaseInQuad(t, from.z, z, d);
                break;
            case EaseType.EaseOutQuad:
                valueX = EaseOutQuad(t, from.x, x, d);
                valueY = EaseOutQuad(t, from.y, y, d);
                valueZ = EaseOutQuad(t, from.z, z, d);
                break;
        }

        return new Vector3(valueX, valueY, valueZ);
    }

    /// <summary>
    /// Constant speed. Example: b 10, c 20, d 2, t 1 gives 20; a d of 0 gives an infinite or NaN
    /// result.
    /// </summary>
    public static float Linear(float t, float b, float c, float d)
    {
        return c * t / d + b;
    }

    /// <summary>
    /// Starts slow and speeds up. Example: b 0, c 1, d 1, t 0.5 gives 0.25.
    /// </summary>
    public static float EaseInQuad(float t, float b, float c, float d)
    {
        t /= d;

        return c * t * t + b;
    }

    /// <summary>
    /// Starts fast and slows down. Example: b 0, c 1, d 1, t 0.5 gives 0.75, the mirror of
    /// EaseInQuad's 0.25.
    /// </summary>
    public static float EaseOutQuad(float t, float b, float c, float d)
    {
        t /= d;

        return -c * t * (t - 2) + b;
    }

}

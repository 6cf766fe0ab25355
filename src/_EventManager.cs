using System;
using _CustomUtilities;

/// <summary>
/// The level pass and fail events, and the count of finished levels behind the rate-us prompt,
/// kept across scenes.
/// </summary>
public class _EventManager : PersistentSingleton<_EventManager>
{
    public static Action OnLevelPassed, OnLevelFailed;

    public int _winCounter;
}

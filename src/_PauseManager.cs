/*
 * Broadcasts pause and resume to registered IPausable objects through two multicast delegates, and
 * records the state in isPaused so TogglePause can choose the opposite call.
 */
using UnityEngine;
using _CustomUtilities;

public class _PauseManager : PersistentSingleton<_PauseManager>
{
    public delegate void OnPause();
    public delegate void OnResume();
    OnPause onPause;
    OnResume onResume;

    [HideInInspector] public bool isPaused;

    /// <summary>
    /// Registering the same object twice makes its callbacks run twice; each removal takes off one
    /// copy.
    /// </summary>
    public void AddToPause(IPausable p)
    {
        onPause += p.OnGamePause;
        onResume += p.OnGameResume;
    }
    public void RemoveFromPause(IPausable p)
    {
        onPause -= p.OnGamePause;
        onResume -= p.OnGameResume;
    }

    public void Pause()
    {
        if(onPause != null)
        { onPause(); }

        isPaused = true;
    }
    public void Resume()
    {
        if(onResume != null)
        { onResume(); }

        isPaused = false;
    }

    public void TogglePause()
    {
        if(isPaused)
        {
            Resume();
        }
        else
        {
            Pause();
        }
    }
}

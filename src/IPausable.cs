/// <summary>
/// Callbacks for objects that react to the game pausing and resuming.
/// </summary>
public interface IPausable
{
    void OnGamePause();
    void OnGameResume();
}

/*
 * Plays the gameplay scene's music and effects through one AudioSource cached in Awake. While
 * enabled, it plays the level-complete and level-fail clips on the level events. It also pauses or
 * resumes the source through the pause manager. OnDisable removes each subscription, so a disabled
 * manager is no longer called. Gameplay music is a random clip from its list, and effects play as
 * one-shots.
 */
using UnityEngine;
public class _SoundManager : MonoBehaviour, IPausable
{
    public static _SoundManager Instance;

    AudioSource _audioSource;
    [Header("BGMs")]
    [Space(10)]
    public AudioClip _levelCompleteSound;
    public AudioClip _levelFailSound;
    public AudioClip[] _gameplaySounds;
    public AudioClip[] _buttonSound;
    [Header("--------------------------")]
    [Header("SFXs")]
    [Space(10)]
    public AudioClip _buttonClickSound;
    public AudioClip _objectiveAchieved;

    void Awake()
    {
        Instance = this;
        _audioSource = GetComponent<AudioSource>();
    }
    void OnEnable()
    {
        _EventManager.OnLevelPassed += Play_LevelComplete_Sound;
        _EventManager.OnLevelFailed += Play_LevelFailed_Sound;
        _PauseManager.Instance.AddToPause(this);
    }

    void OnDisable()
    {
        _EventManager.OnLevelPassed -= Play_LevelComplete_Sound;
        _EventManager.OnLevelFailed -= Play_LevelFailed_Sound;
        _PauseManager.Instance.RemoveFromPause(this);
    }

    public void Play_ButtonClick_Sound()
    {
        _audioSource.PlayOneShot(_buttonClickSound);
    }

    void Play_LevelComplete_Sound()
    {
        _audioSource.PlayOneShot(_levelCompleteSound);
    }
    void Play_LevelFailed_Sound()
    {
        _audioSource.PlayOneShot(_levelFailSound);
    }

    public void OnGamePause()
    {
        Pause_Resume_GameplaySounds(true);
    }
    public void OnGameResume()
    {
        Pause_Resume_GameplaySounds(false);
    }

    public void Play_Gameplay_Sound()
    {
        // Random.Range with ints excludes the upper bound, so any index from 0 to Length - 1 can
        // be picked; an empty list makes the index lookup throw.
        _audioSource.clip = _gameplaySounds[Random.Range(0, _gameplaySounds.Length)];
        _audioSource.Play();
    }
    public void Pause_Resume_GameplaySounds(bool isPaused)
    {
        if (isPaused)
        {
            _audioSource.Pause();
        }
        else { _audioSource.Play(); }
    }

    public void Objective_Achieved()
    {
        _audioSource.PlayOneShot(_objectiveAchieved);
    }

}

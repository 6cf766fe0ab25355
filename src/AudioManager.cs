/*
 * Plays the background music and one-shot effects through one AudioSource on the same object, and
 * other scripts reach it through the static instance set in Start. A saved "Music" value of 0
 * starts the background clip, and 0 is also what an unset key returns. Any other value leaves the
 * source stopped. Each effect method plays its clip as a one-shot over the music, and does nothing
 * when no AudioSource was found.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	AudioSource audioSource;
	public AudioClip GPbgSound, MMbgSound, buttonSound,hornSound,CollisionSound,checkPointSound,sirenSound,brakeSound;
	public static AudioManager instance;
	// Use this for initialization
	public void Start ()
	{
		instance = this;
		if(GetComponent<AudioSource>())
		{
			if (PlayerPrefs.GetInt("Music") == 0)
			{
                audioSource = GetComponent<AudioSource>();
                PlayBgSound();
            }
            else {
                audioSource = GetComponent<AudioSource>();
                audioSource.clip = GPbgSound;
                audioSource.Stop();
            }
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	public void PlayBgSound()
	{
		if(audioSource)
		{
			audioSource.clip = GPbgSound;
			audioSource.Play();
		}
	}
	public void PlayOneShotSound(AudioClip ac)
	{
		if(audioSource)
		{
			audioSource.PlayOneShot(ac);
		}
	}
	public void PlayButtonSound()
	{
		if(audioSource)
		{
			audioSource.PlayOneShot(buttonSound);
		}
	}
	public void PlayHornSound()
	{
		if(audioSource)
		{
			audioSource.PlayOneShot(hornSound);
		}
	}
    public void PlayCheckPointSound()
    {
        if (audioSource)
        {
            audioSource.PlayOneShot(checkPointSound);
        }
    }
    public void PlayCollisionSound()
	{
		if(audioSource)
		{
			audioSource.PlayOneShot(CollisionSound);
		}
	}
	public void PlaySirenSound()
	{
		if(audioSource)
		{
			audioSource.PlayOneShot(sirenSound);
		}
	}
    public void PlayBrakeSound()
    {
        if (audioSource)
        {
            audioSource.PlayOneShot(brakeSound);
        }
    }
    public void StopBgMusic()
    {
        Debug.Log("kgoijkl");
        audioSource.Stop();
    }
    public void ResumeBgMusic()
    {
        audioSource.clip = GPbgSound;
        audioSource.Play();
    }
    public void StopAllSounds()
    {
		// Sets the global listener volume, so every source in the scene goes silent, not just this
		// one; PlayAllSounds sets it back to full.
		AudioListener.volume = 0;
	}
	public void  PlayAllSounds()
    {
		AudioListener.volume = 1;
	}
}

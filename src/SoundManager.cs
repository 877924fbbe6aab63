using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the game's sounds on one AudioSource and its music on another. Sounds play only while
/// the player has sounds on, music only while music is on.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance { get; private set; }

    #region EXPOSED
    public AudioSource soundSource;
    public AudioSource musicSource;

    public AudioClip soundButton;
    public AudioClip soundDialogIn;
    public AudioClip soundCardChange;
    public AudioClip soundPin;
    public AudioClip soundWheel;
    public AudioClip soundWin;
    public AudioClip soundLose;
    public AudioClip soundCircleLose;
    public AudioClip soundCoin;

    public AudioClip music;
    public float musicVolume = 1f;
    #endregion

    private Coroutine musicFade;

    private void Awake()
    {
        Instance = this;
    }

    public void PlaySound(AudioClip clip)
    {
        if (clip == null || !DataController.PlayerData.IsSounds())
        {
            return;
        }
        soundSource.PlayOneShot(clip, 1f);
    }

    /// <summary>
    /// Starts the music. A track already playing is left as it is.
    /// </summary>
    public void PlayMusic()
    {
        if (!DataController.PlayerData.IsMusic())
        {
            return;
        }
        if (musicSource.clip == music && musicSource.isPlaying)
        {
            return;
        }
        StopFade();
        musicSource.clip = music;
        musicSource.loop = true;
        musicSource.volume = musicVolume;
        musicSource.Play();
    }

    public void StopMusicInstant()
    {
        StopFade();
        musicSource.Stop();
    }

    public void SwitchFromWheelMusic()
    {
        PlayMusic();
    }

    /// <summary>
    /// Lowers the music to volume over fadeTime, keeps it there for holdTime (e.g. while a win
    /// jingle plays), then raises it back over fadeTime.
    /// </summary>
    public void FadeMusic(float volume, float fadeTime, float holdTime)
    {
        StopFade();
        musicFade = StartCoroutine(FadeMusicCoroutine(volume, fadeTime, holdTime));
    }

    /// <summary>
    /// Plays the coin clip every 0.1 s for duration seconds, starting after delay.
    /// </summary>
    public void PlayCoinSounds(float duration, float delay = 0.3f)
    {
        if (!DataController.PlayerData.IsSounds())
        {
            return;
        }
        StartCoroutine(CoinSoundsCoroutine(duration, delay));
    }

    private IEnumerator CoinSoundsCoroutine(float duration, float delay)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        for (float t = 0f; t < duration; t += 0.1f)
        {
            PlaySound(soundCoin);
            yield return new WaitForSeconds(0.1f);
        }
    }

    private IEnumerator FadeMusicCoroutine(float volume, float fadeTime, float holdTime)
    {
        // One coroutine for the whole fade, so StopFade stops all of it.
        float from = musicSource.volume;
        for (float t = 0f; t < fadeTime; t += Time.deltaTime)
        {
            musicSource.volume = Mathf.Lerp(from, volume, t / fadeTime);
            yield return null;
        }
        musicSource.volume = volume;
        yield return new WaitForSeconds(holdTime);
        for (float t = 0f; t < fadeTime; t += Time.deltaTime)
        {
            musicSource.volume = Mathf.Lerp(volume, musicVolume, t / fadeTime);
            yield return null;
        }
        musicSource.volume = musicVolume;
        musicFade = null;
    }

    private void StopFade()
    {
        if (musicFade != null)
        {
            StopCoroutine(musicFade);
            musicFade = null;
        }
        musicSource.volume = musicVolume;
    }
}

/*
 * Central audio hub that plays music, one-shot effects and a looping run sound through its
 * assigned sources. On start it applies the saved mute flag, then restarts the music, switching to
 * the hard track when hard mode is saved as enabled. Voice lines pick a random clip from the
 * shared clip list. Music volume fades run one at a time through a stored coroutine handle, while
 * footstep fades run unhandled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : SingletonBehaviour<AudioManager>{

    public AudioSource m_musicSource;
    public AudioSource m_sfxSource;
    public AudioSource m_sfxSource2;
    public AudioSource m_runSource;
    public AudioClip m_hardMusic;

    [SerializeField]
    public AudioClipList Clips;

    Coroutine m_musicVolumeRoutine;

    void Start () {        
        // Muting first means the music source is already muted when Play runs below.
        SetAudioMuted(SaveData.IsAudioMuted());

        m_musicSource.Stop();

        if(SaveData.IsHardEnabled())
        {
            m_musicSource.clip = m_hardMusic;
        }

        m_musicSource.Play();
    }

    /// <summary>
    /// Mutes or unmutes every active AudioSource found at call time and persists the choice;
    /// sources created afterwards are not touched here.
    /// </summary>
    public static void SetAudioMuted(bool muted)
    {
        AudioSource[] audios = GameObject.FindObjectsOfType<AudioSource>();

        if(muted)
        {
            for(int i=0; i<audios.Length; i++)
            {
                audios[i].mute = true;
            }        
        }
        else
        {
            for(int i=0; i<audios.Length; i++)
            {
                audios[i].mute = false;
            }
        }
        SaveData.SetAudioMuted(muted);
    }

    public void PlaySFX(AudioClip clip, float volume = 1, float pitch = 1)
    {
        m_sfxSource.pitch = pitch;
        m_sfxSource.PlayOneShot(clip, volume);
    }

    public void PlaySFXSecond(AudioClip clip, float volume = 1, float pitch = 1)
    {
        m_sfxSource2.pitch = pitch;
        m_sfxSource2.PlayOneShot(clip, volume);
    }

    public void PlayShout()
    {
        // Random.Range with int bounds excludes the maximum, so r spans every index of the array;
        // an empty array leaves no valid index.
        int r = Random.Range(0, Clips.characterShouts.Length);
        PlaySFX(Clips.characterShouts[r], 0.6f, 1.0f);
    }

    public void PlayPerfectShout()
    {
        int r = Random.Range(0, Clips.characterPerfects.Length);
        PlaySFX(Clips.characterPerfects[r], 0.6f, 1.0f);
        // Both clips go through the same source, and PlayOneShot lets them overlap.
        PlaySFX(Clips.phuuh, 0.6f, 1.0f);
    }

    public void PlayDeath()
    {
        int r = Random.Range(0, Clips.characterDeaths.Length);
        PlaySFX(Clips.characterDeaths[r], 1.0f, 1.0f);
    }

    public void PlayFootstep()
    {
        m_runSource.Play();
    }

    public void StopMusic()
    {
        m_musicSource.Stop();
    }

    public void FadeMusicVolumeTo(float toVolume)
    {
        // Stopping the previous fade keeps two coroutines from writing the music volume at once.
        if(m_musicVolumeRoutine != null)
        {
            StopCoroutine(m_musicVolumeRoutine);
        }
        m_musicVolumeRoutine = StartCoroutine(FadeMusicVolume(toVolume));
    }

    IEnumerator FadeMusicVolume(float toVolume)
    {
        float fadeTime = 0.5f;
        float timer = 0;
        float startVol = m_musicSource.volume;

        // timer grows by scaled frame time divided by fadeTime: at 60 fps and timeScale 1 each
        // frame adds about 0.033, so the lerp from the starting volume toward the target takes
        // about 30 frames.
        while(timer < 1)
        {
            m_musicSource.volume = Mathf.Lerp(startVol, toVolume, timer);
            timer += Time.deltaTime/fadeTime;
            yield return null;
        }
    }

    public void FadeOutFootsteps()
    {
        StartCoroutine(FadeOutFootstepsRoutine());
    }

    IEnumerator FadeOutFootstepsRoutine()
    {
        // Six seconds of scaled time; with no stored handle, repeated calls start fades that run
        // side by side.
        float fadeTime = 6f;
        float timer = 0;
        float startVol = m_runSource.volume;

        while(timer < 1)
        {
            m_runSource.volume = Mathf.Lerp(startVol, 0, timer);
            timer += Time.deltaTime/fadeTime;
            yield return null;
        }
    }
}

using UnityEngine;

/// <summary>
/// Plays clips loaded by name from Resources ("Sounds/name"). Music and sounds sent with IsMusic
/// go through the music source, so muting the music silences them too.
/// </summary>
public static class SoundManager
{
    static AudioSource musicSource;
    static AudioSource soundSource;

    static void CheckSources()
    {
        if (musicSource == null)
        {
            GameObject go = new GameObject("SoundManager");
            Object.DontDestroyOnLoad(go);
            musicSource = go.AddComponent<AudioSource>();
            musicSource.loop = true;
            soundSource = go.AddComponent<AudioSource>();
        }
    }

    static AudioClip GetClip(string name)
    {
        return Resources.Load<AudioClip>("Sounds/" + name);
    }

    public static void PlayMusic(string name)
    {
        CheckSources();
        musicSource.clip = GetClip(name);
        musicSource.Play();
    }

    public static void SetMusicMuted(bool isMuted)
    {
        CheckSources();
        musicSource.mute = isMuted;
    }

    public static void PlaySound(string name, bool IsMusic = false, bool isLoop = false)
    {
        CheckSources();
        AudioSource source = IsMusic ? musicSource : soundSource;
        if (isLoop)
        {
            // A looping sound takes a source of its own on the channel's object.
            AudioSource loopSource = source.gameObject.AddComponent<AudioSource>();
            loopSource.mute = source.mute;
            loopSource.clip = GetClip(name);
            loopSource.loop = true;
            loopSource.Play();
        }
        else
        {
            source.PlayOneShot(GetClip(name));
        }
    }
}

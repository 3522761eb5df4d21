using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays clips on AudioSource channels of its object: channel 0 is BGM (the game loops the engine
/// sound there and pitches it with SetSFXPitch(0, ...)), channel 1 is BGM2, and each sound effect
/// takes the first free channel after them, a new one when all are playing.
/// </summary>
public class OAudioMgr : Singleton<OAudioMgr>
{
    readonly List<AudioSource> m_listChannels = new List<AudioSource>();
    bool m_isEnabled = true;

    AudioSource Channel(int index)
    {
        while (m_listChannels.Count <= index)
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.mute = !m_isEnabled;
            m_listChannels.Add(source);
        }
        return m_listChannels[index];
    }

    AudioSource FreeSFXChannel()
    {
        int index = 2;
        while (Channel(index).isPlaying)
            index++;
        return m_listChannels[index];
    }

    void Play(AudioSource source, AudioClip clip, bool loop, float pitch)
    {
        source.clip = clip;
        source.loop = loop;
        source.pitch = pitch;
        source.Play();
    }

    public void PlaySFX(AudioClip clip, bool loop = false)
    {
        Play(FreeSFXChannel(), clip, loop, 1f);
    }

    public void PlaySFX(AudioClip clip, float pitch)
    {
        Play(FreeSFXChannel(), clip, false, pitch);
    }

    public void PlayBGM(AudioClip clip, bool loop)
    {
        Play(Channel(0), clip, loop, 1f);
    }

    public void PlayBGM2(AudioClip clip, bool loop)
    {
        Play(Channel(1), clip, loop, 1f);
    }

    /// <summary>
    /// Stops every channel playing this clip.
    /// </summary>
    public void Stop(AudioClip clip)
    {
        foreach (AudioSource source in m_listChannels)
        {
            if (source.clip == clip)
                source.Stop();
        }
    }

    public void SetSFXPitch(int channel, float pitch)
    {
        Channel(channel).pitch = pitch;
    }

    /// <summary>
    /// Mutes or unmutes every channel, those added later included; what plays goes on playing.
    /// </summary>
    public void SetEnabledAll(bool isEnabled)
    {
        m_isEnabled = isEnabled;
        foreach (AudioSource source in m_listChannels)
            source.mute = !isEnabled;
    }
}

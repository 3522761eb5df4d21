using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays clips on AudioSource channels of its object: two music channels (BGM, BGM2) and as many
/// sound-effect channels as are playing at once.
/// </summary>
public class OAudioMgr : Singleton<OAudioMgr>
{
    AudioSource m_bgm;
    AudioSource m_bgm2;
    readonly List<AudioSource> m_listSFX = new List<AudioSource>();
    bool m_isEnabled = true;

    AudioSource NewChannel()
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.mute = !m_isEnabled;
        return source;
    }

    AudioSource FreeSFXChannel()
    {
        foreach (AudioSource source in m_listSFX)
        {
            if (!source.isPlaying)
                return source;
        }
        AudioSource added = NewChannel();
        m_listSFX.Add(added);
        return added;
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
        if (m_bgm == null)
            m_bgm = NewChannel();
        Play(m_bgm, clip, loop, 1f);
    }

    public void PlayBGM2(AudioClip clip, bool loop)
    {
        if (m_bgm2 == null)
            m_bgm2 = NewChannel();
        Play(m_bgm2, clip, loop, 1f);
    }

    /// <summary>
    /// Stops every channel playing this clip.
    /// </summary>
    public void Stop(AudioClip clip)
    {
        foreach (AudioSource source in GetComponents<AudioSource>())
        {
            if (source.clip == clip)
                source.Stop();
        }
    }

    public void SetSFXPitch(int channel, float pitch)
    {
        if (channel < m_listSFX.Count)
            m_listSFX[channel].pitch = pitch;
    }

    public void SetEnabledAll(bool isEnabled)
    {
        m_isEnabled = isEnabled;
        foreach (AudioSource source in GetComponents<AudioSource>())
            source.mute = !isEnabled;
    }
}

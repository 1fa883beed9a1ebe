using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's clips on its own audio sources: looping clips are background music at
/// V_BGSoundVolume, the others effects at V_EffSoundVolume; an effect is not played while effects
/// are off (0).
/// </summary>
public class SoundMgr : MonoBehaviour
{
    private List<AudioSource> m_Sources = new List<AudioSource>();
    private int m_BGSoundVolume = 1;
    private int m_EffSoundVolume = 1;

    public int V_BGSoundVolume
    {
        get { return m_BGSoundVolume; }
        set
        {
            m_BGSoundVolume = value;
            foreach (AudioSource source in m_Sources)
            {
                if (source.loop)
                {
                    source.volume = value;
                }
            }
        }
    }

    public int V_EffSoundVolume
    {
        get { return m_EffSoundVolume; }
        set
        {
            m_EffSoundVolume = value;
            foreach (AudioSource source in m_Sources)
            {
                if (!source.loop)
                {
                    source.volume = value;
                }
            }
        }
    }

    /// <summary>
    /// runOnce true plays the clip as background music, over and over until it is stopped;
    /// false plays it once as an effect.
    /// </summary>
    public AudioSource F_PlayNewAudioClip(AudioClip Clip, bool runOnce = false)
    {
        bool IsLoop = runOnce;
        AudioSource source = m_Sources.Find(s => !s.isPlaying);
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
            m_Sources.Add(source);
        }
        source.clip = Clip;
        source.loop = IsLoop;
        source.volume = IsLoop ? m_BGSoundVolume : m_EffSoundVolume;
        if (Clip != null && (IsLoop || m_EffSoundVolume > 0))
        {
            source.Play();
        }
        return source;
    }

    public bool F_IsPlayingSoundEff(AudioClip Clip)
    {
        return m_Sources.Exists(s => s.clip == Clip && s.isPlaying);
    }

    public AudioClip F_GetResAudioClip(string Path)
    {
        return Resources.Load(Path, typeof(AudioClip)) as AudioClip;
    }
}

/*
 * Plays and stops sounds through the AudioSource components on the scene object named StoneCommon,
 * reached through a singleton created on first use. The sources are looked up on the first play
 * call and then cached. Every play first stops whatever the first two sources are playing, so only
 * one sound from that pair runs at a time.
 */
using UnityEngine;

public class AudioMgr
{
    private static AudioMgr inst;
    /// <summary>
    /// Stays null until the first PlayAudio call, so StopPlay returns at once if nothing has been
    /// played yet.
    /// </summary>
    private AudioSource[] _audioSources = null;

    public static AudioMgr Inst
    {
        get
        {
            if(inst == null)
            {
                inst = new AudioMgr();
            }
            return inst;
        }
    }
    #region ------------------播放类-------------------

    /// <summary>
    /// index picks which cached source plays, 0 by default, and must fall inside the array found on
    /// StoneCommon.
    /// </summary>
    public void PlayAudio(int index = 0) 
    {
        if (_audioSources == null)
        {
            _audioSources = GameObject.Find("StoneCommon").GetComponents<AudioSource>();
        }
        if (_audioSources != null) {
            for (int i = 0; i < 2; i++)
            {
                if (_audioSources[i].isPlaying) {
                    _audioSources[i].Stop();
                }
            }
            _audioSources[index].Play();
        }
    }

    /**
    * 物理音效-可复用AudioSource-播放单次
    */
    public void PlayAudio(AudioClip clip, int index = 0)
    {
        if (_audioSources == null) {
            _audioSources = GameObject.Find("StoneCommon").GetComponents<AudioSource>();
        }
        if (_audioSources != null) {
            for (int i = 0; i < 2; i++) {
                if (_audioSources[i].isPlaying) {
                    _audioSources[i].Stop();
                }
            }
            _audioSources[index].clip = clip;
            _audioSources[index].Play();
        }
    }

    /**
    * 停止播放声音
    */
    public void StopPlay()
    {
        if (_audioSources == null)
        {
            return;
        }
        for (var i = 0; i < 2; i++)
        {
            if (_audioSources[i].isPlaying)
            {
                _audioSources[i].Stop();
            }
        }
    }

    #endregion
}

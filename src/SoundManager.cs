/*
 * Central audio hub that keeps the mute state in AudioListener.pause, the static isMutted and the
 * soundPause PlayerPrefs key in step. It finds sound components in its lists by their enum type in
 * order to play them. Ambient tracks cross-fade, with at most one tracked as current, and other
 * effects are skipped while muted. Master volume fades in on startup and is set directly around
 * ads.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SoundManager : MSingleton<SoundManager>
{
    public SfxCoinSequence coinSequence;
    private SfxAmbient _currentAmbient;
    public List<SfxSeqence> sfxSeqences = new List<SfxSeqence>();
    public List<SfxSingle> sfxSinleSounds = new List<SfxSingle>();
    public List<SfxRandom> sfxRandomSounds = new List<SfxRandom>();
    public List<SfxAmbient> sfxAmbients = new List<SfxAmbient>();

    /// <summary>
    /// Static so the mute buttons can read it without an instance; each method here that changes
    /// AudioListener.pause updates it too.
    /// </summary>
    public static bool isMutted = false;


    /// <summary>
    /// Index of the current ambient in sfxAmbients, -1 until one plays; SwitchAmbient steps on from
    /// it.
    /// </summary>
    public int currentAmbientID = -1;


    public override void Awake()
    {
        base.Awake();

        InitSoundManager();
    }

    /// <summary>
    /// Check the sound status in PlayerPrafs
    /// </summary>
    /// <returns>isMutted</returns>
    public bool RefreshMuteStatusAfterAds()
    {
        // Any stored value other than 0 counts as muted here, and a missing key counts as 0.
        if (PlayerPrefs.GetInt("soundPause", 0) == 0)
        {
            AudioListener.pause = false;
            isMutted = false;
            return false;
        }

        AudioListener.pause = true;
        isMutted = true;
        return true;
    }

    /// <summary>
    /// On off the sounds manager
    /// </summary>
    /// <returns>Return true if pause</returns>
    public static bool OnOffSounds()
    {
        AudioListener.pause = !AudioListener.pause;
        PlayerPrefs.SetInt("soundPause", AudioListener.pause ? 1 : 0);
        isMutted = AudioListener.pause;
        return isMutted;
    }

    private void InitSoundManager()
    {
        // Only a stored 1 means muted at startup, and the value is written back as 0 or 1, so a
        // stored 2 becomes 0.
        AudioListener.pause = PlayerPrefs.GetInt("soundPause", 0) == 1;
        isMutted = AudioListener.pause;
        PlayerPrefs.SetInt("soundPause", AudioListener.pause ? 1 : 0);

        if (!AudioListener.pause)
        {
            // When sound is audible, volume starts at 0 and fades to full over 0.7 s.
            AudioListener.volume = 0f;
            SetMasterVolume(1f);
        }
    }

    public void PlayAmbient(Sfx_Ambient type)
    {
        var ambient = sfxAmbients.SingleOrDefault(o => o.type == type);
        if (ambient != null)
        {
            if (_currentAmbient != null)
            {
                // Asking for the ambient already playing does nothing; otherwise the old one fades
                // out while the new one fades in.
                if (ambient.type == _currentAmbient.type)
                {
                    return;
                }

                _currentAmbient.Stop();
            }

            currentAmbientID = sfxAmbients.IndexOf(ambient);
            _currentAmbient = ambient;

            _currentAmbient.Play();
        }
    }

    public void SwitchAmbient()
    {
        // From -1 this picks index 0, and past the last entry it wraps to 0.
        currentAmbientID++;
        if (currentAmbientID >= sfxAmbients.Count)
        {
            currentAmbientID = 0;
        }

        PlayAmbient(sfxAmbients[currentAmbientID].type);
    }

    public void StopCurrentAmbient()
    {
        // Uses Unity's object truth test, which is false for a destroyed component as well as for
        // null.
        if (_currentAmbient)
        {
            _currentAmbient.Stop();
            _currentAmbient = null;
        }
    }

    public void PlaySfxSeqence(Sfx_Sequence seqenceType, float resetSeqenceAfter = 0f)
    {
        // Muted calls return early for sequence, single and random effects; ambient play and
        // PauseSingleFx are not gated.
        if (isMutted)
            return;
        var sfx = sfxSeqences.SingleOrDefault(o => o.seqenceType == seqenceType);
        if (sfx != null)
        {
            sfx.Play(resetSeqenceAfter);
        }
    }

    public void PlaySingleSfx(Sfx_Single type)
    {
        if (isMutted)
            return;
        var sfx = sfxSinleSounds.SingleOrDefault(o => o.sfxType == type);
        if (sfx != null)
        {
            sfx.Play();
        }
        else
            Debug.LogError("Cant find the single sount : " + type);
    }

    public void PauseSingleFx(Sfx_Single type)
    {
        var sfx = sfxSinleSounds.SingleOrDefault(o => o.sfxType == type);
        if (sfx != null)
        {
            sfx.Pause();
        }
        else
            Debug.LogError("Cant find the single sount : " + type);
    }

    public void PlayRandomSfx(Sfx_Random type)
    {
        if (isMutted)
            return;
        var sfx = sfxRandomSounds.SingleOrDefault(o => o.sfxRandomType == type);
        if (sfx != null)
        {
            sfx.Play();
        }
    }

    #region ads callbacks

    public void OnStartAdd()
    {
        // Set directly, so a master-volume fade that is still running keeps overwriting it until
        // that fade ends.
        AudioListener.volume = 0f;
    }

    public void OnAddClosed()
    {
        AudioListener.volume = 1f;
    }

    #endregion

    public void SetMasterVolume(float target)
    {
        StopCoroutine("SetMasterVolumeCorutine");
        StartCoroutine("SetMasterVolumeCorutine", target);
    }

    private IEnumerator SetMasterVolumeCorutine(float target)
    {
        float startTime = Time.realtimeSinceStartup;
        float startValue = AudioListener.volume;
        // Linear over 0.7 s of real time: from 0 to 1, the volume is 0.5 at 0.35 s. Calling
        // SetMasterVolume again restarts the fade from the current value.
        while (Time.realtimeSinceStartup < startTime + 0.7f)
        {
            AudioListener.volume = Mathf.Lerp(startValue, target, (Time.realtimeSinceStartup - startTime) / 0.7f);
            yield return null;
        }

        AudioListener.volume = target;
    }
}

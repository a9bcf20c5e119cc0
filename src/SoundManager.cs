/*
 * Holds a single sound player that outlives scene loads, with two fx sources and one ambient
 * source, exposed through static members. The first instance to wake keeps the role, and later
 * copies destroy their own GameObject. Every static member checks for the instance first: setters
 * and play calls log a warning when there is none, while getters return a placeholder (-1 for
 * volumes, false for mutes, true for IsPaused). Volumes are clamped to 0..1 and kept in fields
 * that the fades scale from, and ambient clip changes and stops can fade through coroutines run on
 * the instance.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {
    static private SoundManager instance;

    [SerializeField]
    private AudioSource audioFx;
    [SerializeField]
    private AudioSource audioFx2;
    [SerializeField]
    private AudioSource audioAmbiant;
    [SerializeField]
    private float fxVolume = 1f;
    [SerializeField]
    private float ambiantVolume = 1f;

    //-------------------------------
    void Awake()
    {
        // A copy arriving with a later scene destroys itself, so the first instance and its
        // AudioSources stay in charge.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);

		    // Applies the saved sound setting; the Mute setter also saves !value back, which is
		    // the setting just read.
		    SoundManager.Mute = !DataManager.GetInstance().IsSoundOn();

        }
    }

    //-------------------------------
    public static bool IsReady {
        get { return instance != null; }
    }

    public static float Volume {
        set {
            if (instance)
            {
                // Both stored volumes take the clamped value; for example, 1.4 stores 1.
                instance.fxVolume = instance.setVolume(instance.audioFx, value);
                instance.ambiantVolume = instance.setVolume(instance.audioAmbiant, value);
            }else
            {
                Debug.LogWarning("SoundManager not ready");
            }
        }
    }

    public static float VolumeFx {
        get { return (instance) ? instance.fxVolume : -1f; }
        set {
            if (instance)
            {
                instance.fxVolume = instance.setVolume(instance.audioFx, value);
            }
            else
            {
                Debug.LogWarning("SoundManager not ready");
            }
        }
    }

    public static float VolumeAmbiant {
        get { return (instance) ? instance.ambiantVolume : -1f; }
        set {
            if (instance)
            {
                instance.ambiantVolume = instance.setVolume(instance.audioAmbiant, value);
            }
            else
            {
                Debug.LogWarning("SoundManager not ready");
            }
        }
    }

    /// <summary>
    /// Write-only: sets mute on all three sources and saves the sound-on setting as the opposite of
    /// value.
    /// </summary>
    public static bool Mute {
        set {
            if (instance)
            {
                instance.audioFx.mute = value;
                instance.audioFx2.mute = value;
                instance.audioAmbiant.mute = value;
				
				DataManager.GetInstance().saveSound(!value);
            }
            else
            {
                Debug.LogWarning("SoundManager not ready");
            }
        }
    }

    /// <summary>
    /// Covers both fx sources but is not saved; the getter reads audioFx only.
    /// </summary>
    public static bool MuteFx {
        get { return (instance) ? instance.audioFx.mute : false; }
        set {
            if (instance)
            {
                instance.audioFx.mute = value;
                instance.audioFx2.mute = value;
            }
            else
            {
                Debug.LogWarning("SoundManager not ready");
            }
        }
    }

    public static bool MuteAmbiant {
        get { return (instance) ? instance.audioAmbiant.mute : false; }
        set {
            if (instance)
            {
                instance.audioAmbiant.mute = value;
            }
            else
            {
                Debug.LogWarning("SoundManager not ready");
            }
        }
    }

    /// <summary>
    /// True when there is no instance or when the ambient source is not playing, whether stopped or
    /// paused.
    /// </summary>
    public static bool IsPaused {
        get { return (instance) ? !instance.audioAmbiant.isPlaying : true; }
    }

    //-------------------------------
    public static void playFx(AudioClip _clip) {
        // Re-applies the stored fx volume to audioFx, undoing a custom volume left there by the
        // two-argument playFx.
        SoundManager.VolumeFx = SoundManager.VolumeFx;
        if (instance)
        {
            instance.audioFx.clip = _clip;
            instance.audioFx.Play();
        }
        else
        {
            Debug.LogWarning("SoundManager not ready");
        }
    }

    public static void playFx2(AudioClip _clip)
    {
        SoundManager.VolumeFx = SoundManager.VolumeFx;
        if (instance)
        {
            instance.audioFx2.clip = _clip;
            instance.audioFx2.Play();
        }
        else
        {
            Debug.LogWarning("SoundManager not ready");
        }
    }

    public static void playFx(AudioClip _clip, float _customVolume) {
        if (instance)
        {
            instance.audioFx.clip = _clip;
            // The custom volume is neither clamped nor stored here; it stays on audioFx until the
            // next one-argument playFx or a VolumeFx set.
            instance.audioFx.volume = _customVolume;
            instance.audioFx.Play();
        }
        else
        {
            Debug.LogWarning("SoundManager not ready");
        }
    }

    public static void playAmbiant(AudioClip _clip, bool _fade) {
        // Same clip already loaded means no restart and no fade; a null clip matches after a
        // stop.
        if (instance && instance.audioAmbiant.clip == _clip) {
            return;
        }
        if (instance)
        {
            if (_fade)
            {
                // The clip is swapped inside the coroutine after the fade-out, so
                // audioAmbiant.clip keeps the old clip for about a second. Each call starts its
                // own coroutine.
                instance.StartCoroutine(instance.fadeToNextClip(_clip));
            }else
            {
                instance.audioAmbiant.Stop();
                instance.audioAmbiant.clip = _clip;
                instance.audioAmbiant.Play();
            }
        }
        else
        {
            Debug.LogWarning("SoundManager not ready");
        }
    }

    /// <summary>
    /// Toggles: pauses a playing ambient source, and calls Play otherwise.
    /// </summary>
    public static void pauseAmbiant(bool _fade) {
        if (instance)
        {
            if (instance.audioAmbiant.isPlaying)
                instance.audioAmbiant.Pause();
            else
                instance.audioAmbiant.Play();
        }
        else
        {
            Debug.LogWarning("SoundManager not ready");
        }
    }

    public static void stopAmbiant(bool _fade) {
        if (instance)
        {
            if (_fade)
            {
                instance.StartCoroutine(instance.fadeToStop());
            }else
            {
                instance.audioAmbiant.Stop();
                // Clearing the clip lets a later playAmbiant with the same clip start again,
                // instead of being skipped by its same-clip check.
                instance.audioAmbiant.clip = null;
            }
        }
        else
        {
            Debug.LogWarning("SoundManager not ready");
        }
    }

    //-------------------------------
    private float setVolume (AudioSource _source, float _value) {
        // Example: -0.2 becomes 0 and 1.5 becomes 1. The clamped value is returned, so callers
        // store what the source got.
        if (_value < 0f) _value = 0f;
        else if (_value > 1f) _value = 1f;
        _source.volume = _value;
        return _value;
    }

    /// <summary>
    /// Fades ambient volume out over about one second, swaps the clip, then fades back in over
    /// about one second, scaling from ambiantVolume.
    /// </summary>
    private IEnumerator fadeToNextClip (AudioClip _clip) {
        float duration = 1f;
        // timeStart is the time the fade ends, so timer counts down the seconds left.
        float timeStart = Time.timeSinceLevelLoad + duration;
        float timer = duration;
        
        // Each yield waits one frame, and the loop ends once less than 0.1 s is left, at about 10%
        // volume. Example: with ambiantVolume 0.8 and 0.5 s left, the volume is 0.4.
        while (timer > 0.1f) {
            yield return true;
            timer = timeStart - Time.timeSinceLevelLoad;
            this.audioAmbiant.volume = this.ambiantVolume * timer / duration;
        }
        this.audioAmbiant.Stop();
        this.audioAmbiant.clip = _clip;
        this.audioAmbiant.Play();
        timeStart = Time.timeSinceLevelLoad + duration;
        timer = duration;
        while (timer > 0.1f)
        {
            yield return true;
            timer = timeStart - Time.timeSinceLevelLoad;
            // A mirror of the fade-out: volume rises from near 0 to about 90% of ambiantVolume,
            // and the line after the loop snaps it to full.
            this.audioAmbiant.volume = this.ambiantVolume * (1f - timer / duration);
        }
        this.audioAmbiant.volume = this.ambiantVolume;
    }

    /// <summary>
    /// Fades out over 0.4 s, reaching about 25% (0.1 of 0.4) before stopping.
    /// </summary>
    private IEnumerator fadeToStop () {
        float duration = 0.4f;
        float timeStart = Time.timeSinceLevelLoad + duration;
        float timer = duration;

        while (timer > 0.1f) {
            yield return true;
            timer = timeStart - Time.timeSinceLevelLoad;
            this.audioAmbiant.volume = this.ambiantVolume * timer / duration;
        }
        this.audioAmbiant.Stop();
        // The clip is cleared as in stopAmbiant, and the volume is restored so the next play is
        // not silent.
        this.audioAmbiant.clip = null;
        this.audioAmbiant.volume = this.ambiantVolume;
    }
}

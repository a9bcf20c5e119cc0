/*
 * Plays a configured clip through the static SoundManager API, as fx or as ambient, with or
 * without a fade. Every play method first calls randomizeClip, which replaces clip with a random
 * entry of randomClips when that array is non-empty. play and stop choose their route from
 * defaultSound and defaultPlayMode. playOnEnable and stopOnLevelLoaded connect these to enabling
 * and scene loads.
 */
using UnityEngine;

public class SoundLaunch : MonoBehaviour {
    /// <summary>
    /// When non-empty, this overrides clip on every play.
    /// </summary>
    [SerializeField]
    private AudioClip[] randomClips;
    [SerializeField]
    private AudioClip clip;
    [SerializeField]
    private bool playOnEnable;
    [SerializeField]
    private bool stopOnLevelLoaded;
    [SerializeField]
    private eSoundType defaultSound;
    [SerializeField]
    private eSoundPlayMode defaultPlayMode;

    //-------------------------------
    public void playAsFx()
    {
        this.randomizeClip();
        SoundManager.playFx(this.clip);
    }

    public void playAsFx2()
    {
        this.randomizeClip();
        SoundManager.playFx2(this.clip);
    }

    /// <summary>
    /// Uses the same source as playAsFx, but the custom volume stays on that source until
    /// SoundManager re-applies its stored fx volume.
    /// </summary>
    public void playAsFx(float _customVolume)
    {
        this.randomizeClip();
        SoundManager.playFx(this.clip, _customVolume);
    }

    public void playAsAmbiant()
    {
        this.randomizeClip();
        SoundManager.playAmbiant(this.clip, false);
    }

    public void playAsAmbiantWithFade()
    {
        this.randomizeClip();
        SoundManager.playAmbiant(this.clip, true);
    }

    public void play()
    {
        // Only eSoundType.Fx plays as fx. Any other type, Both included, plays as ambient, faded
        // unless defaultPlayMode is normal.
        if (this.defaultSound == eSoundType.Fx)
        {
            this.playAsFx();
        }else
        {
            if (this.defaultPlayMode == eSoundPlayMode.normal)
                this.playAsAmbiant();
            else
                this.playAsAmbiantWithFade();
        }
    }



    public void stopAmbiant()
    {
        SoundManager.stopAmbiant(false);
    }

    public void stopAmbiantWithFade()
    {
        SoundManager.stopAmbiant(true);
    }

    public void stop()
    {
        // Fx sounds have no stop. For other types, stop acts on the shared ambient source whether
        // or not this component started it.
        if (this.defaultSound == eSoundType.Fx)
        {
            Debug.LogWarning("Cant stop fx sound");
        }
        else
        {
            if (this.defaultPlayMode == eSoundPlayMode.normal)
                this.stopAmbiant();
            else
                this.stopAmbiantWithFade();
        }
    }

    //-------------------------------
    void OnEnable()
    {
        if (this.playOnEnable == true)
        {
            // Until SoundManager exists, OnEnable re-invokes itself by name every 0.5 s; once it
            // is ready, it plays once.
            if (SoundManager.IsReady == true)
                this.play();
            else
                Invoke("OnEnable", 0.5f);
        }
    }

    /// <summary>
    /// Unity calls this after a scene loads; the SoundManager survives the load, so ambient sound
    /// keeps playing unless stopped here.
    /// </summary>
    void OnLevelWasLoaded()
    {
        if (this.stopOnLevelLoaded == true)
        {
            this.stop();
        }
    }

    //-------------------------------
    
    public void setClip (AudioClip _clip) {
        // A clip set here is replaced on the next play whenever randomClips is non-empty.
        this.clip = _clip;
    }

    private void randomizeClip()
    {
        if (this.randomClips != null && this.randomClips.Length > 0)
        {
            // The int overload of Random.Range excludes its upper bound, so the index runs from 0
            // to Length - 1; three clips give 0, 1 or 2.
            this.clip = this.randomClips[Random.Range(0, this.randomClips.Length)];
        }
    }
}

/*
 * Plays looped sound effects for one object through a second AudioSource added at Awake. The
 * object's existing AudioSource acts as a reference sound that each effect stops. Init must run
 * before playMobSound, since it creates the SoundPlayer that plays clips by id on the added
 * source. stopSounds starts a one-second fade, driven by Update, that ends with the added source
 * muted.
 */
using UnityEngine;

public class FxController : MonoBehaviour {

    private SoundPlayer soundPlayer;

    private AudioSource audioSource;
    private AudioSource referenceAudioSource;

    public ClipAudio[] clipAudios;

    public string referenceClipName;

    private float startFadeOutTimer = -1f;

    public AudioSource getAudioSource() {
        return audioSource;
    }

    void Awake() {
        // The existing AudioSource is read before AddComponent, so the two fields point to
        // different sources.
        referenceAudioSource = gameObject.GetComponent<AudioSource>();
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        audioSource.minDistance = 8;
        audioSource.maxDistance = 14;
        audioSource.spread = 0.0f;
        audioSource.pan = 1.0f;
        audioSource.loop = true;
        
    }
    
    // start fading out the sounds
    private void stopSounds() {
        startFadeOutTimer = Time.time;
    }

    // Update is called once per frame
    void Update() {
        // Each frame, Lerp starts from the current volume with t equal to the seconds elapsed, so
        // the drop speeds up and reaches zero at t = 1. After that second the source is muted and
        // the timer is reset. Volume and mute are not restored here.
        if (startFadeOutTimer != -1f && Time.time - startFadeOutTimer <= 1f) {
            float timeSpent = Time.time - startFadeOutTimer;
            audioSource.volume = Mathf.Lerp(audioSource.volume, 0f, timeSpent);
        } else if (startFadeOutTimer != -1f && Time.time - startFadeOutTimer > 1f) {
            startFadeOutTimer = -1f;
            audioSource.mute = true;
        }
    }

    // init with parameters
    public void Init() {
        soundPlayer = gameObject.AddComponent<SoundPlayer>();
        soundPlayer.Init(clipAudios, audioSource, false);
    }

    private void playReferenceSound() {
        if (!referenceAudioSource.isPlaying) {
            referenceAudioSource.Play();
        }
    }

    // play effect only one time
    public void playMobSound(string id, bool  check) {
        // Without check, the added source is stopped and id starts. With check, id starts only if
        // that clip is not already playing.
        if (!check) {
            audioSource.Stop();
            soundPlayer.play(id);
        } else {
            if (!soundPlayer.IsPlayingClip(id)) {
                soundPlayer.play(id);
            }
        }
        if (referenceAudioSource != null) {
            referenceAudioSource.Stop();
        }
    }

    //stop sound
    public void stopSound(string soundToStop) {
        // Stops the added source, whatever clip it is playing.
        audioSource.Stop();
    }

    public SoundPlayer getSoundPlayer() {
        return soundPlayer;
    }
}

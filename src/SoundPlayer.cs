/*
 * Plays, on the one AudioSource passed to Init, a random clip from the ClipAudio whose id matches,
 * and tells whether that source is playing one of that id's clips; Init must run before either
 * call.
 */
using UnityEngine;

// plays a random clip of the ClipAudio asked for on one source
public class SoundPlayer : MonoBehaviour {

    private ClipAudio[] clipAudios;
    private AudioSource audioSource;
    private bool loop;

    public void Init(ClipAudio[] clips, AudioSource source, bool loop) {
        clipAudios = clips;
        audioSource = source;
        this.loop = loop;
    }

    private ClipAudio getClipAudio(string id) {
        foreach (ClipAudio clipAudio in clipAudios) {
            if (clipAudio.id == id) return clipAudio;
        }
        Debug.Log("no sound with id " + id);
        return null;
    }

    public void play(string id) {
        ClipAudio clipAudio = getClipAudio(id);
        if (clipAudio == null) return;
        // Random.Range with ints excludes the upper bound, so the index runs from 0 to Length - 1.
        audioSource.clip = clipAudio.audioClips[Random.Range(0, clipAudio.audioClips.Length)];
        audioSource.loop = loop;
        audioSource.Play();
    }

    public bool IsPlayingClip(string id) {
        ClipAudio clipAudio = getClipAudio(id);
        // True only when the source is playing and its current clip is in that id's list; an
        // unknown id gives false.
        return clipAudio != null && audioSource.isPlaying && System.Array.IndexOf(clipAudio.audioClips, audioSource.clip) >= 0;
    }
}

/*
 * Serializable group of audio clips under an id; ToString reports the id and the clip count.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ClipAudio {

    // must be unique
    public string id;

    public AudioClip[] audioClips;

    public override string ToString() {
        return "ClipAudio [" + id + "] " + audioClips.Length;
    }
}

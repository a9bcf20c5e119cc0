// Stand-in for the movie plug-in: Play() runs for the movie's length, then raises onFinished.
using UnityEngine;

public class MobileMovieTexture : MonoBehaviour {
    public delegate void OnFinished(MobileMovieTexture sender);
    public event OnFinished onFinished;

    public float length;

    public void Play() {
        Invoke("Finish", length);
    }

    void Finish() {
        if (onFinished != null) onFinished(this);
    }
}

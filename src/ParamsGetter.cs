/*
 * Gives the device's largest supported texture size, read from Unity's SystemInfo.
 */
using UnityEngine;

// device parameters
public static class ParamsGetter {
    public static int maxTextureSize {
        get { return SystemInfo.maxTextureSize; }
    }
}

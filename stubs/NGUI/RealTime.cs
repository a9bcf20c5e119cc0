// Stand-in for the UI kit's RealTime: frame time unaffected by time scale (the engine stand-in has none).
using UnityEngine;

public static class RealTime
{
    public static float deltaTime { get { return Time.deltaTime; } }
}

// Scenes of the game: placeholder until built.
using UnityEngine;

public static partial class Scenes
{
    static void MagicJourney() { Kit.Camera(); }
}

// Scenes of the game: placeholder until built.
using UnityEngine;

public static partial class Scenes
{
    static void PloufTreasures() { Kit.Camera(); }
    static void PloufTreasuresLevel(int index) { }
}

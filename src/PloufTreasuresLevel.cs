/*
 * Marks the root of a loaded level scene for the manager.
 */
using UnityEngine;

public class PloufTreasuresLevel : MonoBehaviour {
}

/*
 * Both checks return false unconditionally, so callers always take their non-iPad, non-iPhone
 * path.
 */
using UnityEngine;

public class IOSDevice : MonoBehaviour {

    public static bool isIpad () {
        return false;
    }    

    public static bool isIphone () {
        return false;
    }
}

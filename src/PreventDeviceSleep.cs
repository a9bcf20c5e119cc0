/*
 * On Start, sets the global sleep timeout so the screen never dims or sleeps, until other code
 * changes it.
 */
using UnityEngine;

public class PreventDeviceSleep : MonoBehaviour {
	
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}

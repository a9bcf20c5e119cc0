/*
 * Loads, by name, the scene set in the serialized sceneName field when loadLevel is called.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour {

    [SerializeField]
    private string sceneName;


    public void loadLevel () {
        Application.LoadLevel(this.sceneName);
    }
}

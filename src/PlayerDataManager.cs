using UnityEngine;

//not used anymore
public class PlayerDataManager : MonoBehaviour {

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }
}

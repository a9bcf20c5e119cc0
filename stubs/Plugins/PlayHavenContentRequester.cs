// Stand-in for the ads plug-in's content requester: prints the placement asked for (no ad server).
using UnityEngine;

namespace PlayHaven {
    public class PlayHavenContentRequester : MonoBehaviour {
        public string placement;

        public void Request() {
            Debug.Log("ad requested for placement " + placement);
        }
    }
}

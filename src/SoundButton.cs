/*
 * Shows one of two sprites for the mute state of a sound category, and flips that state through
 * SoundManager when toggleSound is called.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour {
    [SerializeField]
    private eSoundType soundType;
    [SerializeField]
    private UISprite soundOnSprite;
    [SerializeField]
    private UISprite soundOffSprite;

    private void OnEnable()
    {
        if (SoundManager.IsReady == true)
        {
            bool isMute;
            // Any type other than Fx, including Both, shows the ambient mute state.
            if (this.soundType == eSoundType.Fx) isMute = SoundManager.MuteFx;
            else isMute = SoundManager.MuteAmbiant;
            this.soundOnSprite.enabled = !isMute;
            this.soundOffSprite.enabled = isMute;
        }else
        {
            // SoundManager is not up yet, so OnEnable is retried by name every 0.5 s until it is.
            Invoke("OnEnable", 0.5f);
        }
    }


    public void toggleSound () {
        // Does nothing while SoundManager is not ready.
        if (SoundManager.IsReady == true)
        {
            bool isMute = false;
            switch (this.soundType)
            {
                case eSoundType.Fx: 
                    isMute = !SoundManager.MuteFx;
                    SoundManager.MuteFx = isMute;
                    break;
                case eSoundType.Ambiant:
                    isMute = !SoundManager.MuteAmbiant;
                    SoundManager.MuteAmbiant = isMute;
                    break;
                case eSoundType.Both:
                    // Both reads the ambient state, flips it and applies it to all three sources
                    // through Mute, which also saves it; the Fx and Ambiant cases are not saved.
                    // For example, with ambient muted and fx on, Both unmutes everything.
                    isMute = !SoundManager.MuteAmbiant;
                    SoundManager.Mute = isMute;
                    break;
            }
            // Muted shows only soundOffSprite; unmuted shows only soundOnSprite.
            this.soundOnSprite.enabled = !isMute;
            this.soundOffSprite.enabled = isMute;
        }
    }
}

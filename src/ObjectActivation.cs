using UnityEngine;

public class ObjectActivation : MonoBehaviour {

    [SerializeField]
    private GameObject target; // cibla
    [SerializeField]
    private bool activateOnEnable; // permet d'activer l'objet
    [SerializeField]
    private bool deactivateOnEnable; // permet de desactiver l'objet

    
    
    /// <summary>
    /// Runs once in Awake, not on every enable, despite the field names; activateOnEnable wins if
    /// both flags are set.
    /// </summary>
    void Awake() {
        // pas de cible choisie
        if (!this.target) {
            // With no target the component acts on its own object, so deactivating hides this
            // script too.
            this.target = this.gameObject;
        }
        // on active l'objet
        if (this.activateOnEnable) {
            this.activate(true);
        }
        // on desactive l'objet
        else if (this.deactivateOnEnable) {
            this.activate(false);
        }
    }
    // en BOOL
    public void activate (bool _true) {
        if (this.target) {
            this.target.SetActive(_true);
        }
    }
    // on/off simplifié
    public void activateTrue () {
        this.activate(true);
    }
    public void activateFalse () {
        this.activate(false);
    }

    // inversion
    public void toggle () {
        // Flips activeSelf, ignoring whether a parent is inactive.
        if (this.target) {
            this.target.SetActive(!this.target.activeSelf);
        }
    }
}

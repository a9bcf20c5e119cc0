/*
 * Reports a touch on a hidden object to PloufTreasuresGameManager. Once the manager accepts it,
 * the object fades and grows for one second, then deactivates.
 */
using UnityEngine;
using System.Collections;


public class PloufTreasuresHiddenObject : MonoBehaviour {

    // transition
    private const float fadeDuration = 1.0f;
    private const float disapearScale = 3;
    private PloufTreasuresGameManager gameManager;
    private UISprite objectSprite;

    [SerializeField]
    private string objectName;

    private bool isFound;

    void Start()
    {
        grabManager();
        objectSprite = GetComponent<UISprite>();
        isFound = false;
        name = this.objectName;
    }

    public void reset()
    {
        isFound = false;
        gameObject.SetActive(true);
    }

    public string getName()
    {
        return objectName;
    }

    private void grabManager()
    {
        gameManager = PloufTreasuresGameManager.Instance;
    }

    // call when touched
    public void onObjectSelected()
    {
        // If the manager was not found yet, this touch only fetches it and is not counted. isFound
        // blocks repeat validation while the fade plays.
        if (gameManager == null)
        {
            grabManager();
        }
        else if (!isFound)
        {
            if (gameManager.validateObject(this))
            {
                isFound = true;
                StartCoroutine(disapear());
            }
        }
    }

    /// <summary>
    /// Alpha falls from 1 to 0 as scale grows to four times the original; halfway, alpha is 0.5 and
    /// scale 2.5. Both are restored after deactivation so reset can show the object again.
    /// </summary>
    private IEnumerator disapear()
    {
        float startTime = Time.timeSinceLevelLoad;
        float timer = 0.0f;
        Transform trans = this.transform;
        Vector3 scale = trans.localScale;
        while (timer < fadeDuration)
        {
            objectSprite.alpha = 1.0f - timer / fadeDuration;
            trans.localScale = scale * (1 + (timer * disapearScale) / fadeDuration);
            yield return true;
            timer = Time.timeSinceLevelLoad - startTime;
        } // while

        gameObject.SetActive(false);
        objectSprite.alpha = 1;
        trans.localScale = scale;
        
    } // disapear

} // class PloufTreasuresHiddenObject

/*
 * Runs a cleaning overlay: sprites fade in, then the player wipes each away by pointing at it.
 * enableAntiSpam hooks each SpriteAlphaController's fade callbacks. Finished fade-ins arm the
 * colliders, and finished fade-outs count toward closing the overlay.
 */
using UnityEngine;

public class AntiSpamController : MonoBehaviour {

	[SerializeField]
	private GameObject helpPopup;
	[SerializeField]
	private SpriteAlphaController[] alphaControllers;
	[SerializeField]
	private int validationMinRate=80;
	[SerializeField]
	private SoundLaunch cleanFx;
	
	private int validationCounter;
	private int colliderEnabling;
	private bool disabling;

	/// <summary>
	/// Colliders stay off until every sprite has finished fading in. Activating the object last
	/// starts Update.
	/// </summary>
	public void enableAntiSpam(){
		disabling=false;
		validationCounter=0;
		colliderEnabling=0;
		for(int i=0;i<alphaControllers.Length;i++){
			alphaControllers[i].GetComponent<Collider>().enabled=false;
			alphaControllers[i].callOnFinishIncrease(incrementColliderEnabling);
			alphaControllers[i].callOnFinishDecrease(incrementValidationCounter);
			alphaControllers[i].stopDecrease();
			alphaControllers[i].startIncrease();
		}
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Raycasts from the mouse each frame; a hit sprite starts fading out and loses its collider so
	/// it counts once.
	/// </summary>
	void Update () {
		Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit[] result=Physics.RaycastAll(ray,1000);
		foreach(RaycastHit res in result){
			SpriteAlphaController sa=res.collider.GetComponent<SpriteAlphaController>();
			if(sa){
				sa.startDecrease();
				res.collider.enabled=false;
				cleanFx.playAsFx(0.5f);
				helpPopup.SetActive(false);
			}
		}
	}

	private void incrementValidationCounter(){
		validationCounter++;
		// With 10 sprites and a rate of 80, the ninth finished fade-out passes (10*80)/100 = 8 and
		// fades all the rest; the tenth closes the overlay.
		if(validationCounter==alphaControllers.Length){
			disableAntiSpam ();
		}else if(!disabling&&validationCounter>(alphaControllers.Length*validationMinRate)/100){
			disabling=true;
			for(int i=0;i<alphaControllers.Length;i++){
				alphaControllers[i].stopIncrease();
				alphaControllers[i].startDecrease();
			}
		}
	}

	private void incrementColliderEnabling(){
		colliderEnabling++;
		if(colliderEnabling==alphaControllers.Length){
			helpPopup.SetActive(true);
			for(int i=0;i<alphaControllers.Length;i++){
				alphaControllers[i].GetComponent<Collider>().enabled=true;
			}
		}
	}

	public void disableAntiSpam(){
		gameObject.SetActive(false);
		for(int i=0;i<alphaControllers.Length;i++){
			alphaControllers[i].stop();
			alphaControllers[i].setAlpha(0);
		}
	}
}

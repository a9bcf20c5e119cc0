/*
 * Pages through an array of grids, tracking one current index. Every move sends PlayReverse to the
 * page being left, then ShowCollection sends PlayForward to the new page and sets the edge arrows.
 * When a UICenterOnChild drag settles, closestGrid finds the grid nearest the center and sends
 * OnPress to that grid's bullet. Start caches the centering component that OnDestroy unsubscribes
 * from.
 */
using UnityEngine;

public class InteractiveGridsHUDManager : MonoBehaviour {

	public UIGrid[] grids;
	private int currentGridIndex;
	
	public UISprite arrowLeft;
	public UISprite arrowRight;
	
	public GameObject[] bullets;

	private UICenterOnChild centerOnChild;
	
	private bool firstTime;
	
	private void Start () {
		centerOnChild = GetComponent<UICenterOnChild>();
		centerOnChild.onFinished += closestGrid;
		
		currentGridIndex = 0;
		ShowCollection();
	}
	
	private void OnDestroy () {
		centerOnChild.onFinished -= closestGrid;
	}

	public void closestGrid(){ 
		float closestDist = -1;
		int closestI = 0;
		
		for(int i = 0; i < grids.Length; i++){
			// Near zero for the centered page, since the panel moves opposite its children; for
			// example, a parent at 600 with the panel at -600 gives 0.
			float currDist = grids[i].transform.parent.localPosition.x + transform.localPosition.x; //add other transform for the other grid
			if(currDist < 0) currDist *= -1;
			// The -1 start means the first grid is always taken, and on ties the earlier index
			// wins.
			if(closestDist < 0 || closestDist > currDist){
				closestDist = currDist;
				closestI = i;
			}
			
		}
		
		Debug.Log("on press " + bullets[closestI]);
		
	
		bullets[closestI].SendMessage("OnPress", true);
	}

	
	public void SwapToNextCollection(){
		grids[currentGridIndex].BroadcastMessage("PlayReverse");
		
		currentGridIndex++;		
		
		// On the last page the same grid is reversed, then played forward again.
		if(currentGridIndex > grids.Length-1) currentGridIndex = grids.Length-1;
			
		ShowCollection();
	}
	
	public void SwapPrevCollection(){
		grids[currentGridIndex].BroadcastMessage("PlayReverse");
		
		currentGridIndex--;
		if(currentGridIndex <= 0) currentGridIndex = 0;
		
		ShowCollection();
		
	}
	
	public void SwapToBullet(GameObject _sender){
		Debug.Log("swap to bullet");
		for(int i = 0; i < bullets.Length; i++){
			// Bullets without a matching grid, or the current page's bullet, change nothing.
			if(_sender == bullets[i] && i < grids.Length && currentGridIndex != i){
				grids[currentGridIndex].BroadcastMessage("PlayReverse");
				
				grids[i].transform.parent.SendMessage("OnClick");
				
				currentGridIndex = i;	
				Debug.Log("swap to " + i);
				ShowCollection();

			}
		}
	}
	
	private void ShowCollection(){
		if(arrowLeft && arrowRight)
			ShowArrows();
		
		grids[currentGridIndex].BroadcastMessage("PlayForward");
	}
	
	private void ShowArrows(){
		// With a single grid both arrows stay hidden.
		if(currentGridIndex > 0 && grids.Length-1 > 0){
			arrowLeft.enabled = true;
		}else{
			arrowLeft.enabled = false;
		}
		
		if(currentGridIndex < grids.Length-1 && grids.Length-1 > 0){
			arrowRight.enabled = true;
		}else{
			arrowRight.enabled = false;
		}
	}
}

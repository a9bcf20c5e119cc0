/*
 * Once a screenshot is requested, captures the area around a container's renderer as a PNG and
 * writes it under the persistent data path. It also hands the bytes to ScreenshotManager, then
 * re-enables the save button after one second.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Camera))]
public class ScreenShotController : MonoBehaviour
{
	private bool takeIt;
	private bool takeIt2;
 	public GameObject container;
	public GameObject saveBtn;
	
	void Awake()
	{
	}
 
	void OnPostRender()
	{
		// A request waits one extra rendered frame before the pixels are read.
		if (takeIt)
		{
			takeIt = false;
			takeIt2 = true;
		}
		
		else if (takeIt2)
		{
			takeIt2 = false;
			Vector3 pos1 = camera.WorldToScreenPoint(container.renderer.bounds.min);
			Vector3 pos2 = camera.WorldToScreenPoint(container.renderer.bounds.max);
			
			// Adds a 5-pixel margin on each side. Bounds at (100,200) and (300,350) give a
			// rectangle starting at (95,195) that is 210 by 160.
			Rect screenShot = new Rect(Mathf.Round(pos1.x) - 5, Mathf.Round(pos1.y) - 5, Mathf.Round(pos2.x - pos1.x) + 10, Mathf.Round(pos2.y - pos1.y) + 10);
			
			int height = (int)screenShot.height;
			int width = (int)screenShot.width;
        	Texture2D screenImage = new Texture2D(width, height, TextureFormat.RGB24, false);
        	screenImage.ReadPixels(screenShot, 0, 0, false);
        	screenImage.Apply();
           
			//Save & store the screenshot
	        string dateText = System.DateTime.Now.ToString();
			// Slashes, spaces and colons are replaced so the current time can be used in a file
			// name.
			dateText = dateText.Replace( "/", "-" ).Replace( " ", "_" ).Replace( ":", "-" );
			
			string path = Application.persistentDataPath + "/Coloriage_" + dateText + ".png";
        	byte[] bytes = screenImage.EncodeToPNG();
			ES2.SaveRaw(bytes, path);
			
			//add into the device
			StartCoroutine(ScreenshotManager.SaveExisting(bytes, "Coloriage_" + dateText + ".png", false));
			StartCoroutine(TestCoroutine());
			Destroy(screenImage);
		}
	}
	
	IEnumerator TestCoroutine()
	{
		yield return new WaitForSeconds(1.0f);
		ScreenshotTaken();
	}
 
	public void TakeScreenshot()
	{
		
		takeIt = true;
		saveBtn.collider.enabled = false;
		saveBtn.SetActive(true);
	}

	public void ScreenshotTaken()
	{
		saveBtn.collider.enabled = true;
		saveBtn.SetActive(true);
	}
	
	public static void saveToGalery(string path)
    {
    }
}

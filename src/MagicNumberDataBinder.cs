/*
 * Holds inspector settings only: four tag strings, three folder or resource paths and a game
 * manager reference; no behaviour is defined here.
 */
using UnityEngine;

public class MagicNumberDataBinder : MonoBehaviour {

	public string questionTag="[QUESTION]";
	public string pictureTag="[PICTURE]";
	public string answerTag="[ANSWER]";
	public string propositionListTag="[PROPOSITIONS]";
	public MagicNumberGameManager gameManagerTarget;

	public string questionPicturesFolderPath;
	public string questionTextFileResourcesPath;
	public string assetDestinationFolderPath;

}

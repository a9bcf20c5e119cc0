/*
 * Holds one question's data: localisation tag, picture, correct number and the numbers offered as
 * answers.
 */
using UnityEngine;

public class MagicNumberAsset : ScriptableObject {
	public string defaultQuestionText;
	public string questionLocalisationTag;
	public Texture questionPicture;
	
	public int CorrectAnswer;
	public int[] propositionList;
}

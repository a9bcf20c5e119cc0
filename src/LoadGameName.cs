/*
 * Maps clicked buttons to level names. The sender is looked up in the pair list, and after a
 * two-second wait the transition manager loads the matching level.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ObjectStringPair
{
	public GameObject m_gameObject;
	public string m_string;
}

public class LoadGameName : MonoBehaviour
{
	[SerializeField] private ObjectStringPair[] buttonReferences;
	
	public void onGameChoosed(GameObject _sender)
	{
		if(buttonReferences != null)
		{
			for(int i = 0; i < buttonReferences.Length; i++)
			{
				if(_sender == buttonReferences[i].m_gameObject)
				{
					StartCoroutine(loadGame(buttonReferences[i].m_string));
					return;
				}
			}
			
			// Reached only when no pair matches the sender.
			Debug.Log("didnt work");
		}
	}
	
	IEnumerator loadGame(string _name)
	{
		yield return new WaitForSeconds(2f);
		SceneTransitionManager.instance.showCustomLevel(_name);
	}
}

/*
 * Fires the door Animator's "Opens" trigger when playOpen is called.
 */
using UnityEngine;

public class ClosetAnim : MonoBehaviour {

	[SerializeField] private Animator doorAnim;
	
	public void playOpen()
	{
		doorAnim.SetTrigger("Opens");
	}
}

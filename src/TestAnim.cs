using UnityEngine;

public class TestAnim : MonoBehaviour {

	public Animator anim;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Pressing the A key fires the same "Opens" trigger as ClosetAnim.
		if(Input.GetKeyUp(KeyCode.A))
		{
			anim.SetTrigger("Opens");
		}
	}
}

using UnityEngine;

public class ComponentActivation : MonoBehaviour {

	[SerializeField] private MonoBehaviour target;
	
	public void enable(bool _true)
	{
		// The test uses Unity's object check, so a destroyed target is skipped as well as an
		// unset one.
		if(target)
		{
			target.enabled = _true;
		}
	}
	
	public void enableTrue()
	{
		enable(true);
	}
	
	public void enableFalse()
	{
		enable(false);
	}
	
	public void toggle()
	{
		if(target)
		{
			target.enabled = !target.enabled;
		}
	}
	
}

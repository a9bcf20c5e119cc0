/*
 * Counts a label up from 0 to a goal, one step per countDelay seconds, then calls the optional
 * callback once. A startIncrement overload must run first, since it fetches the label and clears
 * done.
 */
using UnityEngine;

public class LabelIncrementDisplay : MonoBehaviour {
	
	private UILabel m_label;
	[SerializeField] private int goalNumber;
	[SerializeField] private string stringFormat;
	[SerializeField] private float countDelay;
	
	private float timer;
	private bool done;
	
	public delegate void simpleCallback();
	simpleCallback callbackMethod;
	
	void Awake () {
		done = true;
	}
	
	public void startIncrement()
	{
		m_label = GetComponent<UILabel>();
		timer = 0;
		done = false;
	}
	
	public void startIncrement(int _goal, simpleCallback _callback)
	{
		callbackMethod = _callback;
		goalNumber = _goal;
		startIncrement();
	}

	void Update () 
	{
		if(done)
			return;
		
		timer += Time.deltaTime;
		int r = Mathf.FloorToInt(timer/countDelay);
		// Example: countDelay 0.1 and goal 5; at timer 0.62, r is 6, so 5 is shown and counting
		// stops.
		if(r > goalNumber)
		{
			r = goalNumber;
			done = true;
			
			if(callbackMethod != null)
			{
				callbackMethod();
			}
		}
		
		m_label.text = r.ToString(stringFormat);
	}
}

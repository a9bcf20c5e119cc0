/*
 * Types text into the label one character per charDelay, then shows an empty label and starts
 * again.
 */
using UnityEngine;

public class LabelProgressiveDisplay : MonoBehaviour
{
	private UILabel m_label;
	[SerializeField] private string text;
	[SerializeField] private float charDelay;
	
	private float timer;
	private int currentIndex;
	
	void Start ()
	{
		m_label = GetComponent<UILabel>();
		timer = 0;
		currentIndex = 0;
	}
	
	void Update ()
	{
		timer += Time.deltaTime;
		if(timer > charDelay)
		{
			timer = 0f;
			// The modulo over Length+1 lets the index reach the full length before it wraps to 0.
			currentIndex = (currentIndex+1)%(text.Length + 1);
			m_label.text = text.Substring(0, currentIndex);
		}
	}
}

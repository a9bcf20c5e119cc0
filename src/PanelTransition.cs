/*
 * Drives groups of tweens and objects together for one panel transition. PlayForward runs every
 * tween forward and shows every listed object; PlayReverse runs them back and hides the objects.
 */
using UnityEngine;

public class PanelTransition : MonoBehaviour
{
	public TweenPosition[] tweenPositionTab;
	public TweenAlpha[] tweenAlphaTab;
	public TweenScale[] tweenScaleTab;
	
	public GameObject[] activatedGameObjectsTab;
	
	/// <summary>
	/// Toggle flips each tween and each object according to its own current state. Objects that
	/// start in mixed states therefore stay mixed rather than all ending the same.
	/// </summary>
	public void Toggle()
	{
		foreach (TweenPosition tweenPosition in tweenPositionTab) {
			tweenPosition.Toggle();
		}
		
		foreach (TweenAlpha tweenAlpha in tweenAlphaTab) {
			tweenAlpha.Toggle();
		}
		
		foreach (TweenScale tweenScale in tweenScaleTab) {
			tweenScale.Toggle();
		}
		
		foreach (GameObject activatedGameObject in activatedGameObjectsTab) {
			if(activatedGameObject.activeSelf)
				activatedGameObject.SetActive(false);
			else
				activatedGameObject.SetActive(true);
		}
		
	}

	public void PlayForward()
	{
		foreach (TweenPosition tweenPosition in tweenPositionTab) {
			tweenPosition.PlayForward();
		}
		
		foreach (TweenAlpha tweenAlpha in tweenAlphaTab) {
			tweenAlpha.PlayForward();
		}
		
		foreach (TweenScale tweenScale in tweenScaleTab) {
			tweenScale.PlayForward();
		}

		foreach (GameObject activatedGameObject in activatedGameObjectsTab) {
			activatedGameObject.SetActive(true);
		}
	}
	
	public void PlayReverse()
	{
		foreach (TweenPosition tweenPosition in tweenPositionTab) {
			tweenPosition.PlayReverse();
		}
		
		foreach (TweenAlpha tweenAlpha in tweenAlphaTab) {
			tweenAlpha.PlayReverse();
		}
		
		foreach (TweenScale tweenScale in tweenScaleTab) {
			tweenScale.PlayReverse();
		}
		
		foreach (GameObject activatedGameObject in activatedGameObjectsTab) {
			activatedGameObject.SetActive(false);
		}
	}
}

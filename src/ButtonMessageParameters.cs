/*
 * Component storing one int and one string parameter on a button object.
 */
using UnityEngine;

public class ButtonMessageParameters : MonoBehaviour {

	public int intParam;

	public string stringParam;

}

/*
 * Relays trigger events to the parent transform via SendMessage, named after this object's name
 * plus Enter or Exit. Each direction is gated by its own flag. Enter is logged even when its flag
 * is off.
 */
using UnityEngine;

public class ChildTrigger : MonoBehaviour
{
	public bool triggerenter = false;
	public bool triggerexit = false;
	/// <summary>
	/// Sets the defaults: enter is forwarded, exit is not.
	/// </summary>
	public ChildTrigger ()
	{
		triggerenter = true;
		triggerexit = false;
	}
	// Use this for initialization
	void Start ()
	{
	}
	
	void OnTriggerEnter (Collider arg_collider)
	{
		Debug.Log (gameObject.name + "Enter");
		if (triggerenter) {
			gameObject.transform.parent.SendMessage (gameObject.name + "Enter", arg_collider);
		}
	}
	
	void OnTriggerExit (Collider arg_collider)
	{
		if (triggerexit) {
			gameObject.transform.parent.SendMessage (gameObject.name + "Exit", arg_collider);
		}
	}
}

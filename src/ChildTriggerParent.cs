/*
 * Relays trigger enter and exit, each gated by its flag, to the assigned parent object rather than
 * the transform parent. The messages are named after this object's name plus Enter or Exit. By
 * default only enter is sent.
 */
using UnityEngine;

public class ChildTriggerParent : MonoBehaviour
{
	public GameObject parent;
	public bool triggerenter = false;
	public bool triggerexit = false;
	public ChildTriggerParent ()
	{
		triggerenter = true;
		triggerexit = false;
	}
		
	void OnTriggerEnter (Collider arg_collider)
	{
		if (triggerenter) {
			parent.SendMessage (gameObject.name + "Enter", arg_collider);
		}
	}
	
	void OnTriggerExit (Collider arg_collider)
	{
		if (triggerexit) {
			parent.SendMessage (gameObject.name + "Exit", arg_collider);
		}
	}
}

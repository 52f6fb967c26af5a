/*
 * Relays this object's collision enter and exit to its parent transform via SendMessage, named
 * after this object's name plus Enter or Exit.
 */
using UnityEngine;

public class ChildCollision : MonoBehaviour
{
	public ChildCollision() {}
	
	void OnCollisionEnter(Collision arg_collision) {

		gameObject.transform.parent.SendMessage(gameObject.name + "Enter", arg_collision);
	}
	
	void OnCollisionExit(Collision arg_collision) {

		gameObject.transform.parent.SendMessage(gameObject.name + "Exit", arg_collision);
	}
}

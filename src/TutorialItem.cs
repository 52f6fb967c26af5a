/*
 * When this item collides with an object on layer 10, it becomes a kinematic trigger with no
 * gravity and a frozen Y position, so physics stops moving it.
 */
using UnityEngine;

public class TutorialItem : MonoBehaviour {

	public string texname = string.Empty;
	UIManager ui_manager;

	void Start () {
		this.ui_manager = GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIManager>();
	}

	void OnTriggerEnter(Collider arg_colider)
	{
	}

	void OnCollisionEnter(Collision arg_collision)
	{
		if(arg_collision.gameObject.layer == 10){
			this.collider.isTrigger = true;
			this.rigidbody.useGravity = false;
			this.rigidbody.isKinematic = true;
			this.rigidbody.constraints |= RigidbodyConstraints.FreezePositionY;
		}
	}
}

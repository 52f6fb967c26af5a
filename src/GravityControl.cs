/*
 * Switches a rigidbody between two states. One is frozen, kinematic and trigger-only; the other is
 * solid and falls under gravity. Start applies the state chosen by gravity, and UseGravity
 * switches to falling at runtime. Touching a collider tagged Ground zeroes the velocity and
 * returns the body to the frozen trigger state.
 */
using UnityEngine;

public class GravityControl : MonoBehaviour
{
	public Gravity gravity = Gravity.No;

	public enum Gravity {
		No,
		Yes
	}

	// Use this for initialization
	void Start () {

		if (gravity == Gravity.No) {

            rigidbody.useGravity = false;
            rigidbody.isKinematic = true;
            // Everything is frozen and the collider becomes a trigger, so the object reports
            // overlaps but neither moves nor pushes others.
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            collider.isTrigger = true;

		} else if (gravity == Gravity.Yes) {

            rigidbody.useGravity = true;
            rigidbody.isKinematic = false;
            // Z position and every rotation axis stay frozen, so the body falls only within the XY
            // plane and never spins.
            rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
            collider.isTrigger = false;

		}
	}

    public void UseGravity()
    {
        gravity = Gravity.Yes;
        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
        rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        collider.isTrigger = false;

        collider.enabled = false;
    }
	
	void OnCollisionEnter(Collision arg_collision) {

		if (arg_collision.gameObject.tag == "Ground") {
            // Velocity is cleared before the body turns kinematic, so it stops exactly where it
            // landed.
            rigidbody.velocity = Vector3.zero;
            rigidbody.useGravity = false;
            rigidbody.isKinematic = true;
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            collider.isTrigger = true;
		}
	}
}

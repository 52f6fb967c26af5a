/*
 * A floor cell that pushes the player along its local right axis while the player touches it.
 */
using UnityEngine;

public class MovingFloor : BaseCell {

	Vector3 dir;

	public override void Init(){
		base.Init ();
	}

	public override void Rote(Vector3 rote){
		CacheTransform.Rotate (rote);

	}

	public override void EndInit(){
		// The direction is read once here, so later rotation does not change the push.
		dir = CacheTransform.right;
		Debug.Log(dir);

	}//Start

	public override void UpdateCell () {

		if(Pause ()) return;

	}//Update

	void OnCollisionEnter(Collision collision){

		if(collision.collider.tag == "Player"){
			// Moves 50 units per second, so at 60 fps that is about 0.83 per frame.
			collision.transform.position += dir *  Time.deltaTime * 50f;
		}//if

	}//OnCollisionEnter

	void OnCollisionStay(Collision collision){//当たってる間処理を記述

		if(collision.collider.tag == "Player"){
			collision.transform.position += dir *  Time.deltaTime * 50f;
		}//if

	}//OnCollisionStay

}//class

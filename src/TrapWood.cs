/*
 * A trap cell that pushes its enemy out along the cell's up axis, waits, then pulls it back, again
 * and again. While idle, a new cycle starts every interval frames, and the enemy's collider is on
 * only during a cycle.
 */
using UnityEngine;

/// <summary>
/// トラップウッド
/// </summary>
public class TrapWood : BaseCell {

	[System.FlagsAttribute]
	public enum State{
		MoveUp = 1,MoveDown = 2,MoveWait = 4,
	}//State

	Vector3 dir;
	int frame;

	State state;
	float move_waittime;
	[SerializeField]
	Transform enemy;
	[SerializeField]
	int interval;
	[SerializeField]
	float waittime;

	public override void Init(){
		base.Init ();
		enemy.collider.enabled = false;
	}

	public override void Rote(Vector3 rote){
		CacheTransform.Rotate (rote);
	}

	public override void EndInit(){
		dir = CacheTransform.up;
	}//Start

	public override void UpdateCell () {
		//ポーズ中のみ止める
		if(Pause ()) return;
		
		frame ++ ;

		EnemyMove ();

	}//Update

	void EnemyMove (){

		// A state of 0 means idle. With an interval of 120, a cycle starts at frame 120, and frame
		// resets to 0 when the enemy comes back.
		if(frame % interval == 0
		   && !MyException.HasFlag(state,State.MoveUp|State.MoveDown|State.MoveWait)){
			state = State.MoveUp;
			enemy.collider.enabled = true;
		}

		if(MyException.HasFlag(state,State.MoveUp)){
			enemy.position += dir * Time.deltaTime * 30;
			// Rises at 30 units per second until local y reaches 31.5, then waits for waittime
			// seconds.
			if(enemy.localPosition.y >= 31.5f){
				state = State.MoveWait;
				move_waittime = Time.timeSinceLevelLoad;
			}//if
		}//if

		else if(MyException.HasFlag(state,State.MoveWait)){
			if(Time.timeSinceLevelLoad - move_waittime >= waittime){
				state = State.MoveDown;
			}//if
		}//else if

		else if(MyException.HasFlag(state,State.MoveDown)){
			enemy.position -= dir * Time.deltaTime * 30;
			if(enemy.localPosition.y <= 0){
				// Puts the enemy back at local (0,0,1).
				enemy.localPosition = Vector3.forward;
				state &= ~State.MoveDown;
				frame = 0;
				enemy.collider.enabled = false;
			}//if
		}//fi

	}//EnemyMove
}//class

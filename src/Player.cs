using UnityEngine;

/// <summary>
/// The player character: walks and jumps by the Game screen's buttons, makes or breaks the
/// cookie block ahead, takes the pocket watch and reaches the goal.
/// </summary>
public class Player : MonoBehaviour
{
	// The way the player faces, Vector3.right or Vector3.left.
	public Vector3 dir;

	[SerializeField]
	private float speed = 64;

	private GameManager game_manager;

	private MapManager map_manager;

	private bool walk;

	private bool pocketwatch;

	private bool end;

	// Set once GameManager's run list runs the player, that is once play has started.
	private bool run;

	public void Init()
	{
		game_manager = Singleton<GameManager>.Instance;
		map_manager = Singleton<MapManager>.Instance;
		Turn(Vector3.right);
		game_manager.SetRun("Player", Run);
	}

	private void Run()
	{
		run = true;
		if (walk)
		{
			transform.position += dir * Time.deltaTime * speed;
		}
		if (game_manager.limittime <= 0)
		{
			End("GameOver");
		}
	}

	private void OnButtonDown(GameObject button)
	{
		// The controls act only while the stage runs.
		if (!run || PauseManager.Pause)
		{
			return;
		}
		switch (button.name)
		{
		case "Left":
			Turn(Vector3.left);
			walk = true;
			break;
		case "Right":
			Turn(Vector3.right);
			walk = true;
			break;
		case "Jump":
			// A one-cell rise, as JumpRamp computes its launch.
			rigidbody.velocity = Vector3.up * Mathf.Sqrt(2 * Mathf.Abs(Physics.gravity.y) * (16 + 32));
			break;
		case "Magic":
			Magic();
			break;
		}
	}

	private void OnButtonUp(GameObject button)
	{
		if (button.name == "Left" || button.name == "Right")
		{
			walk = false;
		}
	}

	private void Turn(Vector3 arg_dir)
	{
		dir = arg_dir;
		transform.localRotation = Quaternion.AngleAxis(arg_dir.x > 0 ? 0 : 180, Vector3.up);
	}

	// A cookie block appears in the empty cell ahead, or the cookie block ahead cracks.
	private void Magic()
	{
		Vector3 front = transform.position + dir * 32;
		BaseCell cell = null;
		float distance = 16;
		for (int i = 0; i < map_manager.Cells.Count; i++)
		{
			Vector3 gap = map_manager.Cells[i].Position - front;
			gap.z = 0;
			float d = Mathf.Sqrt(gap.x * gap.x + gap.y * gap.y);
			if (d <= distance)
			{
				distance = d;
				cell = map_manager.Cells[i];
			}
		}
		if (cell == null)
		{
			return;
		}
		if (cell.CacheGameObject.tag == "Empty")
		{
			cell.CacheGameObject.SendMessage("OnSoftFloorSet", SendMessageOptions.DontRequireReceiver);
		}
		else if (cell.CacheGameObject.tag == "SoftFloor")
		{
			cell.CacheGameObject.SendMessage("OnSoftDestroy", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		Contact(other.gameObject);
	}

	private void OnCollisionEnter(Collision collision)
	{
		Contact(collision.gameObject);
	}

	private void Contact(GameObject other)
	{
		if (other.tag == "PocketWatch")
		{
			other.SendMessage("GetPocketWatch", SendMessageOptions.DontRequireReceiver);
			pocketwatch = true;
		}
		else if (other == map_manager.Goal && other.tag == "Goal" && pocketwatch)
		{
			End("StageClear");
		}
		else if (other.tag == "Enemy" || other.tag == "TrapWood")
		{
			End("GameOver");
		}
	}

	// StageClear or GameOver goes to GameManager once.
	private void End(string message)
	{
		if (!end)
		{
			end = true;
			game_manager.SendMessage(message);
		}
	}
}

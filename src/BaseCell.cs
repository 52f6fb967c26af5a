using UnityEngine;

/// <summary>
/// Base of every map cell: MapGenerator places it, MapManager runs UpdateCell every frame and
/// EndInit once all cells exist.
/// </summary>
public class BaseCell : MonoBehaviour
{
	public int blockid;

	public int cellid;

	public GameObject CacheGameObject { get; private set; }

	public Transform CacheTransform { get; private set; }

	public Transform Parent
	{
		get
		{
			return CacheTransform.parent;
		}
	}

	public Vector3 Position
	{
		get
		{
			return CacheTransform.position;
		}
	}

	public Vector3 LocalPosition
	{
		set
		{
			CacheTransform.localPosition = value;
		}
	}

	public Vector3 LocalScale
	{
		set
		{
			CacheTransform.localScale = value;
		}
	}

	// Cached here, not in Init, because MapGenerator places the cell before Init.
	private void Awake()
	{
		CacheGameObject = gameObject;
		CacheTransform = CacheGameObject.transform;
	}

	public virtual void Init()
	{
	}

	public virtual void Rote(Vector3 rote)
	{
		CacheTransform.Rotate(rote);
	}

	public virtual void EndInit()
	{
	}

	public virtual void UpdateCell()
	{
		if (Pause())
		{
			return;
		}
	}

	protected bool Pause()
	{
		return PauseManager.Pause;
	}
}

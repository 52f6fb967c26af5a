// Replaces the Audio Toolkit's SingletonMonoBehaviour (stand-in): Instance finds the one object of T, or makes it.
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour, ISingletonMonoBehaviour where T : MonoBehaviour
{
	static T instance;

	// A destroyed instance compares equal to null, so the next use finds or makes a new one.
	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(T)) as T;
				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}

	public virtual bool isSingletonObject { get { return true; } }
}

using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Runs tagged actions after a delay in real time, so Time.timeScale does not hold them back.
/// </summary>
public class DelayAction : SingletonMonoBehaviour<DelayAction>
{
	List<DelayActionItem> ActionList = new List<DelayActionItem>();
	public string lastDoesAction = "";
	
	// Update is called once per frame
	void LateUpdate()
	{
		if(ActionList.Count == 0)
		{
			return;
		}
		
		// The list is kept sorted by due time, so only the first item needs checking. At most one
		// action runs per frame.
		if(ActionList[0].time > Time.realtimeSinceStartup)
		{
			return;
		}
		
		doAction(0);
	}


	public static void doAction(int pos)
	{
		Instance._doAction(pos);
	}

	void _doAction(int pos)
	{
		DelayActionItem _a = ActionList[pos];
		
		// Recorded before the action runs, so code inside the action already sees its own tag.
		lastDoesAction = _a.tag;

		// The action runs before removal. If it calls Set the item is looked up again; if it calls
		// Clear the item is gone, and the catch covers that.
		_a.action();
		try {
			ActionList.RemoveAt (ActionList.IndexOf (_a));
		} catch (ArgumentOutOfRangeException) {
			Debug.Log ("DelayAction LateUpdate ArgumentOutOfRangeException");
		} 
	}

	public static void doActionForce(string tag)
	{
		Instance._doActionForce(tag);
	}
	
	void _doActionForce(string tag)
	{
		// Matches the first tag that contains the given text, not only an equal one. It runs at
		// once, whatever its due time.
		int _actionNo = ActionList.FindIndex(x => x.tag.Contains(tag));
		
		if(_actionNo >= 0)
		{
			doAction(_actionNo);
		}
	}
	
	
	public struct DelayActionItem
	{
		public string tag;
		public Action action;
		public float time;
		
		public DelayActionItem(string tg, Action a, float t)
		{
			tag		= tg;
			action	= a;
			time	= t;
		}
	}
	
	public static void Set(string tag, Action action, float time)
	{
		Instance._Set(tag, action, time);
	}

	void _Set(string tag, Action action, float time)
	{
		// time is seconds from now. Duplicate tags are allowed.
		ActionList.Add(new DelayActionItem(tag, action, Time.realtimeSinceStartup + time));
		// List.Sort is not stable, so actions due at the same moment have no guaranteed order.
		ActionList.Sort((x,y) => x.time.CompareTo(y.time));
	}
	
	
	public static void Clear()
	{
		Instance._Clear();
	}

	void _Clear() {
		ActionList.Clear();
	}
}

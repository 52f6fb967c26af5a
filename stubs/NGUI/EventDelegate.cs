// Replaces NGUI's EventDelegate (stand-in): a callback kept in a list, such as a button's onClick.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public bool Execute()
	{
		if (mCallback == null)
		{
			return false;
		}
		mCallback();
		return true;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		// By index, so a callback that adds to the list does not break the loop.
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
			}
		}
	}
}

// Stand-in for NGUI's EventDelegate: a callback in a list; Set replaces the list, Add appends, Execute runs
// them all and drops the one-shot ones after they ran.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	public bool oneShot;

	private Callback mCallback;

	public EventDelegate(Callback call)
	{
		this.mCallback = call;
	}

	public bool Execute()
	{
		if (this.mCallback == null)
		{
			return false;
		}
		this.mCallback();
		return true;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback, bool oneShot = false)
	{
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Clear();
		list.Add(del);
		return del;
	}

	// A callback already in the list is not added twice.
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
	{
		foreach (EventDelegate existing in list)
		{
			if (existing.mCallback == callback)
			{
				return existing;
			}
		}
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	// Runs the delegates that are in the list when it starts; one a callback removed meanwhile is skipped.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		foreach (EventDelegate del in list.ToArray())
		{
			if (list.Contains(del))
			{
				del.Execute();
				if (del.oneShot)
				{
					list.Remove(del);
				}
			}
		}
	}
}

/*
 * Setup stores an id and callbacks for reading and writing ints and bools and for updating a mark.
 * Subclasses override the initialize, load and save hooks; here they do nothing, and save reports
 * false. The callbacks stay null until Setup runs.
 */
using System;
public class GameStatus
{
	private int itsId;

	protected Func<int, int> itsGetInt;

	protected Func<bool> itsGetBool;

	protected Action<int, int> itsSetInt;

	protected Action<bool> itsSetBool;

	protected Action itsUpdateMark;

	public void Setup(int theId, Func<int, int> theGetInt, Func<bool> theGetBool, Action<int, int> theSetInt, Action<bool> theSetBool, Action theUpdateMark)
	{
		itsId = theId;
		itsGetInt = theGetInt;
		itsGetBool = theGetBool;
		itsSetInt = theSetInt;
		itsSetBool = theSetBool;
		itsUpdateMark = theUpdateMark;
	}

	public virtual void InitializeStatus()
	{
	}

	public virtual void LoadStatus()
	{
	}

	public virtual bool SaveStatus()
	{
		return false;
	}
}

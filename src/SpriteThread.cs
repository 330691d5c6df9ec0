/*
 * Runs a loop that calls each queued SpriteAddCallBack in list order, skipping null entries, then
 * sets wait_signal and empties the list before the next pass; an exception from any callback is
 * logged and makes run return.
 */
using System;
using System.Collections.Generic;
using System.Threading;

public class SpriteThread
{
	public Thread m_thread;
	public delegate void SpriteAddCallBack();

	private List<SpriteAddCallBack> callList = new List<SpriteAddCallBack>();
	private bool loop = true;
	public bool wait_signal = true;

	public SpriteThread()
	{	
	}

	public void run()
	{
	    while(loop)
		{
	    	for (int ii = 0; ii < callList.Count; ii++)
	    	{
		    	try
		    	{
		    		if (callList[ii] == null) {continue;}
					callList[ii]();
		    	}
		    	catch (Exception e)
		    	{
					ValteRioDebugLogSystem.debugLog(e);
					return;
		    	}
	    	}
			wait_signal = true;
			callList.Clear();
		}
	}

	public void init()
	{
	}

	public void end()
	{
	}

	public void wait()
	{
	}

	public void addCall(SpriteAddCallBack call)
	{
	}
}

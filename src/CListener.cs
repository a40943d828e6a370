/*
 * A MonoBehaviour that forwards Update and a mouse-up call to one registered listener. It also
 * runs a once-per-second countdown that reports to that listener through OnTimer.
 */
using UnityEngine;

class CListener:MonoBehaviour
{
	private IBehaviourListener listener = null;	
    public int TimerCount { get;private set;}
    
    public CListener()
	{        
    }
	
	void Start()
	{
    }
	
    public void StartTimerCount(int delayTime,int totleTime)
    {
        TimerCount = totleTime;
        // The timer is scheduled by method name, so renaming TimerFunction stops it without any
        // error.
        InvokeRepeating("TimerFunction",delayTime,1);
    }
    
    public void EndTimerCount()
    {
        CancelInvoke();
    }
    
    private void TimerFunction()
    {
        if (null != listener)
        {
            // A total of 3 reports 2, then 1, then 0, and then cancels. Ticks with no listener
            // neither count down nor stop.
            TimerCount--;
            if(TimerCount > 0)
            {
                listener.OnTimer(TimerCount);
            }
            else if( TimerCount == 0)
            {
               listener.OnTimer(TimerCount); 
               EndTimerCount();
            }
            else
            {
                EndTimerCount();
            }
        }
    }
    	
	void Update()
	{
		if(null != listener)
		{
			listener.OnMonoUpdate();
		}
    }
    public void OnMouseUpTemp()
    {
        listener.OnMouseUp();
    }
    
    public void AddListener(IBehaviourListener listener)
    {
        this.listener = listener;
    }
    	
}

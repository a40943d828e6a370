/*
 * Plain data holders for the seven-day activity: SevenVo keeps the parsed server state and the
 * player's current selection, and TaskDayVo holds one task of one day.
 */
using UnityEngine; 
using System.Collections.Generic;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class SevenVo
{
	public float totalCharge = 0;
	public int nowDayIndex = 0;
	/// <summary>
	/// 0-based; SevenDayManager adds 1 when matching it against TaskDayVo.day.
	/// </summary>
	public int chooseDayIndex = 0;
	public string asId = string.Empty;
	//		1,2,3,4,5,6,7
	public List<int> chargeGetStatus = new List<int>();
	public string createDate = string.Empty;
	//          0,0,0,1,0,0,0
	public List<int> loginGetStatus = new List<int>();
	/// <summary>
	/// -1 means no order is chosen; it is matched against TaskDayVo.orderNum.
	/// </summary>
	public int nowChooseOrder = -1;
	public List<TaskDayVo> NowDayTaskVos = new List<TaskDayVo> ();

	public SevenVo ()
	{
	}
}

public class TaskDayVo
{
	public int day = -1;
	public int orderNum = -1;
	public int compStatus = -1;
	//-1代表没有开放
	public int getStatus = -1;

	public TaskDayVo ()
	{
	}
}

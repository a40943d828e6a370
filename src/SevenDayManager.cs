/*
 * Holds the seven-day activity state in one SevenVo and updates it from server replies. The
 * activity info reply fills the login and charge status lists, finds the current day and requests
 * that day's tasks. The task reply rebuilds the task list, then opens or refreshes
 * SevenDayActivity. Gift replies mark the chosen entry, request role experience and refresh the
 * same window, which is cast and called directly, so it must already exist.
 */
using UnityEngine; 
using LitJson;

public class SevenDayManager
{
	private static SevenDayManager Ins = new SevenDayManager();

	public static SevenDayManager SP {
		get{ return Ins;}
	}

	public FestivalType SevenType;


	/// <summary>
	/// Set to 2 after a successful info reply, and to -1 when the reply is the JSON null.
	/// </summary>
	public int HasActivity;

	public SevenVo sevenVo = new SevenVo();

	public bool shouldShow = true;

	public void getActivitySevenByUcode(JsonData jsonData)
	{
		//		{"asId":"1","totalCharge":"0.0","chargeGetStatus":"0,0,0,0,0,0,0","loginGetStatus":"1,0,0,0,0,0,0","createDate":"2014-08-2714:37:32","backInfo":"Success","backCode":"000000"}
		if (jsonData.ToString() != "null") {
			sevenVo.asId = jsonData["asId"].ToString ();
			sevenVo.totalCharge = float.Parse(jsonData["totalCharge"].ToString ());

			// Lists are cleared before parsing, so a repeated reply replaces them instead of
			// appending; for example, "1,0,0,0,0,0,0" becomes seven ints.
			sevenVo.chargeGetStatus.Clear();
			string[] split1 = jsonData["chargeGetStatus"].ToString ().Split(',');
			foreach(string s in split1){
				sevenVo.chargeGetStatus.Add(int.Parse(s));
			}
			sevenVo.loginGetStatus.Clear();
			string[] split2 = jsonData["loginGetStatus"].ToString ().Split(',');
			foreach(string s in split2){
				sevenVo.loginGetStatus.Add(int.Parse(s));
			}

			sevenVo.createDate = jsonData["createDate"].ToString ();

			HasActivity = 2;
		} else {
			HasActivity = -1;
			return;
		}
		SevenType = FestivalType.Seven;
		CaculateNowDayIndex ();
		// nowDayIndex is 0-based, while this request takes a 1-based day.
		if (shouldShow) {
			HttpSendManager.SP.SendGetSeven_XDayTaskState (sevenVo.nowDayIndex + 1);
		}


	}

	/// <summary>
	/// Leaves nowDayIndex at the last nonzero login status; for example, "1,2,1,0,0,0,0" gives 2.
	/// If no entry is nonzero, the previous value is kept.
	/// </summary>
	void CaculateNowDayIndex ()
	{
		//获取当前登录状态经过的天数
		for (int i =0; i<sevenVo.loginGetStatus.Count; i++) {
			if (sevenVo.loginGetStatus [i] != 0) {
				sevenVo.nowDayIndex = i;
			} else {
				continue;
			}
		}
	}

	public void getActivitySevenTarget(JsonData jsonData)
	{
		//		[{"day":"1","orderNum":"1","compStatus":"0","getStatus":"0"},{"day":"1","orderNum":"2","compStatus":"0","getStatus":"0"},{"day":"1","orderNum":"3","compStatus":"0","getStatus":"0"}]
		sevenVo.NowDayTaskVos.Clear ();
		if (jsonData.IsArray && jsonData.Count > 0) {
			for (int i=0; i<jsonData.Count; i++) {
				JsonData data = jsonData [i];
				TaskDayVo taskDayVo = new TaskDayVo ();
				taskDayVo.day = int.Parse (data ["day"].ToString ());
				taskDayVo.orderNum = int.Parse (data ["orderNum"].ToString ());
				taskDayVo.compStatus = int.Parse (data ["compStatus"].ToString ());
				taskDayVo.getStatus = int.Parse (data ["getStatus"].ToString ());
				sevenVo.NowDayTaskVos.Add (taskDayVo);
			}
		}
		
		// Any reward popup is hidden first. The window is then refreshed if it is active, or shown
		// otherwise.
		GameAppCs.SP.Ui2dManager.HidenUIByName2(RewardUI.NAME);
		if (GameAppCs.SP.Ui2dManager.getUICs(SevenDayActivity.NAME) as SevenDayActivity != null && (GameAppCs.SP.Ui2dManager.getUICs(SevenDayActivity.NAME) as SevenDayActivity).gameObject.activeSelf) {
			(GameAppCs.SP.Ui2dManager.getUICs(SevenDayActivity.NAME) as SevenDayActivity).Brushdown ();
		} else {
			GameAppCs.SP.Ui2dManager.ShowUIByName2(SevenDayActivity.NAME,true ,2,true);
		}
	}
	
	/// <summary>
	/// A reply other than "none" with a value above zero marks the task with the chosen day and
	/// order as done and collected. chooseDayIndex is 0-based and TaskDayVo.day is 1-based, so
	/// chooseDayIndex 0 matches tasks with day 1.
	/// </summary>
	public void getActivityTargetGift(JsonData jsonData)
	{
		if (jsonData.ToString () != "none") {
			int next = int.Parse (jsonData.ToString ());
			if (next > 0){
				int day = SP.sevenVo.chooseDayIndex;
				day++;
				foreach(TaskDayVo taskvo in SP.sevenVo.NowDayTaskVos){
					if(taskvo.day == day && taskvo.orderNum == sevenVo.nowChooseOrder){
						taskvo.compStatus = 1;
						taskvo.getStatus = 1;
					}
				}
			}
		}
		HttpSendManager.SP.getRoleExp();
		(GameAppCs.SP.Ui2dManager.getUICs(SevenDayActivity.NAME) as SevenDayActivity).Brushdown ();
	}

	public void getLoginGift(JsonData jsonData)
	{
		if (jsonData.ToString () != "none") {
			int next = int.Parse (jsonData.ToString ());
			if (next > 0){
				int day = SP.sevenVo.chooseDayIndex;
				// The value 2 stays nonzero, so the day still counts in CaculateNowDayIndex.
				SP.sevenVo.loginGetStatus[day] = 2;
			}
		}
		HttpSendManager.SP.getRoleExp();

		(GameAppCs.SP.Ui2dManager.getUICs(SevenDayActivity.NAME) as SevenDayActivity).Brushdown ();
	}

	public void getChargeGift(JsonData jsonData)
	{
		// Role experience is requested first; a positive reply then sets the chosen day's charge
		// status to 2.
		HttpSendManager.SP.getRoleExp();
		int next = int.Parse (jsonData.ToString ());
		if (next > 0){
			int day = SP.sevenVo.chooseDayIndex;
			SP.sevenVo.chargeGetStatus[day] = 2;
		}

		(GameAppCs.SP.Ui2dManager.getUICs(SevenDayActivity.NAME) as SevenDayActivity).Brushdown ();
	}
}

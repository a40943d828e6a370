/*
 * Draws one day button from dayIndex and Daystatus. The label is 1-based, the lock shows for
 * status -1 or 0, the got mark for 2, and the selection for the day chosen in SevenDayManager.
 */
using UnityEngine;

/// <summary>
/// 七日活动的一天按钮
/// </summary>
public class DayItem : MonoBehaviour
{
    public UILabel dayLabel;
    //未到时间
    public GameObject lockObj;
    //已领取
    public GameObject gotObj;
    //当前选中
    public GameObject selectObj;

    public int dayIndex;
    //登录奖励状态：-1未到，0无可领，1可领，2已领
    public int Daystatus;

    public void setIniLoad()
    {
        dayLabel.text = (dayIndex + 1).ToString();
        lockObj.SetActive(Daystatus <= 0);
        gotObj.SetActive(Daystatus == 2);
        selectObj.SetActive(dayIndex == SevenDayManager.SP.sevenVo.chooseDayIndex);
    }
}

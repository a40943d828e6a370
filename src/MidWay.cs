/*
 * Gives each task item of the chosen day its reward code, text key and 1-based task number.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 七日活动中间的每日任务奖励列表
/// </summary>
public class MidWay : MonoBehaviour
{
    //每天的任务项，顺序为任务序号1..n
    public List<MidrewardItem> items = new List<MidrewardItem>();

    /// <summary>
    /// 奖励配置每天占8个：+0充值礼包，+1..+6每日任务，+7登录礼包；任务说明从5606起每天items.Count条
    /// </summary>
    public void setDayLoad()
    {
        int day = SevenDayManager.SP.sevenVo.chooseDayIndex;
        for (int i = 0; i < items.Count; i++)
        {
            // Day 2, first item: 8400 + 16 + 0 + 1 = 8417, which skips the +0 slot; with 6 items
            // the text key is 5606 + 12 + 0 = 5618.
            int code = 8400 + 8 * day + i + 1;
            string local = "" + (5606 + day * items.Count + i);
            items[i].setIniLoad(code, local, i + 1);
        }
    }
}

using System;
using UnityEngine;

/// <summary>
/// 引导10：收取金币气泡。气泡出现时登记指向自己的方法，引导开始时若已有气泡则直接指向
/// </summary>
public class NewbieGuide_10 : BaseNewbieGuide
{
    public static string NAME = Firstname + "10";
    private static Action pointBubble;

    public static void SetDelegate(Action action)
    {
        pointBubble = action;
    }

    protected override void DoGuide()
    {
        Debug.Log(NAME);
        if (pointBubble != null)
        {
            pointBubble();
        }
        else
        {
            //等待气泡出现
            NewbieGuideManager.Instance.ShowMask();
        }
    }
}

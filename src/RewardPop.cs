/*
 * SetInfo stores the activity in a static field before the popup opens. Each enable hides all
 * three panels and shows the one matching ModelType; any value other than 1 or 2 falls to the
 * description panel. Claim state and claim replies go to the first panel only.
 */
using UnityEngine;

/// <summary>
/// 活动详情弹窗，按活动的ModelType显示三种面板之一（1领奖档位，2商店，3说明）
/// </summary>
public class RewardPop : UIBaiscCs
{
    public static string NAME = "RewardPop";

    public RewardPop_1 pop1;
    public RewardPop_2 pop2;
    public RewardPop_3 pop3;

    private static ActiveConfig info;

    public static void SetInfo(ActiveConfig activeConfig)
    {
        info = activeConfig;
    }

    void OnEnable()
    {
        pop1.gameObject.SetActive(false);
        pop2.gameObject.SetActive(false);
        pop3.gameObject.SetActive(false);
        // With no activity set, the popup opens with every panel hidden.
        if (info == null)
        {
            return;
        }
        if (info.ModelType == "1")
        {
            pop1.SetActivityInfo(info);
            pop1.gameObject.SetActive(true);
            pop1.GetButtonStatus();
        }
        else if (info.ModelType == "2")
        {
            pop2.SetActivityInfo(info);
            pop2.gameObject.SetActive(true);
        }
        else
        {
            pop3.SetActivityInfo(info);
            pop3.gameObject.SetActive(true);
        }
    }

    //各档位领取状态
    public void SetButtonState(LitJson.JsonData jsonData)
    {
        pop1.SetButtonState(jsonData);
    }

    //领取成功
    public void GetReward(LitJson.JsonData jsonData)
    {
        pop1.ReSetButtonState(jsonData);
        HttpSendManager.SP.getRoleExp();
    }
}

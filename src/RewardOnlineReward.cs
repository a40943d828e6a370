/*
 * Shows the online-reward countdown while enabled. A coroutine ticks once a second and enables the
 * claim button only when a stage is set and the remaining time has run out. Claiming sends the
 * user code and stage to RoleAction.completeOnline. OnGetReward then shows the reward from
 * rewardConfigMap, refreshes role data, closes the panel and asks for the next stage.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using LitJson;

/// <summary>
/// 在线奖励：倒计时结束后可领取当前阶段的奖励
/// </summary>
public class RewardOnlineReward : UIBaiscCs
{
    public static string NAME = "RewardOnlineReward";
    //点击主界面按钮后，收到在线信息时弹出
    public static bool NeedShow = false;

    public GameObject closeBtn;
    public GameObject getBtn;
    public UILabel timeLabel;

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = OnClik;
        UIEventListener.Get(getBtn).onClick = OnClik;
    }

    void OnEnable()
    {
        // Restarted on every enable; Unity stops coroutines when the object is deactivated, so
        // only one loop runs at a time.
        StartCoroutine(UpdateTime());
    }

    IEnumerator UpdateTime()
    {
        while (true)
        {
            UserVo user = CacheManager.SP.userVo;
            // Step 0 means no stage is available: the button is off and the label is blank.
            bool canGet = user.OnlineRewardStep != 0 && user.OnlineRewardRemainSec.TotalSeconds <= 0;
            getBtn.GetComponent<UIButton>().isEnabled = canGet;
            if (user.OnlineRewardStep == 0 || canGet)
            {
                timeLabel.text = string.Empty;
            }
            else
            {
                // 1 h 5 min 9 s shows as 01:05:09; only the Hours part is shown, so a span of a
                // day or more wraps.
                timeLabel.text = user.OnlineRewardRemainSec.Hours.ToString().PadLeft(2, '0') + ":" + user.OnlineRewardRemainSec.Minutes.ToString().PadLeft(2, '0') + ":" + user.OnlineRewardRemainSec.Seconds.ToString().PadLeft(2, '0');
                //主界面隐藏时由此倒计时
                user.OnlineRewardRemainSec -= new System.TimeSpan(0, 0, 1);
            }
            yield return new WaitForSeconds(1f);
        }
    }

    private void OnClik(GameObject obj)
    {
        if (obj == getBtn)
        {
            StringBuilder sb = new StringBuilder();
            JsonWriter writer = new JsonWriter(sb);
            writer.WriteObjectStart();
            writer.WritePropertyName("ucode");
            writer.Write(CacheManager.SP.userVo.ucode);
            writer.WritePropertyName("step");
            // The stage is sent as a string.
            writer.Write(CacheManager.SP.userVo.OnlineRewardStep + "");
            writer.WriteObjectEnd();
            GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.completeOnline", sb.ToString(), true, false, string.Empty);
        }
        else
        {
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
        }
    }

    /// <summary>
    /// 领取结果为奖励编号（"none"为失败），展示奖励并请求下一阶段
    /// </summary>
    public void OnGetReward(JsonData jsonData)
    {
        if (jsonData.ToString() != "none")
        {
            RewardConfig config = CacheManager.rewardConfigMap[int.Parse(jsonData.ToString())];
            ShowGoodsManager.SP.SetShowItems(PageItemCs.GetListByRewardConfig(config));
            HttpSendManager.SP.getRoleExp();
        }
        GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
        // Runs on failure as well as on success.
        HttpSendManager.SP.GetOnlineRewardMessage();
    }
}

/*
 * Binds the collection page to CacheManager's parallel lists: bottleTypes and bottleNums are read
 * by the same index, and dnaNums feeds the four labels in reverse order. Each button sends a
 * request containing only ucode, named after the action. The page changes no cached amounts except
 * the daily fill counter and the pre-collect tally in DnaCache. Opening hides the result popup and
 * redraws bottles, DNA and gold. During guide 14 it also points at the collect button.
 */
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// DNA收集页：12个瓶子（类型-1为空，0绿1蓝2紫），金币充瓶、钻石填充、收集全部
/// </summary>
public class DnaCollectCs : MonoBehaviour
{
    //DNA数量，dnaLabels[3-i]显示dnaNums[i]
    public UILabel[] dnaLabels = new UILabel[4];
    public UILabel money;
    public List<UISprite> bottles = new List<UISprite>();
    public List<UILabel> bottleLabels = new List<UILabel>();
    public GameObject chargeBtn;
    public GameObject fillinBtn;
    public GameObject collectBtn;
    public popDNA tipPop;

    //各色瓶子的图片名
    public string[] bottleSprites = new string[3];

    void Start()
    {
        UIEventListener.Get(chargeBtn).onClick = OnClik;
        UIEventListener.Get(fillinBtn).onClick = OnClik;
        UIEventListener.Get(collectBtn).onClick = OnClik;
    }

    void OnEnable()
    {
        tipPop.gameObject.SetActive(false);
        ini();
        setPeronInfo();
        //引导14：指向收集按钮
        if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 14)
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 3;
            NewbieGuideManager.Instance.SetTouchArea(collectBtn.transform.position, new Vector2(200, 100), NewbieGuideManager.PostionType.UIPosition, true);
        }
    }

    public void ini()
    {
        // Stops at the shorter of the widget list and the cached types. Widgets past the data keep
        // their old state. Empty bottles (negative type) are hidden without touching their label.
        for (int i = 0; i < bottles.Count && i < CacheManager.SP.bottleTypes.Count; i++)
        {
            int type = CacheManager.SP.bottleTypes[i];
            bottles[i].gameObject.SetActive(type >= 0);
            if (type >= 0)
            {
                // The % 3 keeps the sprite index within 0..2 even for larger type values.
                bottles[i].spriteName = bottleSprites[type % 3];
                bottleLabels[i].text = CacheManager.SP.bottleNums[i].ToString();
            }
        }
        recallDnaValue();
    }

    public void recallDnaValue()
    {
        for (int i = 0; i < dnaLabels.Length && i < CacheManager.SP.dnaNums.Count; i++)
        {
            // Mapping is reversed: dnaNums[0] goes to dnaLabels[3] and dnaNums[3] to dnaLabels[0].
            // N0 adds group separators, so 12345 shows as 12,345 under comma grouping.
            dnaLabels[3 - i].text = string.Format("{0:N0}", CacheManager.SP.dnaNums[i]);
        }
    }

    public void setPeronInfo()
    {
        money.text = ConvertGoldLabel.GetConvertedGoldStr(CacheManager.SP.userVo.Gold);
    }

    /// <summary>
    /// 收集结果弹窗
    /// </summary>
    public void showTIp()
    {
        tipPop.gameObject.SetActive(true);
        tipPop.StartIni();
    }

    private void OnClik(GameObject obj)
    {
        if (obj == chargeBtn)
        {
            Send("ProduceAction.charge");
        }
        else if (obj == fillinBtn)
        {
            // A MaxToday of exactly 0 blocks the request and shows a message with 0 remaining. A
            // negative value is neither blocked nor decremented.
            if (DnaCache.SP.MaxToday == 0)
            {
                string lang = GameAppCs.SP.GetLocalizeStr();
                HttpSendManager.SP.SinglePop(CacheManager.languageConfigMap[lang + 5250].Desc + " 0 " + CacheManager.languageConfigMap[lang + 5251].Desc);
                return;
            }
            // A positive count is spent here, before the reply arrives, and ismax is set to 1
            // alongside it.
            if (DnaCache.SP.MaxToday > 0)
            {
                DnaCache.SP.MaxToday--;
                DnaCache.SP.ismax = 1;
            }
            Send("ProduceAction.fillin");
        }
        else if (obj == collectBtn)
        {
            //记下本次收集的各色数量，结果弹窗显示
            DnaCache.SP.ClearCount();
            // Adds each bottle's amount to its colour before sending. For example, green 5, blue 3
            // and green 2 give green 7, blue 3, purple 0. Empty bottles (-1) are skipped.
            for (int i = 0; i < CacheManager.SP.bottleTypes.Count; i++)
            {
                int type = CacheManager.SP.bottleTypes[i];
                int num = CacheManager.SP.bottleNums[i];
                if (type == 0)
                {
                    DnaCache.SP.dnaVo.greenCount += num;
                }
                else if (type == 1)
                {
                    DnaCache.SP.dnaVo.blueCount += num;
                }
                else if (type == 2)
                {
                    DnaCache.SP.dnaVo.purpleCount += num;
                }
            }
            Send("ProduceAction.collect");
        }
    }

    /// <summary>
    /// All three commands share this body, {"ucode": ...}, and go to the registered HTTP service
    /// path.
    /// </summary>
    private void Send(string cmd)
    {
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("ucode");
        writer.Write(CacheManager.SP.userVo.ucode);
        writer.WriteObjectEnd();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, cmd, sb.ToString(), true, false, string.Empty);
    }
}

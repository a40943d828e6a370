/*
 * While enabled, this countdown panel redraws the current factory's remaining time as HH:MM:SS
 * once a second. It hides itself when the time reaches zero or below. The accelerate button asks
 * FactoryManager for the diamond cost, and the close button just hides the panel.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 工厂生产倒计时面板：显示剩余时间，可用钻石加速
/// </summary>
public class FactoryAccu : UIBaiscCs
{
    public static string NAME = "FactoryAccu";

    public UILabel timeLabel;
    public GameObject accuBtn;
    public GameObject closeBtn;

    void Start()
    {
        UIEventListener.Get(accuBtn).onClick = OnClik;
        UIEventListener.Get(closeBtn).onClick = OnClik;
    }

    void OnEnable()
    {
        StartCoroutine(UpdateTime());
    }

    //当前工厂的剩余秒数（GameAppCs按工厂编号计时）
    private int GetTime()
    {
        switch (FactoryManager.SP.vo.bulidingcode)
        {
            case 2: return GameAppCs.SP.FactoryTime2;
            case 13: return GameAppCs.SP.FactoryTime13;
            case 14: return GameAppCs.SP.FactoryTime14;
            case 15: return GameAppCs.SP.FactoryTime15;
        }
        // Building codes other than 2, 13, 14 and 15 fall back to the vo's duesec. The panel
        // itself never decrements any of these values and only reads them.
        return FactoryManager.SP.vo.duesec;
    }

    IEnumerator UpdateTime()
    {
        while (true)
        {
            int t = GetTime();
            // For example, 3725 seconds shows as 01:02:05. Hours are not capped, so 100 hours
            // shows as 100.
            timeLabel.text = (t / 3600).ToString().PadLeft(2, '0') + ":" + (t % 3600 / 60).ToString().PadLeft(2, '0') + ":" + (t % 60).ToString().PadLeft(2, '0');
            if (t <= 0)
            {
                GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                yield break;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    private void OnClik(GameObject obj)
    {
        if (obj == accuBtn)
        {
            FactoryManager.SP.SendGetCostDiamond();
        }
        else
        {
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
        }
    }
}

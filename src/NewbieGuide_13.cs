/*
 * Starts by requesting DNA data and pointing at the skill button. Callers then choose the next
 * target through Instance: NextReturnWord for the army button, NextReturnWord2 for the DNA button,
 * or StartQuest. StartQuest also marks the step complete so the main task can be claimed. Every
 * target is reached through PointMainBtn, which waits for the main UI and loading, then places the
 * touch area and hand and lifts the mask.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 引导13（7级）：打开天赋；返回后按玩家状态去军队、DNA或领取任务
/// </summary>
public class NewbieGuide_13 : BaseNewbieGuide
{
    public static string NAME = Firstname + "13";
    public static NewbieGuide_13 Instance;
    //请求DNA数据只为刷新数量，不进入DNA场景
    public bool isGetData = false;

    void Awake()
    {
        Instance = this;
    }

    protected override void DoGuide()
    {
        Debug.Log(NAME);
        isGetData = true;
        HttpSendManager.SP.SendGoDna(false);
        PlayerFuncManager.SP.ShowBtn(PlayerFuncManager.BtnName.Skill);
        StartCoroutine(PointMainBtn(PlayerFuncManager.BtnName.Skill));
    }

    /// <summary>
    /// 已有新恐龙：去军队上阵
    /// </summary>
    public void NextReturnWord()
    {
        PlayerFuncManager.SP.ShowBtn(PlayerFuncManager.BtnName.Army);
        StartCoroutine(PointMainBtn(PlayerFuncManager.BtnName.Army));
    }

    /// <summary>
    /// DNA足够：去DNA孵化
    /// </summary>
    public void NextReturnWord2()
    {
        PlayerFuncManager.SP.ShowBtn(PlayerFuncManager.BtnName.Dna);
        StartCoroutine(PointMainBtn(PlayerFuncManager.BtnName.Dna));
    }

    /// <summary>
    /// 指向任务按钮
    /// </summary>
    public void StartQuest()
    {
        TaskManager.SP.NowGuidComplete = true;
        PlayerFuncManager.SP.ShowBtn(PlayerFuncManager.BtnName.Task);
        StartCoroutine(PointMainBtn(PlayerFuncManager.BtnName.Task));
    }

    private IEnumerator PointMainBtn(PlayerFuncManager.BtnName name)
    {
        // Polls every 0.1 s; the first check comes only after one wait, even when the main UI is
        // already up.
        MainCs main = null;
        while (main == null || LoginProgress.isLoading)
        {
            yield return new WaitForSeconds(0.1f);
            main = GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs;
        }
        // Skill is the default, so any name other than Army, Dna or Task lands on the skill
        // button.
        GameObject btn = main.skillBtn;
        if (name == PlayerFuncManager.BtnName.Army)
        {
            btn = main.button7;
        }
        else if (name == PlayerFuncManager.BtnName.Dna)
        {
            btn = main.DnaBtn;
        }
        else if (name == PlayerFuncManager.BtnName.Task)
        {
            btn = main.button8;
        }
        NewbieGuideManager.Instance.SetTouchArea(btn.transform.position, new Vector2(200, 200), NewbieGuideManager.PostionType.UIPosition, true);
        NewbieGuideManager.Instance.HideMask();
    }
}

/*
 * Points first at the skill button. When StartQuest is later called through the static Instance,
 * it marks the guide step complete and points at the task button instead. Both steps wait for the
 * main UI to exist and for loading to end before placing the touch area.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 引导12（5级）：打开天赋，返回后领取任务
/// </summary>
public class NewbieGuide_12 : BaseNewbieGuide
{
    public static string NAME = Firstname + "12";
    /// <summary>
    /// Set in Awake, which runs when NewbieGuideManager adds this component.
    /// </summary>
    public static NewbieGuide_12 Instance;

    void Awake()
    {
        Instance = this;
    }

    protected override void DoGuide()
    {
        Debug.Log(NAME);
        PlayerFuncManager.SP.ShowBtn(PlayerFuncManager.BtnName.Skill);
        StartCoroutine(PointMainBtn(false));
    }

    /// <summary>
    /// 指向任务按钮
    /// </summary>
    public void StartQuest()
    {
        TaskManager.SP.NowGuidComplete = true;
        PlayerFuncManager.SP.ShowBtn(PlayerFuncManager.BtnName.Task);
        StartCoroutine(PointMainBtn(true));
    }

    private IEnumerator PointMainBtn(bool task)
    {
        MainCs main = null;
        while (main == null || LoginProgress.isLoading)
        {
            yield return new WaitForSeconds(0.1f);
            main = GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs;
        }
        GameObject btn = task ? main.button8 : main.skillBtn;
        NewbieGuideManager.Instance.SetTouchArea(btn.transform.position, new Vector2(200, 200), NewbieGuideManager.PostionType.UIPosition, true);
        NewbieGuideManager.Instance.HideMask();
    }
}

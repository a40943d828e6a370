/*
 * Walks four tap targets in order. Each step polls every 0.1 s until Target returns an object and
 * no login loading is running. It then records the step in clickNo, moves the touch area and hand
 * onto the target, and lifts the mask. No step waits for the tap itself: the loop moves on as soon
 * as the next target can be found.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 引导11：探索。依次指向探索按钮、第一章、第一关和出战按钮；战斗结果界面的返回由 BttleOverCs 指向，回到世界后 WorldCs.GuidTaskNeed 打开任务领取
/// </summary>
public class NewbieGuide_11 : BaseNewbieGuide
{
    public static string NAME = Firstname + "11";

    protected override void DoGuide()
    {
        Debug.Log(NAME);
        PlayerFuncManager.SP.ShowBtn(PlayerFuncManager.BtnName.Quest);
        StartCoroutine(PointSteps());
    }

    private IEnumerator PointSteps()
    {
        for (int step = 1; step <= 4; step++)
        {
            GameObject target = null;
            while (target == null || LoginProgress.isLoading)
            {
                yield return new WaitForSeconds(0.1f);
                target = Target(step);
            }
            clickNo = step;
            NewbieGuideManager.Instance.SetTouchArea(target.transform.position, new Vector2(200, 200), NewbieGuideManager.PostionType.UIPosition, true);
            NewbieGuideManager.Instance.HideMask();
        }
    }

    /// <summary>
    /// 第 step 步要点的对象，界面还没打开时为 null
    /// </summary>
    private GameObject Target(int step)
    {
        if (step == 1)
        {
            MainCs main = GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs;
            return main == null ? null : main.button5;
        }
        if (step == 2)
        {
            return Map2dCs.Instance == null || Map2dCs.Instance.chapters.Count == 0 ? null : Map2dCs.Instance.chapters[0];
        }
        UIBaiscCs ui = GameAppCs.SP.Ui2dManager.getUICs(step == 3 ? SelectGkCs.NAME : SelectGkDescCs.NAME);
        // Steps 3 and 4 find a child by name (Level1 or aButton) and require the screen to be
        // active in the hierarchy, so a loaded but hidden screen is skipped.
        return ui == null || !ui.gameObject.activeInHierarchy ? null : ui.transform.FindChild(step == 3 ? "Level1" : "aButton").gameObject;
    }
}

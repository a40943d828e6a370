/*
 * Points the tutorial at building 10. It shows the building in x-ray form, puts the touch area and
 * hand at an offset from its parent position in world space, and lifts the mask so the player can
 * tap it.
 */
using UnityEngine;

/// <summary>
/// 引导1：点击恐龙孵化中心（建筑10）
/// </summary>
public class NewbieGuide_1 : BaseNewbieGuide
{
    public static string NAME = Firstname + "1";
    //已点击孵化中心，建筑显示结束后打开任务界面
    public static bool isClickKongLongFuHuaZhongXin = false;

    protected override void DoGuide()
    {
        Debug.Log(NAME);
        isClickKongLongFuHuaZhongXin = false;
        // 孵化中心以透视形态出现，点击后变回正常建筑
        BuildingManager.SP.ChangeBuidingToXRay(10, null, null);
        Vector3 pos = BuildingManager.SP.GetBuildingFatherPositionByCode(10) + new Vector3(-0.45f, +1.85f, 0);
        NewbieGuideManager.Instance.SetTouchArea(pos, new Vector2(180, 180), NewbieGuideManager.PostionType.WordPosition, true);
        NewbieGuideManager.Instance.HideMask();
    }
}

/*
 * Runs the tutorial as a singleton that is created on first access and kept across scene loads. It
 * owns a full-screen mask, a lead layer holding one touch area, and a pointing hand. GuideBegin
 * swaps in the guide component for an id and starts it. That component then calls SetTouchArea and
 * HideMask to point at each step. GuideNext maps the current main task to a guide id, with the
 * last five gated by level, and GuideOver flags the guide finished and hides the lead and the
 * mask.
 */
using System;
using UnityEngine;

/// <summary>
/// 新手引导控制：遮罩、可点区域（引导层）、手指，以及当前引导 NewbieGuide_N 的启动与结束
/// </summary>
public class NewbieGuideManager : MonoBehaviour
{
    public enum PostionType
    {
        UIPosition,
        WordPosition
    }

    private static NewbieGuideManager instance;

    public static NewbieGuideManager Instance
    {
        get
        {
            // The object is built here with an AudioSource; an instance already placed in a scene
            // registers itself in Awake instead.
            if (instance == null)
            {
                GameObject go = new GameObject("NewbieGuideManager");
                go.AddComponent<AudioSource>();
                DontDestroyOnLoad(go);
                instance = go.AddComponent<NewbieGuideManager>();
            }
            return instance;
        }
    }

    /// <summary>
    /// True from GuideBegin until GuideNext finds no guide or GuideOver runs.
    /// </summary>
    public bool isGuide = false;
    public int newbieGuideID = 0;
    /// <summary>
    /// Reset to 1 on every GuideBegin.
    /// </summary>
    public int stepID = 1;
    public BaseNewbieGuide nowGuide;
    /// <summary>
    /// isOver and isOverCheck are both cleared on every GuideBegin.
    /// </summary>
    public bool isOver = false;
    public bool isOverCheck = false;
    public bool isMainUIBottomShow = false;

    // 主线任务引导 12~16 需要的等级（与 getRoleExp 中的触发等级一致）
    private static readonly int[] guideLevel = { 5, 7, 10, 14, 20 };

    private GameObject maskObj;     // 全屏遮罩，挡住所有点击
    private GameObject leadObj;     // 引导层：只留一个可点区域
    private GameObject touchArea;
    private GameObject handObj;

    /// <summary>
    /// Runs inside the AddComponent call in Instance, so the four children exist before any caller
    /// uses them; they all start inactive.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        maskObj = CreateChild("Mask", transform);
        leadObj = CreateChild("Lead", transform);
        touchArea = CreateChild("TouchArea", leadObj.transform);
        handObj = CreateChild("Hand", transform);
    }

    private GameObject CreateChild(string childName, Transform parent)
    {
        GameObject go = new GameObject(childName);
        go.transform.parent = parent;
        go.SetActive(false);
        return go;
    }

    public void ShowMask()
    {
        maskObj.SetActive(true);
    }

    public void HideMask()
    {
        maskObj.SetActive(false);
    }

    /// <summary>
    /// 打开引导层，可点区域放在 pos（UI 或世界坐标），大小 size；showHand 为 true 时手指指向该处。并显示当前步骤的引导文字
    /// </summary>
    public void SetTouchArea(Vector3 pos, Vector2 size, PostionType type, bool showHand = false)
    {
        // 世界坐标（地图上的建筑）换算到引导相机下的位置
        if (type == PostionType.WordPosition)
        {
            // Projects through the 2D game camera to screen space, then back through the lead
            // camera, so the touch area lands over the building as it appears on screen.
            pos = GameAppCs.SP.leadCamera.ScreenToWorldPoint(GameAppCs.SP.game2d.camer.WorldToScreenPoint(pos));
        }
        leadObj.SetActive(true);
        touchArea.SetActive(true);
        touchArea.transform.position = pos;
        touchArea.transform.localScale = new Vector3(size.x, size.y, 1f);
        if (showHand)
        {
            ShowHand(pos);
        }
        else
        {
            HideHand();
        }
        // The guide text appears only while a guide component is active.
        if (nowGuide != null)
        {
            NewbieGuideDescriptionManager.SP.ShowDesc();
        }
    }

    public void ShowHand(Vector3 pos)
    {
        handObj.transform.position = pos;
        handObj.SetActive(true);
    }

    public void HideHand()
    {
        handObj.SetActive(false);
    }

    /// <summary>
    /// 关闭引导层、手指和引导文字（遮罩不变）
    /// </summary>
    public void HideLead()
    {
        leadObj.SetActive(false);
        HideHand();
        NewbieGuideDescriptionManager.SP.HideDesc();
    }

    /// <summary>
    /// 开始第 id 个引导：换上 NewbieGuide_id 组件并执行（没有该类的引导只记录状态，步骤由场景代码处理）
    /// </summary>
    public void GuideBegin(int id)
    {
        // Only one guide component exists at a time; the previous one is removed before the new
        // one is added.
        if (nowGuide != null)
        {
            Destroy(nowGuide);
        }
        newbieGuideID = id;
        stepID = 1;
        isGuide = true;
        isOver = false;
        isOverCheck = false;
        // Looks up the class by name, for example Firstname + 11; an id with no such class gets a
        // plain BaseNewbieGuide.
        Type type = Type.GetType(BaseNewbieGuide.Firstname + id);
        if (type == null)
        {
            type = typeof(BaseNewbieGuide);
        }
        nowGuide = gameObject.AddComponent(type) as BaseNewbieGuide;
        nowGuide.GuideBegin();
    }

    /// <summary>
    /// 开始当前主线任务对应的引导（任务号 - 12）；不在引导任务或等级未到时退出引导状态
    /// </summary>
    public void GuideNext()
    {
        int id = CacheManager.SP.taskVo.mainTask.taskcode - 12;
        // Guide ids run from 1 to 16, which is task codes 13 to 28. Ids 12 to 16 also need the
        // level in guideLevel[id - 12]. For example, task 25 gives id 13, which needs level 7, so
        // at level 6 the guide state ends here.
        if (id < 1 || id > 16 || (id >= 12 && CacheManager.SP.userVo.Battlelevel < guideLevel[id - 12]))
        {
            isGuide = false;
            HideMask();
            return;
        }
        GuideBegin(id);
    }

    /// <summary>
    /// 当前引导结束（领取主线任务时调用）
    /// </summary>
    public void GuideOver()
    {
        isGuide = false;
        if (nowGuide != null)
        {
            // The component is only flagged, not removed; it stays until the next GuideBegin
            // replaces it.
            nowGuide.isOver = true;
        }
        HideLead();
        HideMask();
    }
}

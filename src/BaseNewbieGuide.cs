/*
 * A guide behaviour whose GuideBegin logs and then runs the DoGuide hook for subclasses; the step
 * and click counters start at 1.
 */
using UnityEngine;

public class BaseNewbieGuide : MonoBehaviour
{
    public static readonly string Firstname = "NewbieGuide_";

    protected int newbieGuideID;

    public int stepID = 1;
    public int clickNo = 1;
    public bool isOver = false;
    public virtual void GuideBegin()
    {
        Debug.Log("执行新手引导方法");
        DoGuide();
    }

    protected virtual void DoGuide()
    {
    }
}

/*
 * Runs the show and hide sequence of a building object. When the object is enabled it adds to
 * BuildingManager's shown count, asks BuildingManager for a show type by object name, and then
 * either does nothing, fades the building in with iTween, or calls EndShow at once when a
 * BuildingXRayCs is attached. After the fade, iTween calls EndShow by name. EndShow either opens
 * the task UI during a newbie guide step, or calls the one-shot handler set through
 * SetEndShowHandler and turns camera mouse events back on. The child Animator is looked up once
 * and is used only to pause and resume playback.
 */
using UnityEngine;
using System;

public class BuildCs : MonoBehaviour
{
    public delegate void OnEndShowHandler(object obj);

    private Animator animator;
    /// <summary>
    /// One-shot end-of-show callback and its argument, both stored by SetEndShowHandler; EndShow
    /// calls it once and then clears both, so each registration fires at most one time.
    /// </summary>
    private OnEndShowHandler _onEndShow;
    private System.Object _para;
    /// <summary>
    /// ShowBuild invokes this and then clears it, so each assigned action runs once, whether or not
    /// the show fades.
    /// </summary>
    public Action CallBack_AfterShow;

    /// <summary>
    /// Guard for Ini: 0 until the Animator lookup has run once.
    /// </summary>
    private int a = 0;
    /// <summary>
    /// Speed that PlayAnimator applies; it is this fixed value, not the speed that StopAnimator
    /// replaced.
    /// </summary>
    private float oldSpeed = 0.4f;

    public void SetEndShowHandler(OnEndShowHandler handler, System.Object para = null)
    {
        _onEndShow = handler;
        _para = para;
    }

    // Use this for initialization
    void Awake()
    {

    }

    void OnEnable()
    {
        // Objects whose name contains "Build_Sale" are not added to BuildingManager's shown count.
        if (!gameObject.name.Contains("Build_Sale"))
        {
            BuildingManager.SP.PlusShowedCount();
        }


        BuildingManager.BuildingShowType st = BuildingManager.SP.GetShowType(gameObject.name);

        switch (st)
        {

            case BuildingManager.BuildingShowType.RightNow:
                break;

            case BuildingManager.BuildingShowType.FadeTo:
                // With a BuildingXRayCs attached no fade runs; EndShow is called at once, so the
                // end handler fires inside OnEnable.
                if (gameObject.GetComponent<BuildingXRayCs>() == null)
                {
                    Debug.Log(gameObject.name + "Show Fade to----------");
                    ShowBuild(true);

                }
                else
                {
                    Debug.Log(gameObject.name + "Show Fade to X-RAY----------");
                    EndShow();
                }
                break;

            case BuildingManager.BuildingShowType.FadeTo_FrozenScreen:
                if (gameObject.GetComponent<BuildingXRayCs>() == null)
                {
                    // Same fade as FadeTo, but ShowBuild passes false to the camera mouse-event
                    // call, and only EndShow passes true again.
                    ShowBuild(true, true);
                }
                else
                {
                    EndShow();
                }
                break;

            default:
                break;

        }
        Ini();
    }

    /// <summary>
    ///显示建筑物
    /// </summary>
    /// <param name="isFade"></param>
    /// <param name="isFrozenScreen">是否冻住相机</param>
    public void ShowBuild(bool isFade = false, bool isFrozenScreen = false)
    {
        if (CallBack_AfterShow != null)
        {
            CallBack_AfterShow.Invoke();
            CallBack_AfterShow = null;
        }

        gameObject.SetActive(true);
        if (isFade)
        {
            // Passes !isFrozenScreen, so a frozen-screen show sends false here and EndShow later
            // sends true.
            GameAppCs.SP.StopOrOpenGameCameraMouseEvent(!isFrozenScreen, 0);

            // FadeFrom sets the object to alpha 0.1 and animates it back to its current alpha over
            // 2 seconds. iTween then calls EndShow by name on this object, so renaming EndShow
            // breaks the callback.
            iTween.FadeFrom(gameObject, iTween.Hash(
                "alpha", 0.1f,
                 "time", 2.0f,
                 "easetype", iTween.EaseType.linear,
                 "LoopType", iTween.LoopType.none,
                 "oncomplete", "EndShow",
                 "oncompletetarget", gameObject)); //需要在结束时对开关相机颤振进行操作

        }
    }

    //结束显示操作
    private void EndShow()
    {
        // During newbie guide 1, once the NewbieGuide_1 flag is set, a building whose BuildVo code
        // is 10 opens the task UI and returns early. This skips the end handler and the camera
        // mouse-event call below.
        if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 1 && NewbieGuide_1.isClickKongLongFuHuaZhongXin)
        {
            //调用显示当前接取的任务界面
            BuildVo bv = BuildingManager.SP.GetBuildVoByBuildObjName(gameObject.name);
            if (bv != null && bv.bulidingcode == 10)
            {
                TaskManager.SP.NowGuidComplete = true;
                UI_2DManagerCs.SP.ShowUIByName2(TaskUI.NAME, true, 2, true);
                return;
            }
        }

        if (_onEndShow != null)
        {
            _onEndShow(_para);
            _onEndShow = null;
            _para = null;
        }

        Debug.Log("fade over");
        GameAppCs.SP.StopOrOpenGameCameraMouseEvent(true);
    }

    void Ini()
    {
        // The lookup runs once; if no Animator is found then, the null is kept and StopAnimator
        // and PlayAnimator stay no-ops.
        if (a == 0)
        {
            getConponent();
            a = 1;
        }
    }
    void getConponent()
    {
        animator = gameObject.GetComponentInChildren<Animator>();
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary> 停止动画 </summary>
    public void StopAnimator()
    {
        // Ini is called here because this may run before OnEnable has done the lookup.
        Ini();
        if (animator != null)
        {
            animator.speed = 0;
        }
    }
    /// <summary> 播放动画 </summary>
    public void PlayAnimator()
    {
        Ini();
        if (animator != null)
        {
            animator.speed = oldSpeed;
        }
    }
    /// <summary>
    /// 隐藏物体
    /// </summary>
    /// <param name="isFade"></param>
    public void HideBuild(bool isFade = false)
    {
        if (isFade)
        {
            // Fades to alpha 0 over 2 seconds, then iTween calls EndFade by name to deactivate the
            // object; without isFade the object is hidden at once.
            iTween.FadeTo(gameObject, iTween.Hash(
                 "alpha", 0f,
                 "time", 2f,
                 "easetype", iTween.EaseType.linear,
                 "LoopType", iTween.LoopType.none,
                 "oncomplete", "EndFade",
                 "oncompletetarget", gameObject));
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void DestroyBuild()
    {
        // Unity destroys the object at the end of the current frame, not immediately.
        Destroy(this.gameObject);
    }

    void EndFade()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    void OnDestroy()
    {
        BuildVo  strb = BuildingManager.SP.GetBuildVoByBuildObjName(gameObject.name);
    }
}

/*
 * Sample close-up built on SkillTitleBase that animates four sprites with iTween. PlayIn starts
 * four in-tweens, and each completion calls MyPlayOver_In. Once all four report, PlayOut sends the
 * sprites away, and four MyPlayOver_Out calls end in OnPlayOver and DoDestroy. Every tween names
 * this object as oncompletetarget, so the callbacks run here rather than on the moving sprite.
 * Start calls PlayIn by itself.
 */
using UnityEngine;

/// <summary>
///技能特写代码（木使用）
///示例代码仅供参考 
/// </summary>
public class SkillTitleTest : SkillTitleBase
{
    /// <summary>
    /// The number of completions each phase waits for; both counters compare against it.
    /// </summary>
    private const int moveObjNum = 4;
    private int nowMovedObjNum_In = 0;
    private int nowMovedObjNum_Out = 0;

    private float play_time = 2f;
    private float play_time_out = 0.5f;

    public UISprite sprite1;
    public UISprite sprite2;
    public UISprite sprite3;
    public UISprite sprite4;
	// Use this for initialization
	void Start () 
    {
        PlayIn();
	}

    void OnEnable()
    {
    }

    void MyPlayOver_In()
    {
        Debug.Log("ok");
        nowMovedObjNum_In ++;
        if (nowMovedObjNum_In >= moveObjNum)
        {
            PlayOut();
        }
        
    }
    void MyPlayOver_Out()
    {
        nowMovedObjNum_Out++;
        if (nowMovedObjNum_Out >= moveObjNum)
        {
            OnPlayOver();
            DoDestroy();
        }
    }

    void MyPlayOver_Dragon() 
    {
        // Second leg of sprite3: after 0.3 s to x -40 it moves to x 5 in 1.7 s, so its in-phase
        // ends at 2 s, like sprite1 and sprite2.
        iTween.MoveTo(sprite3.gameObject, iTween.Hash("position", new Vector3(5f, 0, 0), "islocal", true, "time", 1.7f, "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject));
	}
    /// <summary>
    /// 播放进入动画
    /// </summary>
    public override void PlayIn()
    {


        //进入
        iTween.MoveTo(sprite1.gameObject, iTween.Hash("position", sprite1.gameObject.transform.localPosition + new Vector3(-30, 30, 0), "islocal", true, "time", play_time, "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.easeOutSine, "oncompletetarget", this.gameObject));
        // The scale tweens have no oncomplete, so only the MoveTo tweens count toward moveObjNum.
        iTween.ScaleTo(sprite1.gameObject, new Vector3(1.1f, 1.1f, 0), play_time);
        
        iTween.MoveTo(sprite2.gameObject, iTween.Hash("position", sprite2.gameObject.transform.localPosition + new Vector3(30, -30, 0), "islocal", true, "time", play_time, "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.easeOutSine, "oncompletetarget", this.gameObject));
        iTween.ScaleTo(sprite2.gameObject, new Vector3(1.1f, 1.1f, 0), play_time);

        // This leg calls MyPlayOver_Dragon instead of MyPlayOver_In, so sprite3 is counted only
        // once its second leg finishes.
        iTween.MoveTo(sprite3.gameObject, iTween.Hash("position", new Vector3(-40, 0, 0), "islocal", true, "time",0.3f, "oncomplete", "MyPlayOver_Dragon", "oncompletetarget", this.gameObject));
        iTween.MoveTo(sprite4.gameObject, iTween.Hash("position", new Vector3(0, 0, 0), "islocal", true, "time", 0.1f, "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// 播放退出动画
    /// </summary>
    public override void PlayOut()
    {
        
        //控件出屏幕不可见
        iTween.MoveTo(sprite1.gameObject, iTween.Hash("position", sprite1.gameObject.transform.localPosition + new Vector3(-1500, 1500, 0), "islocal", true, "time", play_time_out, "oncomplete", "MyPlayOver_Out", "oncompletetarget", this.gameObject));
        // Sprites 1 and 2 move 1500 units further along their entry diagonals, while sprites 3 and
        // 4 go to x ±1500.
        iTween.MoveTo(sprite2.gameObject, iTween.Hash("position", sprite2.gameObject.transform.localPosition + new Vector3(1500, -1500, 0), "islocal", true, "time", play_time_out, "oncomplete", "MyPlayOver_Out", "oncompletetarget", this.gameObject));
        
        iTween.MoveTo(sprite3.gameObject, iTween.Hash("position", new Vector3( 1500,0, 0), "islocal", true, "time", play_time_out, "oncomplete", "MyPlayOver_Out", "oncompletetarget", this.gameObject));
        iTween.MoveTo(sprite4.gameObject, iTween.Hash("position", new Vector3(-1500, 0, 0), "islocal", true, "time", play_time_out, "oncomplete", "MyPlayOver_Out", "oncompletetarget", this.gameObject));   
    }
}

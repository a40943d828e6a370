/*
 * Plays a skill title by moving four sprites with iTween and counting completion callbacks. Start
 * calls PlayIn. sprite2 and sprite3 drift apart while they grow, sprite4 snaps to the origin, and
 * sprite1 slides to x -40 before MyPlayOver_Dragon moves it to x 5. Each of these four moves
 * reports to MyPlayOver_In, and the fourth report calls PlayOut. PlayOut sends each sprite 1500
 * units away, and the fourth MyPlayOver_Out report calls OnPlayOver and DoDestroy.
 */
using UnityEngine;

public class SkillTitle_1003 : SkillTitleBase
{
    /// <summary>
    /// Number of tweens that report to each counter: one per sprite, with sprite1's in report
    /// coming through MyPlayOver_Dragon.
    /// </summary>
    private const int moveObjNum = 4;
    private int nowMovedObjNum_In = 0;
    private int nowMovedObjNum_Out = 0;

    public UISprite sprite1;
    public UISprite sprite2;
    public UISprite sprite3;
    public UISprite sprite4;

    private float play_time = 2;
    private float play_time_out = 0.5f;

    private void Start()
    {
        PlayIn();
    }

    void OnEnable()
    {
    }

    void MyPlayOver_In()
    {
        Debug.Log("ok");
        nowMovedObjNum_In++;

        // sprite4 reports after 0.1 s, sprite1 after 0.3 + 1.7 = 2.0 s, and sprite2 and sprite3
        // after 2 s. So PlayOut begins about 2 s in.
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
        // The 1.7 s linear move to x 5 is sprite1's contribution to the in count.
        iTween.MoveTo(sprite1.gameObject, iTween.Hash("position", new Vector3(5, 0, 0), "islocal", true, "time", 1.7f, "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
    }

    public override void PlayIn()
    {
        // sprite2 drifts by (-30, 30) from its current local position, and sprite3 drifts by the
        // opposite offset.
        iTween.MoveTo(sprite2.gameObject,
            iTween.Hash("position", sprite2.gameObject.transform.localPosition + new Vector3(-30, 30, 0), "islocal", true, "time", play_time,
            "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.easeOutSine,
            "oncompletetarget", gameObject));
        // This ScaleTo overload has no callback, so it adds nothing to either counter.
        iTween.ScaleTo(sprite2.gameObject, new Vector3(1.1f, 1.1f, 0.0f), this.play_time);

        iTween.MoveTo(sprite3.gameObject,
            iTween.Hash("position", sprite3.gameObject.transform.localPosition + new Vector3(30, -30, 0), "islocal", true, "time", play_time,
            "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.easeOutSine, "oncompletetarget", gameObject));
        iTween.ScaleTo(sprite3.gameObject, new Vector3(1.1f, 1.1f, 0.0f), this.play_time);

        iTween.MoveTo(sprite1.gameObject, iTween.Hash("position", new Vector3(-40, 0, 0), "islocal", true, "time", 0.3f, "oncomplete", "MyPlayOver_Dragon", "oncompletetarget", gameObject));

        iTween.MoveTo(sprite4.gameObject, iTween.Hash("position", new Vector3(0, 0, 0), "islocal", true, "time", 0.1f, "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
    }

    public override void PlayOut()
    {
        // sprite2's exit target is sprite1's local position at the moment PlayOut runs, plus
        // (-1500, 1500).
        iTween.MoveTo(sprite2.gameObject,
        iTween.Hash("position", sprite1.gameObject.transform.localPosition + new Vector3(-1500, 1500, 0), "islocal", true, "time", play_time_out,
        "oncomplete", "MyPlayOver_Out", "oncompletetarget", gameObject));

        // sprite3's exit target is sprite2's local position at the moment PlayOut runs, plus
        // (1500, -1500).
        iTween.MoveTo(sprite3.gameObject,
            iTween.Hash("position", sprite2.gameObject.transform.localPosition + new Vector3(1500, -1500, 0), "islocal", true, "time", play_time_out,
            "oncomplete", "MyPlayOver_Out", "oncompletetarget", gameObject));

        iTween.MoveTo(sprite1.gameObject,
            iTween.Hash("position", new Vector3(1500, 0, 0), "islocal", true, "time", play_time_out,
            "oncomplete", "MyPlayOver_Out", "oncompletetarget", gameObject));

        iTween.MoveTo(sprite4.gameObject,
            iTween.Hash("position", new Vector3(-1500, 0, 0), "islocal", true, "time", play_time_out,
            "oncomplete", "MyPlayOver_Out", "oncompletetarget", gameObject));
    }
}

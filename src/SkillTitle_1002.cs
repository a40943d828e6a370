/*
 * Plays a skill title by moving four sprites with iTween and counting completion callbacks. Start
 * calls PlayIn, which starts one move per sprite. sprite1 first slides to x 15, and
 * MyPlayOver_Dragon then moves it to the origin. Each of the four moves reports to MyPlayOver_In,
 * and the fourth report calls PlayOut. PlayOut sends all four sprites to x ±1500, each reporting
 * to MyPlayOver_Out, whose fourth report calls OnPlayOver and DoDestroy.
 */
using UnityEngine;

public class SkillTitle_1002 : SkillTitleBase
{
    /// <summary>
    /// Both counters wait for this many reports. The four reporters are sprite1 (through
    /// MyPlayOver_Dragon), sprite2, sprite2_1 and sprite3.
    /// </summary>
    private const int moveObjNum = 4;
    private int nowMovedObjNum_In = 0;
    private int nowMovedObjNum_Out = 0;

    public UISprite sprite1;
    public UISprite sprite2;
    public UISprite sprite2_1;
    public UISprite sprite3;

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

        // sprite3 reports after 0.1 s, and the other three report after about 2 s (sprite1 takes
        // 0.3 + 1.7). So PlayOut starts about 2 s after PlayIn.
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
        // Over 1.7 s sprite1 moves linearly to the local origin, and then counts toward the in
        // counter.
        iTween.MoveTo(sprite1.gameObject, iTween.Hash("position", new Vector3(0, 0, 0), "islocal", true, "time", 1.7f, "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
    }

    public override void PlayIn()
    {
        iTween.MoveTo(sprite1.gameObject, iTween.Hash("position", new Vector3(15, 0, 0), "islocal", true, "time", 0.3f, "oncomplete", "MyPlayOver_Dragon", "oncompletetarget", gameObject));

        // The target is relative: the sprite's current local position plus (-30, 10). A sprite
        // placed at (100, 0) ends at (70, 10).
        iTween.MoveTo(sprite2.gameObject, iTween.Hash("position", sprite2.gameObject.transform.localPosition + new Vector3(-30, 10, 0), "islocal", true, "time", play_time, "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.easeOutSine, "oncompletetarget", gameObject));
        // This plain ScaleTo overload has no callback, so it does not count toward moveObjNum.
        iTween.ScaleTo(sprite2.gameObject, new Vector3(1.1f, 1.1f, 0.0f), this.play_time);

        iTween.MoveTo(sprite2_1.gameObject, iTween.Hash("position", sprite2_1.gameObject.transform.localPosition + new Vector3(-30, -10, 0), "islocal", true, "time", play_time, "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.easeOutSine, "oncompletetarget", gameObject));
        iTween.ScaleTo(sprite2_1.gameObject, new Vector3(1.1f, 1.1f, 0.0f), this.play_time);

        iTween.MoveTo(sprite3.gameObject, iTween.Hash("position", new Vector3(0, 0, 0), "islocal", true, "time", 0.1f, "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
    }

    public override void PlayOut()
    {
        // All four exits take play_time_out (0.5 s), so the four out reports arrive at nearly the
        // same time.
        iTween.MoveTo(sprite1.gameObject,
        iTween.Hash("position", new Vector3(-1500, 0, 0), "islocal", true, "time", play_time_out,
        "oncomplete", "MyPlayOver_Out", "oncompletetarget", gameObject));

        iTween.MoveTo(sprite2.gameObject,
            iTween.Hash("position", new Vector3(-1500, 10, 0), "islocal", true, "time", play_time_out,
            "oncomplete", "MyPlayOver_Out", "oncompletetarget", gameObject));

        iTween.MoveTo(sprite2_1.gameObject,
            iTween.Hash("position", new Vector3(-1500, -10, 0), "islocal", true, "time", play_time_out,
            "oncomplete", "MyPlayOver_Out", "oncompletetarget", gameObject));

        iTween.MoveTo(sprite3.gameObject,
            iTween.Hash("position", new Vector3(1500, 0, 0), "islocal", true, "time", play_time_out,
            "oncomplete", "MyPlayOver_Out", "oncompletetarget", gameObject));
    }
}

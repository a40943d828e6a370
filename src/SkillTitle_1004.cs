/*
 * Plays a skill title by moving three of its sprites with iTween and counting completion
 * callbacks. Start calls PlayIn. sprite1 slides to x 260, and MyPlayOver_Dragon then moves it a
 * further 25 units left. sprite2_1 drifts while it grows, and sprite3 snaps to the origin. Each of
 * these three moves reports to MyPlayOver_In, and the third report calls PlayOut. PlayOut sends
 * the same three sprites 1500 units sideways, and the third MyPlayOver_Out report calls OnPlayOver
 * and DoDestroy.
 */
using UnityEngine;

public class SkillTitle_1004 : SkillTitleBase
{
    /// <summary>
    /// Three reporters for each counter: sprite1 (through MyPlayOver_Dragon), sprite2_1 and
    /// sprite3.
    /// </summary>
    private const int moveObjNum = 3;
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

        // sprite3 reports after 0.1 s, and sprite1 and sprite2_1 report after about 2 s, so
        // PlayOut starts about 2 s in.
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
        // The move is relative to where the first move left sprite1. From x 260 it ends at x 235.
        iTween.MoveTo(sprite1.gameObject, iTween.Hash("position", sprite1.gameObject.transform.localPosition + new Vector3(-25, 0, 0), "islocal", true, "time", 1.7f, "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
    }

    public override void PlayIn()
    {
        // The target's y component is taken from sprite1's localScale.y, and x is fixed at 260.
        iTween.MoveTo(sprite1.gameObject, iTween.Hash("position", new Vector3(260, sprite1.transform.localScale.y, 0), "islocal", true, "time", 0.3f, "oncomplete", "MyPlayOver_Dragon", "oncompletetarget", gameObject));

        iTween.MoveTo(sprite2_1.gameObject,
            iTween.Hash("position", sprite2_1.gameObject.transform.localPosition + new Vector3(-30, 10, 0), "islocal", true, "time", play_time,
            "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
        // The target scale is the current scale plus 0.1 on x and y. A scale of 1 grows to 1.1
        // over 2 s.
        iTween.ScaleTo(sprite2_1.gameObject, sprite2_1.gameObject.transform.localScale + new Vector3(0.1f, 0.1f, 0), play_time);

        iTween.MoveTo(sprite3.gameObject, iTween.Hash("position", new Vector3(0, 0, 0), "islocal", true, "time", 0.1f, "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
    }

    public override void PlayOut()
    {
        iTween.MoveTo(sprite1.gameObject,
        iTween.Hash("position", new Vector3(-1500, 0, 0), "islocal", true, "time", play_time_out,
        "oncomplete", "MyPlayOver_Out", "oncompletetarget", gameObject));

        iTween.MoveTo(sprite2_1.gameObject,
            iTween.Hash("position", new Vector3(-1500, 0, 0), "islocal", true, "time", play_time_out,
            "oncomplete", "MyPlayOver_Out", "oncompletetarget", gameObject));

        iTween.MoveTo(sprite3.gameObject, iTween.Hash(
"position", new Vector3(1500, 0, 0), "islocal", true, "time", play_time_out, 
"oncomplete", "MyPlayOver_Out", "oncompletetarget", gameObject));
    }
}

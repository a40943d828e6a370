/*
 * Plays a skill title by moving sprites with iTween and counting completion callbacks. Start calls
 * PlayIn. sprite1 slides to the origin and then, through MyPlayOver_Dragon, 35 units left. sprite2
 * and sprite2_1 drift with no callback, and sprite3 snaps to the origin. Only sprite1 and sprite3
 * report to MyPlayOver_In, and the second report calls PlayOut. PlayOut sends those two sprites to
 * x ±1500, and the second MyPlayOver_Out report calls OnPlayOver and DoDestroy.
 */
using UnityEngine;

public class SkillTitle_1006 : SkillTitleBase
{
    /// <summary>
    /// Two reporters for each counter: sprite1 and sprite3.
    /// </summary>
    private const int moveObjNum = 2;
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

        // sprite3 reports after 0.1 s and sprite1 after 0.3 + 1.7 = 2.0 s, so PlayOut starts about
        // 2 s in.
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
        // The move is relative to the origin reached by the first move, so sprite1 ends at local x
        // -35.
        iTween.MoveTo(sprite1.gameObject, iTween.Hash("position", sprite1.gameObject.transform.localPosition + new Vector3(-35, 0, 0), "islocal", true, "time", 1.7f, "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
    }

    public override void PlayIn()
    {
        iTween.MoveTo(sprite1.gameObject, iTween.Hash("position", new Vector3(0, 0, 0), "islocal", true, "time", 0.3f, "oncomplete", "MyPlayOver_Dragon", "oncompletetarget", gameObject));

        // Neither drift has a callback, so they do not affect when PlayOut starts.
        iTween.MoveTo(sprite2.gameObject,
            iTween.Hash("position", sprite2.gameObject.transform.localPosition + new Vector3(20, 10, 0), "islocal", true, "time", play_time));

        iTween.MoveTo(sprite2_1.gameObject, iTween.Hash("position", sprite2_1.gameObject.transform.localPosition + new Vector3(10, 20, 0), "islocal", true, "time", play_time));

        iTween.MoveTo(sprite3.gameObject, iTween.Hash("position", new Vector3(0, 0, 0), "islocal", true, "time", 0.1f, "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
    }

    public override void PlayOut()
    {
        iTween.MoveTo(sprite1.gameObject,
        iTween.Hash("position", new Vector3(-1500, 0, 0), "islocal", true, "time", play_time_out,
        "oncomplete", "MyPlayOver_Out", "oncompletetarget", gameObject));

        iTween.MoveTo(sprite3.gameObject,
            iTween.Hash("position", new Vector3(1500, 0, 0), "islocal", true, "time", play_time_out,
            "oncomplete", "MyPlayOver_Out", "oncompletetarget", gameObject));
    }
}

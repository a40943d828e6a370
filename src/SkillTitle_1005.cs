/*
 * Plays a skill title with iTween moves and shakes, and counts completion callbacks using literal
 * totals. Start calls PlayIn. sprite1 slides 530 units right and then, through MyPlayOver_Dragon,
 * to x 5. sprite3 snaps to the origin. The four sprite2 variants shake for 2 s. Only sprite1's
 * second move and sprite3's move report to MyPlayOver_In, and the second report calls PlayOut.
 * PlayOut moves three sprites away, and the third MyPlayOver_Out report calls OnPlayOver and
 * DoDestroy.
 */
using UnityEngine;

public class SkillTitle_1005 : SkillTitleBase
{
    private int nowMovedObjNum_In = 0;
    private int nowMovedObjNum_Out = 0;

    public UISprite sprite1;
    public UISprite sprite2;
    public UISprite sprite2_1;
    public UISprite sprite2_2;
    public UISprite sprite2_3;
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
        // 2 is the number of reporting moves in PlayIn: sprite1 (through MyPlayOver_Dragon) and
        // sprite3. sprite3 reports at 0.1 s and sprite1 at 0.3 + 1.7 = 2.0 s.
        if (nowMovedObjNum_In >= 2)
        {
            PlayOut();
        }
    }

    void MyPlayOver_Out()
    {
        nowMovedObjNum_Out++;
        // 3 matches the three moves in PlayOut: sprite1, sprite2_3 and sprite3.
        if (nowMovedObjNum_Out >= 3)
        {
            OnPlayOver();
            DoDestroy();
        }
    }

    void MyPlayOver_Dragon()
    {
        // This is an absolute target. Wherever the +530 move left sprite1, it ends at local (5, 0,
        // 0).
        iTween.MoveTo(sprite1.gameObject, iTween.Hash("position", new Vector3(5, 0, 0), "islocal", true, "time", 1.7f, "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
    }

    public override void PlayIn()
    {
        iTween.MoveTo(sprite1.gameObject, iTween.Hash("position", sprite1.gameObject.transform.localPosition + new Vector3(530, 0, 0), "islocal", true, "time", 0.3f, "oncomplete", "MyPlayOver_Dragon", "oncompletetarget", gameObject));

        // Each shake moves up to 30 local units on each axis, easing in and out over play_time (2
        // s).
        Vector3 amountXYZ = new Vector3(30, 30, 30);
        // This shake names a target but no "oncomplete", so it adds nothing to the counters, and
        // neither do the other three.
        iTween.ShakePosition(sprite2.gameObject, iTween.Hash("amount", amountXYZ, "islocal", true, "time", play_time, "easetype", iTween.EaseType.easeInOutSine, "oncompletetarget", gameObject));
        iTween.ShakePosition(sprite2_1.gameObject, iTween.Hash("amount", amountXYZ, "islocal", true, "time", play_time, "easetype", iTween.EaseType.easeInOutSine));
        iTween.ShakePosition(sprite2_2.gameObject, iTween.Hash("amount", amountXYZ, "islocal", true, "time", play_time, "easetype", iTween.EaseType.easeInOutSine));
        iTween.ShakePosition(sprite2_3.gameObject, iTween.Hash("amount", amountXYZ, "islocal", true, "time", play_time, "easetype", iTween.EaseType.easeInOutSine));

        iTween.MoveTo(sprite3.gameObject, iTween.Hash("position", new Vector3(0, 0, 0), "islocal", true, "time", 0.1f, "oncomplete", "MyPlayOver_In", "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject));
    }

    public override void PlayOut()
    {
        // Only sprite1, sprite2_3 and sprite3 are moved out. sprite2, sprite2_1 and sprite2_2 stay
        // where their shakes left them.
        iTween.MoveTo(sprite1.gameObject,
        iTween.Hash("position", new Vector3(1500, 0, 0), "islocal", true, "time", play_time_out,
        "oncomplete", "MyPlayOver_Out", "oncompletetarget", gameObject));

        iTween.MoveTo(sprite2_3.gameObject,
            iTween.Hash("position", new Vector3(1500, 0, 0), "islocal", true, "time", play_time_out,
            "oncomplete", "MyPlayOver_Out", "oncompletetarget", gameObject));

        iTween.MoveTo(sprite3.gameObject,
            iTween.Hash("position", new Vector3(-1500, 0, 0), "islocal", true, "time", play_time_out,
            "oncomplete", "MyPlayOver_Out", "oncompletetarget", gameObject));
    }
}

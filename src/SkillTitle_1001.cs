/*
 * Plays a skill title in stages, driven by one coroutine and by iTween completion callbacks. Start
 * calls PlayIn, which hides all four sprites and starts ShowBG to fade sprite3 in. When sprite3 is
 * fully shown, PlayIn_After makes the other sprites visible at zero scale and scales them up. When
 * sprite1's scale-up ends, MyPlayOver_Dragon starts three more tweens, and each one reports to
 * MyPlayOver_Dragon_After when it finishes. The third report calls PlayOut, whose HideAll
 * coroutine fades everything out and then calls OnPlayOver and DoDestroy.
 */
using System.Collections;
using UnityEngine;

public class SkillTitle_1001 : SkillTitleBase
{
    /// <summary>
    /// Number of completion reports MyPlayOver_Dragon_After waits for. It matches the three tweens
    /// that MyPlayOver_Dragon starts.
    /// </summary>
    private const int moveObjNum = 3;
    private int nowMovedObjNum_In = 0;
    private int nowShakeObjNum = 0;

    /// <summary>
    /// These two flags stop the loops in ShowBG and HideAll once their fades have finished.
    /// </summary>
    private bool is_showBG_over = false;
    private bool is_HideAll_over = false;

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

    void MyPlayOver_Dragon()
    {

        // iTween calls the method named in "oncomplete" on the oncompletetarget object by name, so
        // renaming MyPlayOver_Dragon_After would stop the sequence without any compile error.
        iTween.ScaleTo(sprite1.gameObject, iTween.Hash(
            "scale", new Vector3(1.3F, 1.3F, 1.3F), "time", 1.7f,
            "oncomplete", "MyPlayOver_Dragon_After", "easetype",
            iTween.EaseType.easeInOutSine, "oncompletetarget", gameObject));

        iTween.ShakePosition(sprite2.gameObject, iTween.Hash(
            "amount", new Vector3(0.1F, 0.1F, 0.1F), "time", 1.7f,
            "oncomplete", "MyPlayOver_Dragon_After", "easetype",
            iTween.EaseType.easeInOutSine, "oncompletetarget", gameObject));
        iTween.ShakePosition(sprite2_1.gameObject, iTween.Hash(
            "amount", new Vector3(0.1F, 0.1F, 0.1F), "time", 1.7f,
            "oncomplete", "MyPlayOver_Dragon_After", "easetype",
            iTween.EaseType.easeInOutSine, "oncompletetarget", gameObject));

    }

    void MyPlayOver_Dragon_After()
    {

        // Each of the three tweens adds one, so PlayOut starts when the last tween finishes, about
        // 1.7 s after they begin.
        nowShakeObjNum++;

        if (nowShakeObjNum >= moveObjNum)
        {
            PlayOut();
        }
    }

    public override void PlayIn()
    {
        sprite1.alpha = 0;
        sprite2.alpha = 0;
        sprite2_1.alpha = 0;
        sprite3.alpha = 0;

        // The sprites are set transparent before ShowBG starts, so nothing shows until the
        // background has faded in.
        StartCoroutine(ShowBG());
    }

    private void PlayIn_After()
    {
        sprite1.alpha = 1;
        // Zero scale makes the ScaleTo below grow each sprite out of nothing.
        sprite1.transform.localScale = new Vector3(0, 0, 0);

        sprite2.alpha = 1;
        sprite2.transform.localScale = new Vector3(0, 0, 0);

        sprite2_1.alpha = 1;
        sprite2_1.transform.localScale = new Vector3(0, 0, 0);

        // sprite1 overshoots to 1.2 in 0.1 s, and its completion starts the next stage. The other
        // two sprites scale to 1 without any callback.
        iTween.ScaleTo(sprite1.gameObject, iTween.Hash(
           "scale", new Vector3(1.2F, 1.2F, 1.2F), "time", 0.1f,
           "oncomplete", "MyPlayOver_Dragon", "easetype",
           iTween.EaseType.easeInOutSine, "oncompletetarget", gameObject));

        iTween.ScaleTo(sprite2.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.1f, "easetype",
           iTween.EaseType.easeInOutSine));
        iTween.ScaleTo(sprite2_1.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.1f, "easetype",
           iTween.EaseType.easeInOutSine));
    }

    IEnumerator ShowBG()
    {
        while (is_showBG_over == false)
        {
            // Alpha rises by 0.1 every 0.05 s, so the fade takes about ten steps, roughly half a
            // second.
            yield return new WaitForSeconds(0.05f);

            sprite3.alpha += 0.1f;

            if (sprite3.alpha >= 1)
            {
                is_showBG_over = true;
                PlayIn_After();
            }
        }
    }

    IEnumerator HideAll()
    {
        while (is_HideAll_over == false)
        {
            yield return new WaitForSeconds(0.05f);

            // Alpha falls by 0.2 every 0.05 s, about five steps. Only sprite3's alpha decides when
            // the fade ends.
            sprite3.alpha -= 0.2f;
            sprite2.alpha -= 0.2f;
            sprite2_1.alpha -= 0.2f;
            sprite1.alpha -= 0.2f;
            if (sprite3.alpha <= 0)
            {
                is_HideAll_over = true;

                // OnPlayOver runs before DoDestroy, so listeners are notified while the object
                // still exists.
                OnPlayOver();
                DoDestroy();
            }
        }
    }

    public override void PlayOut()
    {

        StartCoroutine(HideAll());
    }
}

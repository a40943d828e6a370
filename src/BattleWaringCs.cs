/*
 * Plays a two-stage alert: each enable hides the second sprite, plays a warning sound and restarts
 * the first sprite's color tween; when that finishes, the first sprite is held red and the second
 * appears with its alpha and scale tweens replayed.
 */
using UnityEngine;

public class BattleWaringCs : UIBaiscCs
{
    public static string NAME = "BattleWaringCs";
    public UISprite waring_1;
    public UISprite waring_2;
    TweenColor tc;

    void OnEnable ()
    {
        waring_2.gameObject.SetActive(false);
        GameAppCs.SP.PlayAudio2("Warring");//播放警示音效
        tc = waring_1.GetComponent<TweenColor>();
	    tc.SetOnFinished(OnTweenColorOver);
        tc.ResetToBeginning();
        tc.PlayForward();
    }

    void OnTweenColorOver()
    {
        waring_1.color = Color.red;
        waring_2.gameObject.SetActive(true);
        waring_2.GetComponent<TweenAlpha>().ResetToBeginning();
        waring_2.GetComponent<TweenAlpha>().PlayForward();
        waring_2.GetComponent<TweenScale>().ResetToBeginning();
        waring_2.GetComponent<TweenScale>().PlayForward();
    }
}

/*
 * Plays a short pickup effect on a label, then replaces its text with newValue. PlayAnimate fades
 * sprite1 in while moving it over 0.4 s. When that move ends, PlayAnimate1 starts two steps at
 * once. PlayAnimate2 places and fades sprite2. PlayAnimate3 pops the label to 1.3x and fades both
 * sprites out. The end of the pop calls PlayAnimate4, which swaps the text at the peak and scales
 * back down. AnimateOver then hides both sprites.
 */
using UnityEngine;

public class ArmyLabelChangeAnimate : MonoBehaviour {
    public UISprite sprite1,sprite2;
    public UILabel label;
    public string newValue;//最后要改变的值

    bool isAnimatePlaying;//动画是否在播放
    //播放动画
    public void PlayAnimate()
    {      
        Debug.Log("-----------------1111---------------");
        sprite1.gameObject.SetActive(true);
        sprite2.gameObject.SetActive(true);
        isAnimatePlaying = true;

        TweenAlpha aa = sprite1.GetComponent<TweenAlpha>();
        aa.from = 0;
        aa.to = 1;
        aa.duration = 0.4f;
        aa.ResetToBeginning();
        aa.PlayForward();

        TweenPosition t1 = sprite1.GetComponent<TweenPosition>();
        t1.duration = 0.4f;
        // The next stage starts only when this move finishes, so the label pop always follows the
        // sprite's arrival.
        t1.SetOnFinished(new EventDelegate.Callback(PlayAnimate1));
        t1.ResetToBeginning();
        t1.PlayForward();         
    }

    private void PlayAnimate1()
    {
        PlayAnimate2();
        PlayAnimate3();
    }

    private void PlayAnimate2()
    {
        int posA = 0;
        float posS = 0f;
        // Only objects whose name starts with "DnaLa" move sprite2 left in proportion to the label
        // width. For example, width 100 gives x = 170 - 100 * 0.6 = 110.
        if (name.StartsWith("DnaLa"))
        {
            posA = 170;
            posS = 0.6f;
            sprite2.transform.localPosition = new Vector3(posA - label.width * posS, 
                sprite2.transform.localPosition.y, sprite2.transform.localPosition.z);
        }
        
        // PlayAnimate3 runs right after this and sets new from, to and duration on this same alpha
        // tween before it plays it again.
        TweenAlpha dnag = sprite2.GetComponent<TweenAlpha>();
        dnag.ResetToBeginning();
        dnag.PlayForward();       
    }

    private void PlayAnimate3()
    {
        Debug.Log("-----------------2222---------------");
        TweenScale zhao = label.GetComponent<TweenScale>();
        zhao.from = new Vector3(1, 1, 1);
        zhao.to = new Vector3(1.3f, 1.3f, 1f);
        zhao.duration = 0.1f;
        zhao.SetOnFinished(new EventDelegate.Callback(PlayAnimate4));
        zhao.ResetToBeginning();
        zhao.PlayForward();

        TweenAlpha dnag = sprite2.GetComponent<TweenAlpha>();
        dnag.from = 1;
        dnag.to = 0;
        dnag.duration = 0.5f;
        dnag.ResetToBeginning();
        dnag.PlayForward();

        TweenAlpha ball = sprite1.GetComponent<TweenAlpha>();
        ball.from = 1;
        ball.to = 0;
        ball.duration = 0.3f;
        ball.ResetToBeginning();
        ball.PlayForward();
    }

    private void  PlayAnimate4()
    {
        Debug.Log("444");

        // The text changes while the label is at its largest scale, so the swap happens under the
        // pop.
        label.text = newValue;
        TweenScale zhao = label.GetComponent<TweenScale>();
        // This drops the PlayAnimate4 callback from the scale tween, which is replayed here with
        // AnimateOver as its finish step.
        zhao.RemoveOnFinished(new EventDelegate(PlayAnimate4));
        zhao.to = new Vector3(1, 1, 1);
        zhao.from = new Vector3(1.3f, 1.3f, 1f);
        zhao.duration = 0.1f;
        zhao.SetOnFinished(new EventDelegate.Callback(AnimateOver));
        zhao.ResetToBeginning();
        zhao.PlayForward();
    }

    public void AnimateOver()
    {
        Debug.Log("over");
        isAnimatePlaying = false;
        sprite1.gameObject.SetActive(false);
        sprite2.gameObject.SetActive(false);
    }
}

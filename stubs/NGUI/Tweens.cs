// Stand-in for the NGUI kit: tweens (UITweener, TweenAlpha, TweenPosition, TweenScale, TweenColor,
// TweenRotation) and UIPlayTween (playDirection Forward, Reverse or Toggle; a hidden target shown before play, hidden after a reverse play, as its fields ask). A tween moves its value from 'from' to 'to' over 'duration' seconds
// (after 'delay') in Update with Time.deltaTime, then disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    /// <summary>Tweener whose onFinished is running.</summary>
    public static UITweener current;

    public Style style = Style.Once;
    public AnimationCurve animationCurve;
    public bool steeperCurves;
    public float delay;
    public float duration = 1f;
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    float mWait;
    float mDuration;
    float mAmountPerDelta = 1000f;
    float mFactor;
    List<EventDelegate> mTemp;

    float amountPerDelta
    {
        get
        {
            if (duration == 0f) return 1000f * Mathf.Sign(mAmountPerDelta);
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(1f / duration) * Mathf.Sign(mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
    }

    protected void Update()
    {
        if (!mStarted) { mStarted = true; mWait = delay; }
        if (mWait > 0f) { mWait -= Time.deltaTime; return; }
        mFactor += amountPerDelta * Time.deltaTime;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
            else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
        }
        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            UITweener before = current;
            current = this;
            // Callbacks may Set/Add/Remove finish delegates meanwhile; the ones kept are merged back.
            mTemp = onFinished;
            onFinished = new List<EventDelegate>();
            EventDelegate.Execute(mTemp);
            foreach (EventDelegate ed in mTemp)
                if (ed != null && !ed.oneShot) EventDelegate.Add(onFinished, ed, false);
            mTemp = null;
            current = before;
        }
        else Sample(mFactor, false);
    }

    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }
    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }
    public void RemoveOnFinished(EventDelegate del)
    {
        if (onFinished != null) EventDelegate.Remove(onFinished, del);
        if (mTemp != null) EventDelegate.Remove(mTemp, del);
    }

    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (animationCurve != null) val = animationCurve.Evaluate(val);
        OnUpdate(val, isFinished);
    }

    public void PlayForward() { Play(true); }

    /// <summary>Plays from the current factor in the given direction (ResetToBeginning first to start over).</summary>
    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        enabled = true;
        Update();
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void Toggle() { Play(amountPerDelta < 0f); }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get { UIRect r = GetComponent<UIRect>(); return r != null ? r.alpha : 1f; }
        set { UIRect r = GetComponent<UIRect>(); if (r != null) r.alpha = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color value
    {
        get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : Color.white; }
        set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = Quaternion.Euler(from * (1f - factor) + to * factor); }
}

/// <summary>Plays the tweens of tweenTarget (or of its own object) on click or by Play, then runs onFinished.</summary>
namespace AnimationOrTween
{
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
    public enum EnableCondition { DoNothing, EnableThenPlay }
    public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0 }
}

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    /// <summary>Forward plays as asked, Reverse the other way, Toggle turns each tween's direction round.</summary>
    public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;
    public int tweenGroup;
    public bool includeChildren;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    /// <summary>EnableThenPlay shows a hidden target before playing; DisableAfterReverse hides it when a reverse play ends (a drop-down list).</summary>
    public AnimationOrTween.EnableCondition ifDisabledOnPlay;
    public AnimationOrTween.DisableCondition disableWhenFinished;

    int mActive, mDirection;

    public void OnClick() { if (enabled) Play(true); }

    public void Play(bool forward)
    {
        GameObject go = tweenTarget == null ? gameObject : tweenTarget;
        if (ifDisabledOnPlay == AnimationOrTween.EnableCondition.EnableThenPlay) go.SetActive(true);
        mDirection = forward ? (int)playDirection : -(int)playDirection;
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
        mActive = 0;
        foreach (UITweener tw in tweens)
        {
            if (tw.tweenGroup != tweenGroup) continue;
            mActive++;
            EventDelegate.Add(tw.onFinished, OnFinished, true);    // before playing, as NGUI: a tween already at its end finishes at once
            if (mDirection == 0) tw.Toggle(); else tw.Play(mDirection > 0);
        }
    }

    void OnFinished()
    {
        if (--mActive > 0) return;
        if (mDirection != 0 && (int)disableWhenFinished == mDirection) (tweenTarget == null ? gameObject : tweenTarget).SetActive(false);
        EventDelegate.Execute(onFinished);
    }
}

/*
 * Wraps Unity's Animation component in a singleton. Clips are looked up by the EAnimName member
 * name, so clip names must match those names exactly.
 */
using UnityEngine;

/// <summary>
/// 模型动画播放
/// </summary>
public class XAnimation
{
    private static XAnimation instance = new XAnimation();

    public static XAnimation SP
    {
        get { return instance; }
    }

    /// <summary>
    /// 从当前动画过渡到新动画; 同一动画不重播
    /// </summary>
    public void PlayAnimation(Animation anim, EAnimName from, EAnimName to)
    {
        // from is only compared with to; it is not checked against what anim is actually playing.
        if (from != to)
        {
            anim.CrossFade(to.ToString());
        }
    }

    /// <summary>
    /// 当前动画播完后再播新动画
    /// </summary>
    public void PushAnimation(Animation anim, EAnimName from, EAnimName to)
    {
        // PlayQueued in its default mode waits for every clip that is playing to end, and it
        // queues even when to equals from.
        anim.PlayQueued(to.ToString());
    }
}

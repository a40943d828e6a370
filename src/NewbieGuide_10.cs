/*
 * Runs tutorial 10 with two coroutines under the mask. One waits for the factory's goods bubble
 * and points at it. The other polls once a second until a money bubble exists, and asks for trader
 * state each second while every trip countdown bubble is gone. If a registered money bubble with
 * an enabled collider already exists, its stored pointing action runs instead. pointBubble is
 * static and is set from outside through SetDelegate.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// 引导10：贸易。贸易龙的收入气泡已在时直接指向它；否则先刷新工厂状态（生产中的工厂由 BubbleManager 免费加速完成），
/// 指向工厂的物产气泡，收取后由 FactoryManager 指向外贸点，派出贸易龙的各步由 FriendTradeUI、TradeKnapsackUI、TradeUI 指向；
/// 贸易龙的行程走完后向服务器要一次贸易龙状态，收入气泡出现时由 BubbleMoney 指向
/// </summary>
public class NewbieGuide_10 : BaseNewbieGuide
{
    public static string NAME = Firstname + "10";
    /// <summary>
    /// Its Target is read as the BubbleMoney to point at; a null delegate or a target of another
    /// type counts as no bubble.
    /// </summary>
    private static Action pointBubble;

    public static void SetDelegate(Action action)
    {
        pointBubble = action;
    }

    protected override void DoGuide()
    {
        Debug.Log(NAME);
        //广告箱上浮动的气泡复制品也会登记，它的碰撞框关着，点不了
        BubbleMoney bubble = pointBubble == null ? null : pointBubble.Target as BubbleMoney;
        if (bubble != null && bubble.GetComponent<BoxCollider>().enabled)
        {
            pointBubble();
        }
        else
        {
            NewbieGuideManager.Instance.ShowMask();
            BubbleManager.SP.RefreshState(3, true);
            StartCoroutine(PointGoods());
            StartCoroutine(WaitIncome());
        }
    }

    /// <summary>
    /// 等收入气泡：行程倒计时气泡都走完（已销毁）时刷新贸易龙状态
    /// </summary>
    private IEnumerator WaitIncome()
    {
        while (BubbleManager.SP.moneyMap.Count == 0)
        {
            yield return new WaitForSeconds(1f);
            // The Count > 0 guard matters because All returns true on an empty map, which would
            // trigger a refresh with no traders at all.
            if (BubbleManager.SP.traderMap.Count > 0 && BubbleManager.SP.traderMap.Values.All(d => d.bubbleTime == null))
            {
                BubbleManager.SP.RefreshState(4, false);
            }
        }
    }

    /// <summary>
    /// 等工厂（建筑2）的物产气泡出现后指向它
    /// </summary>
    private IEnumerator PointGoods()
    {
        while (!BubbleManager.SP.goodsMap.ContainsKey(2) || BubbleManager.SP.goodsMap[2].bubbleGoods == null)
        {
            yield return new WaitForSeconds(0.1f);
        }
        NewbieGuideManager.Instance.SetTouchArea(BubbleManager.SP.goodsMap[2].bubbleGoods.transform.position, new Vector2(130, 130), NewbieGuideManager.PostionType.WordPosition, true);
        NewbieGuideManager.Instance.HideMask();
    }
}

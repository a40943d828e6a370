/*
 * Chooses the request from the bubble object's name. A friendBubble collects rent only when the
 * player is that friend's occupier, and robs otherwise. The bubble is destroyed after every call,
 * even when its name matches neither case.
 */
using UnityEngine;

/// <summary>
/// 领地气泡：自己被占领时领取分成，在好友家收租或抢夺
/// </summary>
public class BubbleTerr : MonoBehaviour
{
    //1：领取失败后查询占领者信息并提示占领时间
    public static int extraControl = 0;

    public void response()
    {
        if (name == "worldBubble")
        {
            HttpSendManager.SP.TerrGetMoneyHelpOccupy(CacheManager.SP.userVo.ucode);
        }
        else if (name == "friendBubble")
        {
            string friendCode = FriendManager.SP.nowVisitFriend.rolecode;
            if (TradeWorldManager.SP.occupyVo.occupyucode == CacheManager.SP.userVo.ucode)
            {
                //好友被自己占领，收租
                HttpSendManager.SP.TerrGetMoney(friendCode);
            }
            else
            {
                HttpSendManager.SP.robTarget(friendCode);
            }
        }
        Destroy(gameObject);
    }
}

/*
 * Shows a money bubble over a trade dragon and starts a harvest or a trade visit when the bubble
 * is opened. In a friend's home, OnEnable polls until the dragon's 2D object exists and reparents
 * the bubble onto it. At home, it hooks the bubble into newbie guide step 10. Both paths call
 * UseDelete or WaitGuide, which point the guide's touch area at the bubble. OpenBuild reads the
 * cached world data and either hands the dragon to TraderManager or sends a harvest.
 */
using UnityEngine;
using System.Collections;

public class BubbleMoney : UIBaiscCs {
	public static string NAME = "BubbleMoney";
	[HideInInspector]
	public int bulidingid;    
	bool _bool = true;
    private void OnEnable()
    {
        // In a friend's home, the guide waits for the loading progress to finish instead of
        // running right away, because the bubble may not be parented yet.
        if (CacheManager.SP.isInFriendHome)
        {
            StartCoroutine(SetFather());

            if (NewbieGuideManager.Instance.isGuide)
            {
                GameAppCs.SP.Ui2dManager.loadLoginProgress.SetEventHandler(FriendGuideDeleget);
            }
        }
        else
        {
            NewbieGuide_10.SetDelegate(UseDelete);

            if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 10)
            {
                StartCoroutine(WaitGuide());
            }
        }
        // Any child sprite without an atlas gets TradeUIAtlas, but only if that atlas is already
        // in the UI map.
        UISprite[] spArray = this.transform.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < spArray.Length; i++)
        {
            if (spArray[i].atlas == null && GameAppCs.SP.Ui2dManager.uiMap.ContainsKey("TradeUIAtlas"))
                spArray[i].atlas = GameAppCs.SP.Ui2dManager.uiMap["TradeUIAtlas"].obj as UIAtlas;
        }
    }

    //添加新手引导步骤
    public void UseDelete()
    {
        // Under guide 10, clickNo flips between 10 and 11. A value of 10 becomes 11, and any other
        // value becomes 10. The touch area is then a 100x100 box at the bubble's world position.
        if (NewbieGuideManager.Instance.newbieGuideID == 10)
        {
            if (NewbieGuideManager.Instance.nowGuide.clickNo == 10)
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 11;
            }
            else
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 10;
            }
        }

        NewbieGuideManager.Instance.SetTouchArea(this.transform.position, Vector2.one * 100, NewbieGuideManager.PostionType.WordPosition, true);
        NewbieGuideManager.Instance.HideMask();
    }

    IEnumerator WaitGuide()
    {
        // The 0.2 s delay lets the bubble settle before its world position becomes the touch area.
        yield return new WaitForSeconds(0.2f);
        if (NewbieGuideManager.Instance.newbieGuideID == 10)
        {
            if (NewbieGuideManager.Instance.nowGuide.clickNo == 10)
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 11;
            }
            else
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 10;
            }
        }

        NewbieGuideManager.Instance.SetTouchArea(this.transform.position, Vector2.one * 100, NewbieGuideManager.PostionType.WordPosition, true);
        NewbieGuideManager.Instance.HideMask();
    }

    void FriendGuideDeleget()
    {
        StartCoroutine(WaitGuide());
    }

    IEnumerator SetFather()
    {
        // Checks every 0.2 s until the dragon's 2D object exists. The dragon is found by
        // bulidingid in TradeWorldManager's map, and the loop ends only once it is found.
        while (_bool)
        {
            yield return new WaitForSeconds(0.2f);
            CGameObject2D temp = CObjectManager.SP.GetObject2D(TradeWorldManager.SP.ecDragonDataMap[bulidingid].cgameobjid);
            if (temp != null)
            {
                _bool = false;
                this.transform.parent = temp.GetTransForm();
                Debug.Log(this.transform.parent);
                Debug.Log("dev:金钱泡泡设置父物体完成");
                // The bubble sits 2.5 units above the dragon, scaled to 0.01 so that UI-sized
                // sprites fit into world space.
                this.transform.localPosition = new Vector3(0f, 2.5f);
                this.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
            }
        }
    }

    public void OpenBuild()
    {
        int tempcgameobjID = 0;
        EcondragonVo tempVo = new EcondragonVo();
        TradeData td = new TradeData();

        foreach (int key in CacheManager.SP.worldVo.ecDragonDataMap.Keys)
        {
            // bulidingid is matched against econdragonid, not against the map key.
            if (bulidingid == CacheManager.SP.worldVo.ecDragonDataMap[key].econdragonid)
            {
                tempVo = CacheManager.SP.worldVo.ecDragonDataMap[key];
                //添加的新手引导
                if (!CacheManager.SP.isInFriendHome)
                {
                    // Switching to friend-home mode before the refresh means a later tap on the
                    // same bubble takes the harvest branch.
                    CacheManager.SP.isInFriendHome = true;
                    TraderManager.SP.dragonid = tempVo.econdragonid;
                    TraderManager.SP.dragoncode = "" + tempVo.econdragoncode;
                    TraderManager.SP.inTradeID = tempVo.inparkingid;
                    TraderManager.SP.outtradeid = tempVo.outparkingid;
                    //寻找友好ucode
                    foreach (int key2 in CacheManager.SP.worldVo.OutparkingMap.Keys)
                    {
                        // The friend ucode comes from the out-parking entry whose Outparkingid
                        // matches the dragon's outparkingid. If none matches, friend_ucode is left
                        // as it was.
                        if (tempVo.outparkingid == CacheManager.SP.worldVo.OutparkingMap[key2].Outparkingid)
                        {
                            TraderManager.SP.friend_ucode = CacheManager.SP.worldVo.OutparkingMap[key2].Frienducode;
                            break;
                        }
                    }
                    Debug.Log("dev:选中了贸易龙");
                    TraderManager.SP.isClickHarvest = true;

                    if (NewbieGuideManager.Instance.isGuide)
                    {
                        NewbieGuideManager.Instance.ShowMask();
                    }

                    TraderManager.SP.RefleshEconDragon(true);
                    break;
                }
                else
                {
                    if (NewbieGuideManager.Instance.isGuide)
                    {
                        NewbieGuideManager.Instance.ShowMask();
                    }
                    Debug.Log("点到了好友上自己的贸易龙");
                    // This branch has no break, so the scan goes on, and every entry whose
                    // econdragonid matches sends its own harvest.
                    TradeWorldManager.SP.SendHarvest(tempVo);
                }
            }
        }

    }
}

/*
 * Lists every entry of FriendManager.SP.friendMap as a two-row grid of cloned FriendTradeItems and
 * lets the player pick one to trade with. Each enable rebuilds the grid, refreshes TraderManager
 * state and starts GetGameObj to wait for trader objects. During the newbie guide it also points
 * the guide at the first item. Items report selection through setPushBTN, which stores the item
 * and sets the trade buttons via CheckBtnDis. The trade button copies the chosen code to
 * TraderManager.SP.friend_ucode, which FriendHome reads when typeFrom is 1, and opens
 * TradeKnapsackUI.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 与好友交易列表面板
/// </summary>
public class FriendTradeUI : UIBaiscCs
{
    public static string NAME = "FriendTradeUI";
    public UnityEngine.GameObject btnClose;
    public UnityEngine.GameObject btnTrade;
    public UnityEngine.GameObject btnTradeDis;
    public UnityEngine.GameObject infoLable;

    //滚动区域
    public UIGrid defScrollView;
    /// <summary>
    /// Components of the clones in layout order; defList holds the same clones as GameObjects so
    /// clearItem can destroy them.
    /// </summary>
    private FriendTradeItems[] defItems;
    private int defCounts;

    //当前选中的ITEM
    public string curr_code;

    public FriendTradeItems defFriendItem;
    public FriendTradeItems defFriendItem2;
    public FriendTradeItems defFriendItem3;
    /// <summary>
    /// Set only by setPushBTN and not cleared when the grid is rebuilt.
    /// </summary>
    private FriendTradeItems lastItem;                   //当前选中的玩家item

    private ArrayList defList = new ArrayList();

    /// <summary>
    /// Column step in x and row step in y, measured from the three template items.
    /// </summary>
    Vector2 itemDistance = new Vector2(0, 0);

    void Awake()
    {

    }

    void OnEnable()
    {
        StartTraderCoroution();
        // On the first enable OnEnable runs before Start, so the spacing is measured here while
        // still zero; Start measures it again.
        if (itemDistance.y == 0)
        {
            itemDistance.x = defFriendItem3.transform.localPosition.x - defFriendItem.transform.localPosition.x;
            itemDistance.y = defFriendItem2.transform.localPosition.y - defFriendItem.transform.localPosition.y;
        }
        updateFriendItems();
        TraderManager.SP.RefleshEconDragon(false);
        TraderManager.SP.RadomProductPrice();
        if (NewbieGuideManager.Instance.isGuide)
        {
            StartCoroutine(WaitGuide());
        }

        FriendManager.SP.isShowFriend = true;
        FriendManager.SP.SendShowFriend(0, true);
    }
    /// <summary>
    /// Waits 0.1 s so the grid exists, then finds the clone whose name ends in "_0", the first
    /// item. It sets clickNo 3 only for guide step 10, places the touch area over that item and
    /// hides the mask.
    /// </summary>
    IEnumerator WaitGuide()
    {
        yield return new WaitForSeconds(0.1f);
        Transform tempUI = transform.FindChild("WinDef/ScrollView/UIGrid");
        Transform[] tempList = tempUI.GetComponentsInChildren<Transform>();

        foreach (Transform ui in tempList)
        {
            if (ui.name == "FriendItems1(Clone)_0")
            {
                if (NewbieGuideManager.Instance.newbieGuideID == 10)
                {
                    NewbieGuideManager.Instance.nowGuide.clickNo = 3;
                }
                NewbieGuideManager.Instance.SetTouchArea(ui.position, new Vector2(508f, 326f), NewbieGuideManager.PostionType.UIPosition, true);
                NewbieGuideManager.Instance.HideMask();
            }
        }

    }

    /// <summary>
    /// 等待交易数据加载完成
    /// </summary>
    public void StartTraderCoroution()
    {
        StartCoroutine(GetGameObj());
    }
    /// <summary>
    /// Each pass stores the map count, waits 0.2 s, then counts entries whose 2D object has a main
    /// object, caching it into gameObj if unset. The loop ends once that count reaches the stored
    /// one; an empty map ends after the first wait. tempBool lives on TraderManager, so clearing it
    /// elsewhere also stops the loop.
    /// </summary>
    IEnumerator GetGameObj()
    {
        TraderManager.SP.tempBool = true;
        while (TraderManager.SP.tempBool)
        {
            int i = 0;
            int cout = TraderManager.SP.dragonDataMap.Count;
            yield return new WaitForSeconds(0.2f);
            foreach (int key in TraderManager.SP.dragonDataMap.Keys)
            {
                if (CObjectManager.SP.GetObject2D(TraderManager.SP.dragonDataMap[key].nextID).m_MainObject != null)
                {
                    if (TraderManager.SP.dragonDataMap[key].gameObj == null)
                    {
                        TraderManager.SP.dragonDataMap[key].gameObj = CObjectManager.SP.GetObject2D(TraderManager.SP.dragonDataMap[key].nextID).m_MainObject;
                    }
                    i++;
                }
            }
            if (i >= cout)
            {
                TraderManager.SP.tempBool = false;
            }
        }
    }

    void Start()
    {
        UIEventListener.Get(btnTrade).onClick = FriendAddTrade;
        UIEventListener.Get(btnClose).onClick = FriendAddTrade;
        itemDistance.x = defFriendItem3.transform.localPosition.x - defFriendItem.transform.localPosition.x;
        itemDistance.y = defFriendItem2.transform.localPosition.y - defFriendItem.transform.localPosition.y;
    }

    /// <summary>
    /// 清理ITEM数据（项列表、项选中）
    /// </summary>
    public void clearItem(bool _clieanAddItems = false)
    {
        // Only a false argument clears anything; with true the clones and defItems stay.
        if (!_clieanAddItems)
        {
            //首先清空列表显示容器
            if (defList != null && defList.Count > 0)
            {
                for (int i = 0; i < defList.Count; i++)
                {
                    GameObject gg_ = defList[i] as GameObject;
                    Destroy(gg_);
                }
                defList.Clear();
            }

            //再清空数据
            if (defItems != null && defItems.Length > 0)
            {
                defItems = null;
            }
        }
    }

    /// <summary>
    /// 填入好友列表数据
    /// </summary>
    public void updateFriendItems(bool _createAddItems = false)
    {
        // With _createAddItems true the grid is left as it is and only the selection is reset.
        clearItem(_createAddItems);
        if (!_createAddItems)
        {
            Dictionary<string, FriendVo> fm = FriendManager.SP.friendMap;
            defCounts = fm.Count;
            if (defCounts > 0)
            {
                defItems = new FriendTradeItems[defCounts];
                for (int i = 0; i < defCounts; i++)
                {
                    GameObject gg = Instantiate(defFriendItem.gameObject) as GameObject;
                    defList.Add(gg);

                    gg.transform.parent = defScrollView.transform;
                    gg.name = gg.name + "_" + i;
                    gg.transform.localScale = new Vector3(1, 1, 1);
                    // Even indices fill the first row and odd ones the row below, each pair one
                    // column to the right. With itemDistance (300, -150): 0→(0,0), 1→(0,-150),
                    // 2→(300,0), 3→(300,-150).
                    if (i == 0)
                    {
                        gg.transform.localPosition = new Vector3(0, 0, 0);
                    }
                    if (i != 0 && i % 2 == 0)
                    {
                        gg.transform.localPosition = new Vector3(defItems[i - 2].transform.localPosition.x + itemDistance.x, 0, 0);
                    }
                    else if (i != 0)
                    {
                        gg.transform.localPosition = new Vector3(defItems[i - 1].transform.localPosition.x, itemDistance.y, 0);
                    }
                    defItems[i] = gg.GetComponent<FriendTradeItems>();
                    defItems[i].gameObject.SetActive(false);
                }
                // The k-th key fills the k-th clone; the array length equals the map count, so
                // every clone is filled and shown.
                int k = 0;
                foreach (string key in fm.Keys)
                {
                    FriendVo vo = fm[key];
                    defItems[k].setVO(vo);
                    defItems[k].gameObject.SetActive(true);
                    k += 1;
                }
            }
        }
        // A rebuild drops the selected code and shows the disabled trade button.
        curr_code = string.Empty;
        CheckBtnDis(true, false);

    }

    /// <summary>
    /// 更换当前选中的item
    /// </summary>
    /// <param name="code"></param>
    /// <param name="item"></param>
    public void setPushBTN(string code, FriendTradeItems item, bool _bool)
    {

        // Removes the highlight from the previous item only when a different item was clicked.
        if (lastItem != null && lastItem != item)                    //判断点击的ITEM  是不是重复
        {
            lastItem.ShowHighLight(false);
        }

        curr_code = code;
        lastItem = item;
        CheckBtnDis(_bool, true);
    }

    /// <summary>
    /// 点击按钮
    /// </summary>
    /// <param name="btn"></param>
    private void FriendAddTrade(UnityEngine.GameObject btn)
    {
        if (btn == btnClose)
        {
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
        }
        else if (btn == btnTrade)
        {
            if (NewbieGuideManager.Instance.isGuide)
            {
                NewbieGuideManager.Instance.ShowMask();
            }

            // Reads lastItem, so an item must have been picked through setPushBTN first;
            // FriendHome later reads friend_ucode.
            TraderManager.SP.friend_ucode = lastItem.friends_code;       //朋友的代号赋值，为服务器数据做准备
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
            GameAppCs.SP.Ui2dManager.ShowUIByName2(TradeKnapsackUI.NAME, true, 2, true, null);
        }
    }

    /// <summary>
    /// 是否已经选中item
    /// </summary>
    public void CheckBtnDis(bool _bool = true, bool _isClick = true)
    {
        // (true,false) leaves btnTrade hidden and btnTradeDis shown without touching infoLable.
        // (false,true) hides infoLable, shows btnTrade and hides btnTradeDis.
        if (!_isClick)                                //如果界面刷新使得字符串为空所导致的情况
        {
            btnTrade.SetActive(false);
        }
        else
        {
            infoLable.SetActive(_bool);
        }
        btnTrade.SetActive(!_bool);
        btnTradeDis.SetActive(_bool);
    }

}

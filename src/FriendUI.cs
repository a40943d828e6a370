/*
 * Drives a four-tab friends panel for friends, additions, requests and the blacklist, with the
 * current tab held in click_type as 1 to 4. Each tab owns a window, a highlighted tab icon and a
 * set of action buttons. updateFriendItems rebuilds the lists from FriendManager dictionaries: it
 * first destroys old clones through clearItem, then lays new item clones and itemNo placeholders
 * on a two-row grid. Picking an entry goes through setPushBTN, which stores its code in curr_code
 * and enables the tab's action buttons, and every wired button click lands in OnClickSelectCard,
 * which sends a JSON request or calls a manager with that code. Switching tabs, rebuilding lists
 * or showing a window clears curr_code and puts the buttons back in their disabled look, so
 * actions are offered again only after a new pick; newbie-guide state changes both the opening
 * path and several click handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LitJson;

public class FriendUI : UIBaiscCs {

	/// <summary>
	/// Code of the selected entry, empty when nothing is picked; every per-entry request in
	/// OnClickSelectCard sends it as is, and ShowWin, updateFriendItems and each tab button reset
	/// it to an empty string.
	/// </summary>
	public string curr_code;

	/// <summary>
	/// Tab icon pairs: ShowIcon shows the Yes object of the current tab and the No object of the
	/// other three.
	/// </summary>
	public GameObject defNo,defYes,addNo,addYes,reqNo,reqYes,blackNo,blackYes;

    /// <summary>
    /// One window per tab, switched by ShowWin; repWin is the window of the request tab, click_type
    /// 3.
    /// </summary>
    public GameObject defWin , addWin , repWin , blackWin ;
    /// <summary>
    /// Labels on both states of each tab button; Start fills each Yes/No pair from the same
    /// language entry.
    /// </summary>
    public UILabel BtnAddYesLab , BtnAddNoLab , BtnBlackYesLab , BtnBlackNoLab , BtnDefYesLab , BtnDefNoLab , BtnRequestYesLab , BtnRequestNoLab ;

    /// <summary>
    /// Templates cloned per list entry; defFriendItem, defFriendItem2 and defFriendItem3 are also
    /// measured in Awake to derive the grid spacing.
    /// </summary>
    public FriendItems defFriendItem , defFriendItem2 , defFriendItem3 , addFriendItem , reqFriendItem , blackFriendItem;


    /// <summary>
    /// Live buttons; Start wires every one of them to OnClickSelectCard, which tells them apart by
    /// reference.
    /// </summary>
    public GameObject btnAdd , btnBlack , btnDef , btnRequest, btnClose, reqBtnAgree, reqBtnAllAgree, reqBtnRefuse, reqBtnAllRefuse, reqBtnShield;

    /// <summary>
    /// Disabled-look twins of the request buttons; CheckBtnDis shows one object of each pair and
    /// hides the other.
    /// </summary>
    public GameObject reqBtnAgreeDis, reqBtnAllAgreeDis, reqBtnRefuseDis, reqBtnAllRefuseDis, reqBtnShieldDis;

    /// <summary>
    /// Parent of the request clones and placeholders; the other scroll views play the same role for
    /// their tabs.
    /// </summary>
    public Transform reqScrollView;

    public GameObject blackBtnCancel, blackBtnCancelDis , blackBtnShield;

    /// <summary>
    /// Text sent as a role name when blackBtnShield is clicked.
    /// </summary>
    public UIInput blackIpt;

    public Transform blackScrollView;

    public GameObject addBtnReflush, addBtnSearch, addBtnInput, addBtnAdd, addBtnAddDis;

    /// <summary>
    /// Search text sent with addBtnSearch.
    /// </summary>
    public UIInput addIpt;

    public Transform addScrollView;

    public GameObject defBtnDelete, defBtnMail, defBtnLearnFrom, defBtnShield, defBtnVisit;

    public GameObject defBtnDeleteDis, defBtnMailDis, defBtnLearnFromDis, defBtnShieldDis, defBtnVisitDis;

    public Transform defScrollView;

    /// <summary>
    /// Placeholder template cloned to pad a list up to six slots.
    /// </summary>
    public GameObject itemNo;

    /// <summary>
    /// FriendItems components of the current clones, index-aligned with defList and its siblings;
    /// null when a list is empty or has been cleared.
    /// </summary>
    FriendItems[] defItems, addItems, reqItems, blackItems;

    /// <summary>
    /// Placeholder clones per list; null after clearItem and whenever a list holds six or more
    /// entries.
    /// </summary>
    GameObject[] defNoList, addNoList, reqNoList, blackNoList;

    /// <summary>
    /// Entry counts taken from the matching FriendManager dictionary during the last rebuild.
    /// </summary>
    int defCounts, addCounts, reqCounts, blackCounts;

    /// <summary>
    /// GameObjects of the friend clones, kept so clearItem can destroy them; the other three
    /// ArrayLists do the same for their tabs.
    /// </summary>
    ArrayList defList = new ArrayList();

    ArrayList addList = new ArrayList();

    ArrayList reqList = new ArrayList();

    ArrayList blackList = new ArrayList();

    /// <summary>
    /// Current tab: 1 friends, 2 add, 3 requests, 4 blacklist; ShowIcon, ShowWin and CheckBtnDis
    /// switch on it and do nothing for any other value.
    /// </summary>
    public int click_type;

    /// <summary>
    /// Grid step: x is the distance between columns, y the vertical offset of the second row, both
    /// set in Awake.
    /// </summary>
    private Vector2 itemDistance = new Vector2(0f, 0f);

	[HideInInspector]
	public Dictionary<int, FriendVo> RandomFriendsMap = new Dictionary<int, FriendVo> ();

    /// <summary>
    /// Key passed to the UI manager to hide this panel on close.
    /// </summary>
    public static string NAME = "FriendUI";
	
	// Use this for initialization
	void Awake () {
        // Column step comes from the first and third templates, row offset from the first and
        // second. With defFriendItem at (0,0), defFriendItem3 at x 220 and defFriendItem2 at y
        // -130, itemDistance is (220,-130), and clone i then sits in column i/2, row i%2.
        itemDistance.x = defFriendItem3.transform.localPosition.x - defFriendItem.transform.localPosition.x;
        itemDistance.y = defFriendItem2.transform.localPosition.y - defFriendItem.transform.localPosition.y;
        Debug.Log(itemDistance);

        // Starts with no clones; clearItem treats null arrays and empty lists as nothing to
        // destroy.
        defItems = null;
        addItems = null;
        reqItems = null;
        blackItems = null;
        defCounts = 0;
        addCounts = 0;
        reqCounts = 0;
        blackCounts = 0;
	}

    /// <summary>
    /// Runs on every activation, and on the first one Unity calls it before Start, so Start repeats
    /// the tab choice after wiring the buttons.
    /// </summary>
    void OnEnable()
    {
        // Outside the guide, a positive friend bubble count opens the request tab; otherwise the
        // friends tab opens.
        if (NewbieGuideManager.Instance.isGuide == false)
        {
            if (BubbleManager.SP.friendCount > 0)
            {
                click_type = 3;
                addWin.SetActive(false);
                blackWin.SetActive(false);
                defWin.SetActive(false);
                // Windows are set directly rather than through ShowWin, so the selection and
                // highlight survive a re-enable unless the rebuild below runs.
                repWin.SetActive(true);
            }
            else
            {
                click_type = 1;
                addWin.SetActive(false);
                repWin.SetActive(false);
                blackWin.SetActive(false);
                defWin.SetActive(true);
            }

            // ShowIcon reads click_type, so it must follow the assignment above.
            ShowIcon();
            // Search paging restarts from the first page each time the panel opens.
            FriendManager.SP.page = 1;
            // Pending requests trigger a friend-state refresh request; a flagged change rebuilds
            // the friends, request and blacklist grids right away.
            if (FriendManager.SP.isHaveRequest)
            {
                FriendManager.SP.SendRefreshFrindState();
            }
            if (FriendManager.SP.isNeedUpdateFriend)
            {
                updateFriendItems();
            }
        }
        else
        {
            // Only guide 7 at step 1 gets special handling; other guide states leave the panel as
            // it stands.
            if (NewbieGuideManager.Instance.newbieGuideID == 7 && NewbieGuideManager.Instance.stepID == 1)
            {
                StartCoroutine(beginGuide());

                // Builds an object with a fixed role name, the player's ucode and page "1", and
                // posts it to searchFriendByRoleName so the add tab gets a result for the guide to
                // point at.
                StringBuilder builder = new StringBuilder();
                JsonWriter writer = new JsonWriter(builder);
                writer.WriteObjectStart();
                writer.WritePropertyName("rolename");
                writer.Write("Adam");
                writer.WritePropertyName("ucode");
                writer.Write(CacheManager.SP.userVo.ucode);
                writer.WritePropertyName("page");
                writer.Write("" + 1);
                writer.WriteObjectEnd();
                string str_buf = builder.ToString();
                GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EconAction.searchFriendByRoleName", str_buf, true);
            }
        }
    }

    /// <summary>
    /// Waits 0.1 s and, for guide 7, sets the guide's click number to 2. It then points the touch
    /// area at the object named BtnAdd and hides the guide mask.
    /// </summary>
    IEnumerator beginGuide()
    {
        yield return new WaitForSeconds(0.1f);

        if (NewbieGuideManager.Instance.newbieGuideID == 7)
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 2;
        }

        NewbieGuideManager.Instance.SetTouchArea(GameAppCs.SP.FindGameObj("BtnAdd"), new Vector2(296, 94), NewbieGuideManager.PostionType.UIPosition);
        NewbieGuideManager.Instance.HideMask();
    }

	// Use this for initialization
	void Start () {

		// Localization prefix: every label key here is this prefix followed by a numeric id, and a
		// missing key makes the dictionary lookup throw.
		string loIndex = GameAppCs.SP.GetLocalizeStr ();

		// Both states of a tab button read the same entry, so the label text does not change when
		// the tab is selected.
		BtnAddYesLab.text = CacheManager.languageConfigMap [loIndex+ "10051"].Desc;
		BtnAddNoLab.text = CacheManager.languageConfigMap [loIndex+ "10051"].Desc;
		BtnBlackYesLab.text = CacheManager.languageConfigMap [loIndex+ "10053"].Desc;
		BtnBlackNoLab.text = CacheManager.languageConfigMap [loIndex+ "10053"].Desc;
		BtnDefYesLab.text = CacheManager.languageConfigMap [loIndex+ "10050"].Desc;
		BtnDefNoLab.text = CacheManager.languageConfigMap [loIndex+ "10050"].Desc;
		BtnRequestYesLab.text = CacheManager.languageConfigMap [loIndex+ "10052"].Desc;
		BtnRequestNoLab.text = CacheManager.languageConfigMap [loIndex+ "10052"].Desc;

        // UIEventListener.Get returns the listener on the object, adding one if needed. Assigning
        // onClick replaces any earlier handler, so each button routes only to the single
        // dispatcher.
        UIEventListener listerer = UIEventListener.Get(reqBtnAgree.gameObject);
        listerer.onClick = OnClickSelectCard;
        listerer = UIEventListener.Get(reqBtnAllAgree.gameObject);
        listerer.onClick = OnClickSelectCard;
        listerer = UIEventListener.Get(reqBtnRefuse.gameObject);
        listerer.onClick = OnClickSelectCard;
        listerer = UIEventListener.Get(reqBtnAllRefuse.gameObject);
        listerer.onClick = OnClickSelectCard;
        listerer = UIEventListener.Get(reqBtnShield.gameObject);
        listerer.onClick = OnClickSelectCard;

        listerer = UIEventListener.Get(blackBtnCancel.gameObject);
        listerer.onClick = OnClickSelectCard;
        listerer = UIEventListener.Get(blackBtnShield.gameObject);
        listerer.onClick = OnClickSelectCard;

        listerer = UIEventListener.Get(addBtnReflush.gameObject);
        listerer.onClick = OnClickSelectCard;
        listerer = UIEventListener.Get(addBtnInput.gameObject);
        listerer.onClick = OnClickSelectCard;
        listerer = UIEventListener.Get(addBtnSearch.gameObject);
        listerer.onClick = OnClickSelectCard;
        listerer = UIEventListener.Get(addBtnAdd.gameObject);
        listerer.onClick = OnClickSelectCard;

        listerer = UIEventListener.Get(defBtnDelete.gameObject);
        listerer.onClick = OnClickSelectCard;
        listerer = UIEventListener.Get(defBtnMail.gameObject);
        listerer.onClick = OnClickSelectCard;
        listerer = UIEventListener.Get(defBtnLearnFrom.gameObject);
        listerer.onClick = OnClickSelectCard;
        listerer = UIEventListener.Get(defBtnShield.gameObject);
        listerer.onClick = OnClickSelectCard;
        listerer = UIEventListener.Get(defBtnVisit.gameObject);
        listerer.onClick = OnClickSelectCard;

        listerer = UIEventListener.Get(btnAdd.gameObject);
        listerer.onClick = OnClickSelectCard;
        listerer = UIEventListener.Get(btnBlack.gameObject);
        listerer.onClick = OnClickSelectCard;
        listerer = UIEventListener.Get(btnDef.gameObject);
        listerer.onClick = OnClickSelectCard;
        listerer = UIEventListener.Get(btnRequest.gameObject);
        listerer.onClick = OnClickSelectCard;
        listerer = UIEventListener.Get(btnClose.gameObject);
        listerer.onClick = OnClickSelectCard;

        // Same tab choice as OnEnable with the guide check folded into the condition, so during
        // the guide the friends tab is always chosen.
        if ((BubbleManager.SP.friendCount > 0) && (NewbieGuideManager.Instance.isGuide == false))
        {
            click_type = 3;
            addWin.SetActive(false);
            repWin.SetActive(true);
            blackWin.SetActive(false);
            defWin.SetActive(false);
        }
        else 
        {
            click_type = 1;
            addWin.SetActive(false);
            repWin.SetActive(false);
            blackWin.SetActive(false);
            // The friends window is only activated when inactive, leaving an already visible
            // window untouched.
            if (defWin.activeSelf == false)
            {
                defWin.SetActive(true);
            }
        }

        ShowIcon();
        // Rebuilds the friends, request and blacklist grids; the add grid is left as it is here.
        updateFriendItems();

        //跳过新手或引导还没做到此步。
        if (NewbieGuideManager.Instance.isGuide == false )
        {
            // Outside the guide, asks for the first set of random suggestions; during the guide
            // OnEnable has already sent the fixed search.
            FriendManager.SP.requestFriends(true, "");
        }
	}

    /// <summary>
    /// Destroys the clones of one side of the panel. false clears friends, requests and blacklist
    /// together with their placeholders; true clears only the add tab. Lists are emptied and arrays
    /// nulled so the next rebuild starts from zero, while Unity's Destroy removes the objects only
    /// at the end of the frame.
    /// </summary>
    public void clearItem(bool _clieanAddItems = false)
    {
        if (_clieanAddItems == false)
        {
            // The null and Count checks make repeated calls harmless: an already empty list is
            // skipped.
            if (defList != null && defList.Count > 0)
            {
                for (int i = 0; i < defList.Count; i++)
                {
                    Destroy((defList[i] as GameObject));
                }
                defList.Clear();
            }
            if (defNoList != null && defNoList.Length > 0)
            {
                for (int i = 0; i < defNoList.Length; i++)
                {
                    Destroy((defNoList[i]));
                }
                defNoList = null;
            }

            if (reqList != null && reqList.Count > 0)
            {
                for (int i = 0; i < reqList.Count; i++)
                {
                    Destroy((reqList[i] as GameObject));
                }
                reqList.Clear();
            }
            if (reqNoList != null && reqNoList.Length > 0)
            {
                for (int i = 0; i < reqNoList.Length; i++)
                {
                    Destroy((reqNoList[i]));
                }
                reqNoList = null;
            }

            if (blackList != null && blackList.Count > 0)
            {
                for (int i = 0; i < blackList.Count; i++)
                {
                    Destroy((blackList[i] as GameObject));
                }
                blackList.Clear();
            }
            if (blackNoList != null && blackNoList.Length > 0)
            {
                for (int i = 0; i < blackNoList.Length; i++)
                {
                    Destroy((blackNoList[i]));
                }
                blackNoList = null;
            }

            // The component arrays only point at the destroyed clones, so dropping the references
            // is enough.
            if (defItems != null && defItems.Length > 0)
            {
                defItems = null;
            }
            if (reqItems != null && reqItems.Length > 0)
            {
                reqItems = null;
            }
            if (blackItems != null && blackItems.Length > 0)
            {
                blackItems = null;
            }
        }

        if (_clieanAddItems == true)
        {
            if (addList != null && addList.Count > 0)
            {
                for (int i = 0; i < addList.Count; i++)
                {
                    Destroy((addList[i] as GameObject));
                }
                addList.Clear();
            }
            if (addNoList != null && addNoList.Length > 0)
            {
                for (int i = 0; i < addNoList.Length; i++)
                {
                    Destroy((addNoList[i]));
                }
                addNoList = null;
            }

            if (addItems != null && addItems.Length > 0)
            {
                addItems = null;
            }
        }
    }

    /// <summary>
    /// Rebuilds one side of the panel from FriendManager. false uses friendMap, friendRequestMap
    /// and blackMap; true uses friendAddMap. Each list is laid out in two rows filled column by
    /// column and padded with placeholders to six slots, and afterwards the selection is cleared
    /// and the current tab's window and buttons reset.
    /// </summary>
    public void updateFriendItems(bool _createAddItems = false)
    {
        // Old clones are removed first, otherwise the new ones would stack over them in the same
        // scroll view.
        clearItem(_createAddItems);

        if (_createAddItems == false)
        {
            Dictionary<string, FriendVo> dic = FriendManager.SP.friendMap;
            defCounts = dic.Count;
            if (defCounts > 0)
            {
                // Clones are positioned and hidden first, then filled in dictionary enumeration
                // order by the second loop. Both loops run exactly dic.Count times, so j stays
                // inside the array.
                defItems = new FriendItems[defCounts];
                for (int i = 0; i < defCounts; i++)
                {
                    GameObject instObj = (GameObject)Instantiate(defFriendItem.gameObject);
                    defList.Add(instObj);
                    instObj.transform.parent = defScrollView.transform;
                    // Appends the index to Unity's "(Clone)" name; the guide code in
                    // OnClickSelectCard finds the first add clone by its "_0" suffix.
                    instObj.name = instObj.name + "_" + i;
                    instObj.transform.localScale = new Vector3(1, 1, 1);
                    // Index 0 sits at the origin. An odd index goes under the previous one at the
                    // row offset, and an even index goes one column step right of index i-2 on the
                    // top row. With a step of (220,-130): 0 at (0,0), 1 at (0,-130), 2 at (220,0),
                    // 3 at (220,-130).
                    if (i == 0)
                        instObj.transform.localPosition = new Vector3(0, 0, 0);
                    if (i != 0 && i % 2 == 0)
                    {
                        // Reads defItems[i-2] and defItems[i-1], stored by earlier iterations, so
                        // the layout depends on the loop running in index order.
                        instObj.transform.localPosition = new Vector3(defItems[i - 2].transform.localPosition.x + itemDistance.x, 0, 0);
                    }
                    else
                        if (i != 0)
                            instObj.transform.localPosition = new Vector3(defItems[i - 1].transform.localPosition.x, itemDistance.y, 0);

                    defItems[i] = instObj.GetComponent<FriendItems>();
                    // Kept hidden until the second loop hands it a FriendVo.
                    defItems[i].gameObject.SetActive(false);
                }
                int j = 0;
                foreach (string key in dic.Keys)
                {
                    FriendVo _vo = (FriendVo)dic[key];
                    defItems[j].setVO(_vo);
                    defItems[j].gameObject.SetActive(true);
                    j++;
                }
                // Pads up to six slots: 3 friends get 3 placeholders, and 6 or more get none.
                if (defCounts < 6)
                {
                    // In this branch the count is 1 to 5, so the array holds 1 to 5 placeholders.
                    defNoList = new GameObject[6 - defCounts];
                    for (int k = 0; k < defNoList.Length; k++)
                    {
                        GameObject obj = Instantiate(itemNo) as GameObject;
                        defNoList[k] = obj;
                        obj.transform.parent = defScrollView.transform;
                        obj.transform.localScale = new Vector3(1, 1, 1);
                        // An even count ends on the bottom row, so the first placeholder opens the
                        // next column on the top row. With 2 items and a step of (220,-130),
                        // placeholders go to (220,0), (220,-130), (440,0) and (440,-130).
                        if ((defItems.Length-1) % 2 == 1)
                        {
                            if (k == 0)
                                obj.transform.localPosition = new Vector3(defItems[defItems.Length - 1].transform.localPosition.x + itemDistance.x, 0, 0);
                            if (k != 0 && k % 2 == 0)
                            {
                                obj.transform.localPosition = new Vector3(defNoList[k - 2].transform.localPosition.x + itemDistance.x, 0, 0);
                            }
                            else
                                if (k != 0)
                                    obj.transform.localPosition = new Vector3(defNoList[k - 1].transform.localPosition.x, itemDistance.y, 0);
                        }
                        else
                        {
                            // An odd count ends on the top row, so the first placeholder fills the
                            // bottom of that column. With 3 items the last one is at (220,0), and
                            // placeholders go to (220,-130), (440,0) and (440,-130).
                            if (k == 0)
                                obj.transform.localPosition = new Vector3(defItems[defItems.Length - 1].transform.localPosition.x, itemDistance.y, 0);
                            if (k != 0 && k % 2 == 1)
                            {
                                obj.transform.localPosition = new Vector3(defNoList[k - 1].transform.localPosition.x + itemDistance.x, 0, 0);
                            }
                            else
                                if (k != 0)
                                    obj.transform.localPosition = new Vector3(defNoList[k - 1].transform.localPosition.x, itemDistance.y, 0);
                        }


                        obj.SetActive(true);
                    }
                }
            }
            else
            {
                // An empty list shows six placeholders laid out exactly like items, three columns
                // of two.
                defNoList = new GameObject[6];
                for (int l = 0; l < 6; l++)
                {
                    GameObject obj = Instantiate(itemNo) as GameObject;
                    defNoList[l] = obj;
                    obj.transform.parent = defScrollView.transform;
                    obj.transform.localScale = new Vector3(1, 1, 1);
                    if (l == 0)
                        obj.transform.localPosition = new Vector3(0, 0, 0);
                    if (l != 0 && l % 2 == 0)
                    {
                        obj.transform.localPosition = new Vector3(defNoList[l - 2].transform.localPosition.x + itemDistance.x, 0, 0);
                    }
                    else
                        if (l != 0)
                            obj.transform.localPosition = new Vector3(defNoList[l - 1].transform.localPosition.x, itemDistance.y, 0);

                    obj.SetActive(true);
                }
            }

            // Request list, built and padded like the friends list but under reqScrollView.
            Dictionary<string, FriendVo> dic1 = FriendManager.SP.friendRequestMap;
            reqCounts = dic1.Count;
            if (reqCounts > 0)
            {
                reqItems = new FriendItems[reqCounts];
                for (int i = 0; i < reqCounts; i++)
                {
                    GameObject instObj = (GameObject)Instantiate(reqFriendItem.gameObject);
                    reqList.Add(instObj);
                    instObj.transform.parent = reqScrollView.transform;
                    instObj.name = instObj.name + "_" + i;
                    instObj.transform.localScale = new Vector3(1, 1, 1);
                    if (i == 0)
                        instObj.transform.localPosition = new Vector3(0, 0, 0);
                    if (i != 0 && i % 2 == 0)
                    {
                        instObj.transform.localPosition = new Vector3(reqItems[i - 2].transform.localPosition.x + itemDistance.x, 0, 0);
                    }
                    else if (i != 0)
                        instObj.transform.localPosition = new Vector3(reqItems[i - 1].transform.localPosition.x, itemDistance.y, 0);

                    reqItems[i] = instObj.GetComponent<FriendItems>();
                    reqItems[i].gameObject.SetActive(false);
                }
                int j = 0;
                foreach (string key in dic1.Keys)
                {
                    FriendVo _vo = (FriendVo)dic1[key];
                    reqItems[j].setVO(_vo);
                    reqItems[j].gameObject.SetActive(true);
                    j++;
                }
                if (reqCounts < 6)
                {
                    reqNoList = new GameObject[6 - reqCounts];
                    for (int k = 0; k < reqNoList.Length; k++)
                    {
                        GameObject obj = Instantiate(itemNo) as GameObject;
                        reqNoList[k] = obj;
                        obj.transform.parent = reqScrollView.transform;
                        obj.transform.localScale = new Vector3(1, 1, 1);
                        if ((reqItems.Length-1) % 2 == 1)
                        {
                            if (k == 0)
                                obj.transform.localPosition = new Vector3(reqItems[reqItems.Length - 1].transform.localPosition.x + itemDistance.x, 0, 0);
                            if (k != 0 && k % 2 == 0)
                            {
                                obj.transform.localPosition = new Vector3(reqNoList[k - 2].transform.localPosition.x + itemDistance.x, 0, 0);
                            }
                            else
                                if (k != 0)
                                    obj.transform.localPosition = new Vector3(reqNoList[k - 1].transform.localPosition.x, itemDistance.y, 0);
                        }
                        else
                        {
                            if (k == 0)
                                obj.transform.localPosition = new Vector3(reqItems[reqItems.Length - 1].transform.localPosition.x, itemDistance.y, 0);
                            if (k != 0 && k % 2 == 1)
                            {
                                obj.transform.localPosition = new Vector3(reqNoList[k - 1].transform.localPosition.x + itemDistance.x, 0, 0);
                            }
                            else
                                if (k != 0)
                                    obj.transform.localPosition = new Vector3(reqNoList[k - 1].transform.localPosition.x, itemDistance.y, 0);
                        }


                        obj.SetActive(true);
                    }
                }
            }
            else
            {
                reqNoList = new GameObject[6];
                for (int l = 0; l < 6; l++)
                {
                    GameObject obj = Instantiate(itemNo) as GameObject;
                    reqNoList[l] = obj;
                    obj.transform.parent = reqScrollView.transform;
                    obj.transform.localScale = new Vector3(1, 1, 1);
                    if (l == 0)
                        obj.transform.localPosition = new Vector3(0, 0, 0);
                    if (l != 0 && l % 2 == 0)
                    {
                        obj.transform.localPosition = new Vector3(reqNoList[l - 2].transform.localPosition.x + itemDistance.x, 0, 0);
                    }
                    else
                        if (l != 0)
                            obj.transform.localPosition = new Vector3(reqNoList[l - 1].transform.localPosition.x, itemDistance.y, 0);

                    obj.SetActive(true);
                }
            }

            // Blacklist, built the same way under blackScrollView.
            Dictionary<string, FriendVo> dic2 = FriendManager.SP.blackMap;
            // The count is read from blackMap directly, the same dictionary as dic2.
            blackCounts = FriendManager.SP.blackMap.Count;
            if (blackCounts > 0)
            {
                blackItems = new FriendItems[blackCounts];
                for (int i = 0; i < blackCounts; i++)
                {
                    GameObject instObj = (GameObject)Instantiate(blackFriendItem.gameObject);
                    blackList.Add(instObj);
                    instObj.transform.parent = blackScrollView.transform;
                    instObj.name = instObj.name + "_" + i;
                    instObj.transform.localScale = new Vector3(1, 1, 1);
                    if (i == 0)
                        instObj.transform.localPosition = new Vector3(0, 0, 0);
                    if (i != 0 && i % 2 == 0)
                    {
                        instObj.transform.localPosition = new Vector3(blackItems[i - 2].transform.localPosition.x + itemDistance.x, 0, 0);
                    }
                    else
                        if (i != 0)
                            instObj.transform.localPosition = new Vector3(blackItems[i - 1].transform.localPosition.x, itemDistance.y, 0);

                    blackItems[i] = instObj.GetComponent<FriendItems>();
                    blackItems[i].gameObject.SetActive(false);
                }
                int j = 0;
                foreach (string key in dic2.Keys)
                {
                    FriendVo _vo = (FriendVo)dic2[key];
                    blackItems[j].setVO(_vo);
                    blackItems[j].gameObject.SetActive(true);
                    j++;
                }
                if (blackCounts < 6)
                {
                    blackNoList = new GameObject[6 - blackCounts];
                    for (int k = 0; k < blackNoList.Length; k++)
                    {
                        GameObject obj = Instantiate(itemNo) as GameObject;
                        blackNoList[k] = obj;
                        obj.transform.parent = blackScrollView.transform;
                        obj.transform.localScale = new Vector3(1, 1, 1);
                        if ((blackItems.Length-1) % 2 == 1)
                        {
                            if (k == 0)
                                obj.transform.localPosition = new Vector3(blackItems[blackItems.Length - 1].transform.localPosition.x + itemDistance.x, 0, 0);
                            if (k != 0 && k % 2 == 0)
                            {
                                obj.transform.localPosition = new Vector3(blackNoList[k - 2].transform.localPosition.x + itemDistance.x, 0, 0);
                            }
                            else
                                if (k != 0)
                                    obj.transform.localPosition = new Vector3(blackNoList[k - 1].transform.localPosition.x, itemDistance.y, 0);
                        }
                        else
                        {
                            if (k == 0)
                                obj.transform.localPosition = new Vector3(blackItems[blackItems.Length - 1].transform.localPosition.x, itemDistance.y, 0);
                            if (k != 0 && k % 2 == 1)
                            {
                                obj.transform.localPosition = new Vector3(blackNoList[k - 1].transform.localPosition.x + itemDistance.x, 0, 0);
                            }
                            else
                                if (k != 0)
                                    obj.transform.localPosition = new Vector3(blackNoList[k - 1].transform.localPosition.x, itemDistance.y, 0);
                        }


                        obj.SetActive(true);
                    }
                }
            }
            else
            {
                blackNoList = new GameObject[6];
                for (int l = 0; l < 6; l++)
                {
                    GameObject obj = Instantiate(itemNo) as GameObject;
                    blackNoList[l] = obj;
                    obj.transform.parent = blackScrollView.transform;
                    obj.transform.localScale = new Vector3(1, 1, 1);
                    if (l == 0)
                        obj.transform.localPosition = new Vector3(0, 0, 0);
                    if (l != 0 && l % 2 == 0)
                    {
                        obj.transform.localPosition = new Vector3(blackNoList[l - 2].transform.localPosition.x + itemDistance.x, 0, 0);
                    }
                    else
                        if (l != 0)
                            obj.transform.localPosition = new Vector3(blackNoList[l - 1].transform.localPosition.x, itemDistance.y, 0);

                    obj.SetActive(true);
                }
            }
        }
        else
        {
            // Add list from friendAddMap, built the same way under addScrollView. Its bottom-row
            // test i % 2 == 1 picks the same indices as i != 0 does in the other lists.
            Dictionary<string, FriendVo> dic = FriendManager.SP.friendAddMap;
            addCounts = dic.Count;

            if (addCounts > 0)
            {
                addItems = new FriendItems[addCounts];
                for (int i = 0; i < addCounts; i++)
                {
                    GameObject instObj = (GameObject)Instantiate(addFriendItem.gameObject);
                    addList.Add(instObj);
                    instObj.transform.parent = addScrollView.transform;
                    instObj.name = instObj.name + "_" + i;
                    instObj.transform.localScale = new Vector3(1, 1, 1);
                    if (i == 0)
                        instObj.transform.localPosition = new Vector3(0, 0, 0);
                    if (i != 0 && i % 2 == 0)
                    {
                        instObj.transform.localPosition = new Vector3(addItems[i - 2].transform.localPosition.x + itemDistance.x, 0, 0);
                    }
                    else
                        if (i % 2 == 1)
                            instObj.transform.localPosition = new Vector3(addItems[i - 1].transform.localPosition.x, itemDistance.y, 0);

                    addItems[i] = instObj.GetComponent<FriendItems>();
                    addItems[i].gameObject.SetActive(false);
                }
                int j = 0;
                foreach (string key in dic.Keys)
                {
                    FriendVo _vo = (FriendVo)dic[key];
                    addItems[j].setVO(_vo);
                    addItems[j].gameObject.SetActive(true);
                    j++;
                }
                if (addCounts < 6)
                {
                    addNoList = new GameObject[6 - addCounts];
                    for (int k = 0; k < addNoList.Length; k++)
                    {
                        GameObject obj = Instantiate(itemNo) as GameObject;
                        addNoList[k] = obj;
                        obj.transform.parent = addScrollView.transform;
                        obj.transform.localScale = new Vector3(1, 1, 1);
                        if ((addItems.Length-1) % 2 == 1)
                        {
                            if (k == 0)
                                obj.transform.localPosition = new Vector3(addItems[addItems.Length-1].transform.localPosition.x + itemDistance.x, 0, 0);
                            if (k != 0 && k % 2 == 0)
                            {
                                obj.transform.localPosition = new Vector3(addNoList[k - 2].transform.localPosition.x + itemDistance.x, 0, 0);
                            }
                            else
                                if (k != 0)
                                    obj.transform.localPosition = new Vector3(addNoList[k - 1].transform.localPosition.x, itemDistance.y, 0);
                        }
                        else
                        {
                            if (k == 0)
                                obj.transform.localPosition = new Vector3(addItems[addItems.Length - 1].transform.localPosition.x, itemDistance.y, 0);
                            if (k != 0 && k % 2 == 1)
                            {
                                obj.transform.localPosition = new Vector3(addNoList[k - 1].transform.localPosition.x + itemDistance.x, 0, 0);
                            }
                            else
                                if (k != 0)
                                    obj.transform.localPosition = new Vector3(addNoList[k - 1].transform.localPosition.x, itemDistance.y, 0);
                        }


                        obj.SetActive(true);
                    }
                }
            }
            else
            {
                addNoList = new GameObject[6];
                for (int l = 0; l < 6; l++)
                {
                    GameObject obj = Instantiate(itemNo) as GameObject;
                    addNoList[l] = obj;
                    obj.transform.parent = addScrollView.transform;
                    obj.transform.localScale = new Vector3(1, 1, 1);
                    if (l == 0)
                        obj.transform.localPosition = new Vector3(0, 0, 0);
                    if (l != 0 && l % 2 == 0)
                    {
                        obj.transform.localPosition = new Vector3(addNoList[l - 2].transform.localPosition.x + itemDistance.x, 0, 0);
                    }
                    else
                        if (l != 0)
                            obj.transform.localPosition = new Vector3(addNoList[l - 1].transform.localPosition.x, itemDistance.y, 0);

                    obj.SetActive(true);
                }

            }
        }
        // Resetting the selection and reapplying the current tab disables the action buttons after
        // every rebuild, even if the picked entry still exists.
        curr_code = "";
        ShowWin(click_type);
        CheckBtnDis(click_type);
    }

    /// <summary>
    /// Shows the highlighted icon of the tab in click_type and the plain icon of the other three; a
    /// value outside 1 to 4 leaves all icons unchanged.
    /// </summary>
    public void ShowIcon()
    {
        switch (click_type)
        {
            case 1:
                defNo.SetActive(false);
                defYes.SetActive(true);
                addNo.SetActive(true);
                addYes.SetActive(false);
                reqNo.SetActive(true);
                reqYes.SetActive(false);
                blackNo.SetActive(true);
                blackYes.SetActive(false);
                break;
            case 2:
                defNo.SetActive(true);
                defYes.SetActive(false);
                addNo.SetActive(false);
                addYes.SetActive(true);
                reqNo.SetActive(true);
                reqYes.SetActive(false);
                blackNo.SetActive(true);
                blackYes.SetActive(false);
                break;
            case 3:
                defNo.SetActive(true);
                defYes.SetActive(false);
                addNo.SetActive(true);
                addYes.SetActive(false);
                reqNo.SetActive(false);
                reqYes.SetActive(true);
                blackNo.SetActive(true);
                blackYes.SetActive(false);
                break;
            case 4:
                defNo.SetActive(true);
                defYes.SetActive(false);
                addNo.SetActive(true);
                addYes.SetActive(false);
                reqNo.SetActive(true);
                reqYes.SetActive(false);
                blackNo.SetActive(false);
                blackYes.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Shows only the window of tab _i. A value outside 1 to 4 changes no window but still clears
    /// the selection and the last item's highlight.
    /// </summary>
    public void ShowWin(int _i)
    {
        switch (_i)
        {
            case 1:
                defWin.SetActive(true);
                addWin.SetActive(false);
                repWin.SetActive(false);
                blackWin.SetActive(false);
                break;
            case 2:
                addWin.SetActive(true);
                defWin.SetActive(false);
                repWin.SetActive(false);
                blackWin.SetActive(false);
                break;
            case 3:
                repWin.SetActive(true);
                defWin.SetActive(false);
                addWin.SetActive(false);
                blackWin.SetActive(false);
                break;
            case 4:
                blackWin.SetActive(true);
                defWin.SetActive(false);
                addWin.SetActive(false);
                repWin.SetActive(false);
                break;
        }
        curr_code = "";
        // lastItem is dropped so the next setPushBTN does not unhighlight an item from another
        // tab.
        if (lastItem != null)
        {
            lastItem.ShowHighLight(false);
            lastItem = null;
        }
    }

    /// <summary>
    /// Toggles a tab's action buttons between live and disabled look. _bool true, the default,
    /// shows the Dis objects and hides the live ones, and false does the reverse; setPushBTN passes
    /// false once an entry is picked.
    /// </summary>
    public void CheckBtnDis(int _i,bool _bool = true)
    {
        switch (_i)
        {
            case 1:
                defBtnDeleteDis.SetActive(_bool);
                defBtnMailDis.SetActive(_bool);
                defBtnLearnFromDis.SetActive(_bool);
                defBtnShieldDis.SetActive(_bool);
                defBtnVisitDis.SetActive(_bool);
                defBtnDelete.SetActive(!_bool);
                defBtnMail.SetActive(!_bool);
                defBtnLearnFrom.SetActive(!_bool);
                defBtnShield.SetActive(!_bool);
                defBtnVisit.SetActive(!_bool);
                break;
            case 2:
                addBtnAddDis.SetActive(_bool);
                addBtnAdd.SetActive(!_bool);
                break;
            case 3:
                reqBtnAgreeDis.SetActive(_bool);
                reqBtnRefuseDis.SetActive(_bool);
                reqBtnShieldDis.SetActive(_bool);
                reqBtnAgree.SetActive(!_bool);
                reqBtnRefuse.SetActive(!_bool);
                reqBtnShield.SetActive(!_bool);
                break;
            case 4:
                blackBtnCancelDis.SetActive(_bool);
                blackBtnCancel.SetActive(!_bool);
                break;
        }

        // The accept-all and refuse-all buttons follow whether request clones exist, not the
        // selection: with any request they are live, with none they show disabled.
        if (_i == 3)
        {
            if (reqItems != null && reqItems.Length > 0)
            {
                reqBtnAllAgreeDis.SetActive(false);
                reqBtnAllRefuseDis.SetActive(false);
                reqBtnAllAgree.SetActive(true);
                reqBtnAllRefuse.SetActive(true);
            }
            else
            {
                reqBtnAllAgreeDis.SetActive(true);
                reqBtnAllRefuseDis.SetActive(true);
                reqBtnAllAgree.SetActive(false);
                reqBtnAllRefuse.SetActive(false);
            }
        }
    }

    public void ItemFunction(GameObject gobj)
    {
        TradeItems _vo = gobj.GetComponent<TradeItems>();
    }

    /// <summary>
    /// Most recently picked item; ShowWin unhighlights and clears it, and the challenge action
    /// reads its name, fight value and type.
    /// </summary>
    FriendItems lastItem;
	int lastItemInt;

    /// <summary>
    /// Records a pick: unhighlights the previous item when it differs, stores the code and item,
    /// and enables the current tab's action buttons. It does not highlight the new item itself.
    /// </summary>
    public void setPushBTN(string code,FriendItems item)
    {
        if (lastItem != null && lastItem != item)
        {
            // Only the old item's highlight is changed, so an item picked twice keeps its own
            // state.
            lastItem.ShowHighLight(false);
        }
        curr_code = code;
        lastItem = item;
        // Keeps the tab in which the pick happened.
        lastItemInt = click_type;
		// Enables the buttons of the tab current now, whatever list the item came from.
		CheckBtnDis(click_type,false);
    }

    /// <summary>
    /// Single click handler for every button wired in Start: it compares the sender with each
    /// button by reference and runs the first match. Per-entry actions send curr_code as is, so
    /// they rely on setPushBTN having been called since the last reset.
    /// </summary>
    private void OnClickSelectCard(GameObject obj)
    {
        if (reqBtnAgree.gameObject == obj)
        {
            // Accepting and refusing share the EconAction.addfriend request with the player's
            // ucode and the selected code; invade "1" accepts and "0" refuses.
            Debug.Log("dev:同意加好友");

            StringBuilder builder = new StringBuilder();
            JsonWriter writer = new JsonWriter(builder);
            writer.WriteObjectStart();
            writer.WritePropertyName("ucode");
            writer.Write(CacheManager.SP.userVo.ucode);
            writer.WritePropertyName("frienducode");
            writer.Write(curr_code);
            writer.WritePropertyName("invade");
            writer.Write("1");
            writer.WriteObjectEnd();
            string str_buf = builder.ToString();
            GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EconAction.addfriend", str_buf, true);
        }
        else if (reqBtnAllAgree.gameObject == obj)
        {
            // Both bulk actions go through FriendManager.rejetUsers, true for accepting all and
            // false for refusing all.
            FriendManager.SP.rejetUsers(true);
            Debug.Log("dev:同意加所有好友");
        }
        else if (reqBtnRefuse.gameObject == obj)
        {
            Debug.Log("dev:拒绝加好友");

            StringBuilder builder = new StringBuilder();
            JsonWriter writer = new JsonWriter(builder);
            writer.WriteObjectStart();
            writer.WritePropertyName("ucode");
            writer.Write(CacheManager.SP.userVo.ucode);
            writer.WritePropertyName("frienducode");
            writer.Write(curr_code);
            writer.WritePropertyName("invade");
            writer.Write("0");
            writer.WriteObjectEnd();
            string str_buf = builder.ToString();
            GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EconAction.addfriend", str_buf, true);
        }
        else if (reqBtnAllRefuse.gameObject == obj)
        {
            Debug.Log("dev:拒绝加所有好友请求");
            FriendManager.SP.rejetUsers(false);
        }
        else if (reqBtnShield.gameObject == obj)
        {
            // Blacklists the selected requester through addrubbishFriend, sending the code under
            // rubbishFrienducode.
            Debug.Log("dev:申请界面加入黑名单");

            StringBuilder builder = new StringBuilder();
            JsonWriter writer = new JsonWriter(builder);
            writer.WriteObjectStart();
            writer.WritePropertyName("ucode");
            writer.Write(CacheManager.SP.userVo.ucode);
            writer.WritePropertyName("rubbishFrienducode");
            writer.Write(curr_code);
            writer.WriteObjectEnd();
            string str_buf = builder.ToString();
            GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EconAction.addrubbishFriend", str_buf, true);
        }
        else if (blackBtnCancel.gameObject == obj) 
        {
            // Removes the selected entry from the blacklist through deleterubbish, sending the
            // code under rubbishucode.
            Debug.Log("dev:从黑名单删除");

            StringBuilder builder = new StringBuilder();
            JsonWriter writer = new JsonWriter(builder);
            writer.WriteObjectStart();
            writer.WritePropertyName("ucode");
            writer.Write(CacheManager.SP.userVo.ucode);
            writer.WritePropertyName("rubbishucode");
            writer.Write(curr_code);
            writer.WriteObjectEnd();
            string str_buf = builder.ToString();
            GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EconAction.deleterubbish", str_buf, true);
        }
        else if (blackBtnShield.gameObject == obj)
        {
            // Blacklisting by name stops when the typed text equals the player's own role name;
            // any other text is sent to addaccuraterubbishFriend.
            if (blackIpt.value == CacheManager.SP.userVo.Rolename)
            {
                return;
            }
            Debug.Log("dev:在黑名单中查找人物加入黑名单");

            StringBuilder builder = new StringBuilder();
            JsonWriter writer = new JsonWriter(builder);
            writer.WriteObjectStart();
            writer.WritePropertyName("ucode");
            writer.Write(CacheManager.SP.userVo.ucode);
            writer.WritePropertyName("rolename");
            writer.Write(blackIpt.value);
            writer.WriteObjectEnd();
            string str_buf = builder.ToString();
            GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EconAction.addaccuraterubbishFriend", str_buf, true);
        }
        else if (addBtnReflush.gameObject == obj)
        {
            // Asks FriendManager for new random suggestions, the same call Start makes.
            Debug.Log("dev:拉随机好友    ucode:  " + CacheManager.SP.userVo.ucode);
            FriendManager.SP.requestFriends(true, "");
        }
        else if (addBtnInput.gameObject == obj)
        {
            Debug.Log("点击了文本输入框");

            // Clicking the input box resets paging so the next search starts from page 1.
            FriendManager.SP.page = 1;
        }
        else if (addBtnSearch.gameObject == obj) 
        {
            Debug.Log("dev:点击模糊查询好友");
            // Searches with the field text; the false flag separates it from the random-suggestion
            // request.
            FriendManager.SP.requestFriends(false, addIpt.value);
        }
        else if (addBtnAdd.gameObject == obj)
        {
            // Sends the friend request, removes the entry from friendAddMap and rebuilds only the
            // add grid, so the player disappears from the list and the rebuild clears curr_code.
            FriendManager.SP.requestFriend(curr_code);
            // The local removal only happens when the key is present, so a stale code leaves the
            // map unchanged.
            if (FriendManager.SP.friendAddMap.ContainsKey(curr_code)) 
            {
                FriendManager.SP.friendAddMap.Remove(curr_code);
            }
            updateFriendItems(true);

            // During the guide, guide 7 moves to click 5 and the touch area moves to the close
            // button.
            if (NewbieGuideManager.Instance.isGuide)
            {
                if (NewbieGuideManager.Instance.newbieGuideID == 7)
                {
                    NewbieGuideManager.Instance.nowGuide.clickNo = 5;
                }
                NewbieGuideManager.Instance.SetTouchArea(btnClose.transform.position, new Vector2(104, 104), NewbieGuideManager.PostionType.UIPosition);
            }
        }
        else if (defBtnDelete.gameObject == obj)
        {
            Debug.Log("dev:删除好友");

			// Deleting is refused while any OutparkingMap entry carries this friend's code; the
			// pop-up shows the text stored under language key 10268 and no request is sent.
			if(CacheManager.SP.worldVo.OutparkingMap.Values.Where(p=>p.Frienducode == curr_code).FirstOrDefault() != null){
				FriendManager.SP.ShowPop(CacheManager.languageConfigMap["10268"].Desc);
				return;
			}

            StringBuilder builder = new StringBuilder();
            JsonWriter writer = new JsonWriter(builder);
            writer.WriteObjectStart();
            writer.WritePropertyName("ucode");
            writer.Write(CacheManager.SP.userVo.ucode);
            writer.WritePropertyName("frienducode");
            writer.Write(curr_code);
            writer.WriteObjectEnd();
            string str_buf = builder.ToString();
            GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EconAction.deletefriend", str_buf, true);
        }
        else if (defBtnMail.gameObject == obj)
        {
            Debug.Log("dev:向好友发邮件");
            // Passes the friend's role name to MailManager and opens the mail panel; friendMap
            // must contain curr_code, or the indexer throws.
            MailManager.SP.isSendMail = true;
            MailManager.SP.friendName = FriendManager.SP.friendMap[curr_code].rolename;
            Debug.Log(MailManager.SP.friendName);
            GameAppCs.SP.Ui2dManager.ShowUIByName2(MailUI.NAME, true, 2);
        }
        else if (defBtnLearnFrom.gameObject == obj)
        {
            Debug.Log("dev:挑战好友");

			// Turns off the blur on the 3D camera before the battle starts.
			if(GameAppCs.SP != null){
				GameAppCs.SP.CameraFor3D.gameObject.GetComponent<BlurEffect>().enabled = false;
			}

			// Starts the battle with the selected code, then copies the name, fight value and type
			// from lastItem into FightManager, so lastItem must be the item picked through
			// setPushBTN.
			HttpSendManager.SP.SendPvpBattle(curr_code,1);
			FightManager.SP.nowFightCode = 0;
			FightManager.SP.enemyName = lastItem.friends_name.text;
			FightManager.SP.enemyFightValue = lastItem.friends_fight;
			FightManager.SP.playerType = lastItem.friendType;
        }
        else if (defBtnShield.gameObject == obj) 
        {
			// Same parked-entry check as delete before blacklisting a friend through
			// FriendManager.
			if(CacheManager.SP.worldVo.OutparkingMap.Values.Where(p=>p.Frienducode == curr_code).FirstOrDefault() != null){
				FriendManager.SP.ShowPop(CacheManager.languageConfigMap["10268"].Desc);
				return;
			}

            FriendManager.SP.SendAddrubbishFriend(curr_code);
        }
        else if (defBtnVisit.gameObject == obj)
        {
			if(GameAppCs.SP != null){
				GameAppCs.SP.CameraFor3D.gameObject.GetComponent<BlurEffect>().enabled = false;
			}
            Debug.Log("dev:访问好友");

            // Stores the visited code and sends RoleAction.refreshGame for that friend. It then
            // sets the visited FriendVo, zeroes FriendTypeVec.y and moves to the friend's home
            // with that friend's role name.
            FriendManager.SP.friendUConde = curr_code;
            StringBuilder builder = new StringBuilder();
            JsonWriter writer = new JsonWriter(builder);
            writer.WriteObjectStart();
            writer.WritePropertyName("ucode");
            writer.Write(CacheManager.SP.userVo.ucode);
            writer.WritePropertyName("friendcode");
            writer.Write(curr_code);
            writer.WriteObjectEnd();
            string str_buf = builder.ToString();
            GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.refreshGame", str_buf, true);

			// friendMap[curr_code] is read twice here, and each read throws if the selected code
			// is not a friend.
			FriendManager.SP.nowVisitFriend = FriendManager.SP.friendMap[curr_code];
			FriendManager.SP.FriendTypeVec.y = 0;
            GameAppCs.SP.GotoFriendHome(curr_code, FriendManager.SP.friendMap[curr_code].rolename);
        }
        else if (btnDef.gameObject == obj)
        {
            // Each tab button sets click_type, clears the selection, then reapplies icon, window
            // and disabled buttons in that order; ShowIcon reads the field, so it must be set
            // first.
            click_type = 1;
            curr_code = "";
            ShowIcon();
            ShowWin(click_type);
            CheckBtnDis(click_type);
            Debug.Log("dev:点击左侧好友列表");
        }
        else if (btnAdd.gameObject == obj)
        {
            click_type = 2;
            curr_code = "";
            ShowIcon();
            ShowWin(click_type);
            CheckBtnDis(click_type);
            Debug.Log("dev:主动添加好友");

            // During the guide, searches the add grid for the first clone by the name
            // updateFriendItems gives it. It points the touch area at that clone and sets guide 7
            // to click 3.
            FriendManager.SP.page = 1;
            if (NewbieGuideManager.Instance.isGuide)
            {
                // GetComponentsInChildren includes the parent itself and skips inactive children,
                // so a hidden first clone is not found.
                Transform parent = transform.FindChild("WinAdd/ScrollView/UIGrid");
                Transform[] trans = parent.GetComponentsInChildren<Transform>();
                foreach (Transform t in trans)
                {
                    if (t.name == "FriendItems1(Clone)_0")
                    {
                        if (NewbieGuideManager.Instance.newbieGuideID == 7)
                        {
                            NewbieGuideManager.Instance.nowGuide.clickNo = 3;
                        }
                        NewbieGuideManager.Instance.SetTouchArea(t.position + new Vector3(0.01f,-0.05f,0), new Vector2(510, 328), NewbieGuideManager.PostionType.UIPosition);
                    }
                }
            }

        }
        else if (btnRequest.gameObject == obj)
        {
            click_type = 3;
            curr_code = "";
            ShowIcon();
            ShowWin(click_type);
            CheckBtnDis(click_type);
            Debug.Log("dev:点击左侧好友请求界面");
        }
        else if (btnBlack.gameObject == obj)
        {
            click_type = 4;
            curr_code = "";
            ShowIcon();
            ShowWin(click_type);
            CheckBtnDis(click_type);
            Debug.Log("dev:点击黑名单");
        }
        else if (btnClose.gameObject == obj)
        {
            Debug.Log("dev:关闭好友面板");
            // Hides the panel by NAME and refreshes a positive friend bubble count through
            // BubbleManager. During the guide it also shows the mask again, marks the current
            // guide complete and opens the task panel.
            UI_2DManagerCs.SP.HidenUIByName2(NAME);
            if (BubbleManager.SP.friendCount > 0)
            {
                BubbleManager.SP.RefreshState(2, false);
            }
            if (NewbieGuideManager.Instance.isGuide)
            {
                NewbieGuideManager.Instance.ShowMask();
                TaskManager.SP.NowGuidComplete = true;
                UI_2DManagerCs.SP.ShowUIByName2(TaskUI.NAME, true, 2);
            }
        }

    }
}

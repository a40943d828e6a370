/*
 * Drives an inventory window with four tabs (dinos, handbook items, equipment and other props). It
 * shows cached player data in a fixed pool of item slots and sends HTTP requests to refresh, sell
 * or use items. Enabling the window builds one slot per BagNum, refreshes the gold and diamond
 * labels, the tab buttons and the per-tab counts, and then a coroutine fills the slots from the
 * CacheManager caches; disabling destroys the slots again. Every button goes to one click handler
 * that switches on the GameObject name, and a tab change reruns the button, count and slot refresh
 * in that order. Clicking a slot opens a detail popup chosen by the slot's numeric Type, while
 * static members build LitJson request bodies and keep flags and counters that other code can
 * read.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.Collections.Generic;
using LitJson;
using System.Linq;

/// <summary>
/// now_tab is never reset on disable, so reopening the window returns to the last selected tab even
/// though every slot is rebuilt from scratch.
/// </summary>
public class PackageCs_New : UIBaiscCs
{
    /// <summary>
    /// Key used to hide this window through the UI manager when the close button is pressed.
    /// </summary>
    public static string NAME = "PackageCs_New";

    public UIButton btn_Close;

    public UIButton btn_dino;
    public UIButton btn_handbook;
    public UIButton btn_equipment;
    public UIButton btn_other;

    /// <summary>
    /// Shown only on the handbook and equipment tabs; FreshTabNumData toggles it each time the tab
    /// changes.
    /// </summary>
    public GameObject btn_one_sell;

    public GameObject btn_one_sell_ok;
    public GameObject btn_one_sell_cancel;
    /// <summary>
    /// Opened by the one-sell button on the equipment tab and closed by OK, cancel or an empty
    /// selection; opening passes 11 to ChangeUICameraMouseEvent and every close passes 10, so the
    /// two calls must stay paired.
    /// </summary>
    public GameObject dialog_select_quality;
    /// <summary>
    /// Each checkbox keeps its state in the active flag of its "Check" child; on sell OK, checked_1
    /// selects quality C, checked_2 selects B and checked_3 selects A.
    /// </summary>
    public GameObject checked_1;
    public GameObject checked_2;
    public GameObject checked_3;

    public UILabel label_Gold;
    public UILabel label_Diamond;

    public UILabel label_desc;
    public UILabel label_num_total;

    /// <summary>
    /// These four labels are written only on the dino tab: green counts quality C, blue B, purple A
    /// and orange S. Their parent label_num_father is hidden on the other tabs.
    /// </summary>
    public UILabel label_num_green;
    public UILabel label_num_blue;
    public UILabel label_num_purple;
    public UILabel label_num_orange;

    public UILabel label_tab_dino;
    public UILabel label_tab_equip;
    public UILabel label_tab_handbook;
    public UILabel label_tab_other;

    public UILabel quality_select_desc;

    /// <summary>
    /// Must carry both a UIPanel and a UIScrollView, because Awake and FreshItems fetch both and
    /// use them without a null check.
    /// </summary>
    public GameObject scroll_view_obj;
    public UIGrid grid;
    public GameObject label_num_father;
    public GameObject pageItem;

    /// <summary>
    /// Slot pool created in GenarateNullItems and destroyed in DestroyItem; its Count is the hard
    /// cap on how many entries any tab can show.
    /// </summary>
    private List<GameObject> loaded_Items;

    /// <summary>
    /// The field default is DINO, the first enum value, so the first opening shows the dino tab.
    /// </summary>
    private PackageNowTab now_tab;

    /// <summary>
    /// Light gray applied to every tab label before the clicked tab's label is set to white.
    /// </summary>
    private Color32 grayColor = new Color32(190, 190, 190, 255);

    /// <summary>
    /// True until the first FreshTabNumData call, which delays placing the total label by one
    /// frame; later calls place it at once.
    /// </summary>
    private bool firstOpen = true;

    /// <summary>
    /// Set the first time the guide-13 highlight runs in FreshItems and never cleared here, so that
    /// highlight is tried at most once while this component exists.
    /// </summary>
    private bool isNo13Selected = false;

    /// <summary>
    /// Read by IsRequestingEnd; a value of zero counts as no request in flight.
    /// </summary>
    public static int requestingNum = 0;

    public enum PackageNowTab
    {
        DINO, HAND_BOOK, EQUIPMENTS, OTHER
    }

    /// <summary>
    /// Reset to 0 and raised once per request by RefreshDataForOtherPage, so it ends at 3 after one
    /// call.
    /// </summary>
    public static int freshForOtherPageNum = 0;
    public static bool isFreshOtherPage = false;
    public static int freshForOtherType = 0;

    /// <summary>
    /// Stored by UseExplorenumProp before it checks whether the prop exists, so the value changes
    /// even when no request is sent.
    /// </summary>
    public static int explorenumPropUseType = 0;

    /// <summary>
    /// Wires every button to OnBtnClick, places the scroll panel and fills the localized button
    /// texts.
    /// </summary>
    private void Awake()
    {
        loaded_Items = new List<GameObject>();

        // All of these handlers share OnBtnClick, which tells the buttons apart by GameObject name
        // ("Btn_Close", "Btn_Tabs_Dino", "1_Checked" and so on), so renaming a scene object
        // silently disables its case.
        UIEventListener.Get(btn_Close.gameObject).onClick = this.OnBtnClick;

        UIEventListener.Get(btn_dino.gameObject).onClick = this.OnBtnClick;
        UIEventListener.Get(btn_handbook.gameObject).onClick = this.OnBtnClick;
        UIEventListener.Get(btn_equipment.gameObject).onClick = this.OnBtnClick;
        UIEventListener.Get(btn_other.gameObject).onClick = this.OnBtnClick;

        UIEventListener.Get(btn_one_sell).onClick = this.OnBtnClick;

        UIEventListener.Get(btn_one_sell_cancel).onClick = this.OnBtnClick;
        UIEventListener.Get(btn_one_sell_ok).onClick = this.OnBtnClick;
        UIEventListener.Get(checked_1).onClick = this.OnBtnClick;
        UIEventListener.Get(checked_2).onClick = this.OnBtnClick;
        UIEventListener.Get(checked_3).onClick = this.OnBtnClick;

        // The clip center x is set to +623.4 and the panel's local x to -623.4 as a pair of
        // opposite values; FreshItems repeats the same pair after ResetPosition, so a change to
        // one place must be copied to the other.
        UIPanel panel_tmp = scroll_view_obj.GetComponent<UIPanel>();
        scroll_view_obj.GetComponent<UIPanel>().clipRange = new Vector4(623.4f, panel_tmp.clipRange.y, panel_tmp.clipRange.z, panel_tmp.clipRange.w);
        scroll_view_obj.gameObject.transform.localPosition = new Vector3(-623.4f, scroll_view_obj.gameObject.transform.localPosition.y, scroll_view_obj.gameObject.transform.localPosition.z);

        // Localized text is looked up by this locale prefix joined to a numeric id; a missing key
        // throws KeyNotFoundException from the dictionary indexer.
        string local_str = GameAppCs.SP.GetLocalizeStr();
        
        btn_one_sell_ok.transform.FindChild("Label").GetComponent<UILabel>().text = CacheManager.languageConfigMap[local_str + "15041"].Desc;
        btn_one_sell_cancel.transform.FindChild("Label").GetComponent<UILabel>().text = CacheManager.languageConfigMap[local_str + "15038"].Desc;
        btn_one_sell.transform.FindChild("Label").GetComponent<UILabel>().text = CacheManager.languageConfigMap[local_str + "15371"].Desc;

        quality_select_desc.text = CacheManager.languageConfigMap[local_str + "15368"].Desc;
    }

    /// <summary>
    /// InitShow(true) rebuilds the slot pool on every enable, because OnDisable destroyed the
    /// previous one.
    /// </summary>
    private void OnEnable()
    {
        UnityEngine.Debug.Log("背包激活");
        InitShow(true);

        // Registers PackageGuide on the login progress object's disable event, so the guide step
        // runs when that progress display goes away rather than right now.
        if (NewbieGuideManager.Instance.isGuide)
        {
            GameAppCs.SP.Ui2dManager.loadLoginProgress.SetEventHandler(new LoginProgress.OnDisableEventHandler(PackageGuide));
        }
        
        // Only three tab labels are grayed here; the dino label keeps whatever color it already
        // has.
        label_tab_equip.color = grayColor;
        label_tab_handbook.color = grayColor;
        label_tab_other.color = grayColor;
    }


    /// <summary>
    /// For guide IDs 9, 2 and 13, points the guide's touch area at the handbook tab button. IDs 9
    /// and 13 also set clickNo to 2, while ID 2 leaves clickNo unchanged; any other ID does
    /// nothing.
    /// </summary>
    void PackageGuide()
    {
        if (NewbieGuideManager.Instance.newbieGuideID == 9 || NewbieGuideManager.Instance.newbieGuideID == 2 || NewbieGuideManager.Instance.newbieGuideID == 13)
        {

            // Path lookup relative to this window; if the hierarchy changes, FindChild returns
            // null and the next use of dragonGuide throws.
            Transform dragonGuide = transform.FindChild("Windows/Center/Btn_Tabs/Btn_Tabs_Handbook");

            if (NewbieGuideManager.Instance.newbieGuideID == 13)
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 2;
            }
            else if (NewbieGuideManager.Instance.newbieGuideID == 9)
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 2;
            }

            // The 198 by 94 area is passed in UI position space and the mask is hidden afterwards,
            // so only this area stays interactive for the guide.
            NewbieGuideManager.Instance.SetTouchArea(dragonGuide.position, new Vector2(198f, 94f), NewbieGuideManager.PostionType.UIPosition, true);
            NewbieGuideManager.Instance.HideMask();
        }
    }


    /// <summary>
    /// Destroying the slots here pairs with OnEnable, which creates them again; the two must stay
    /// symmetric or slots will pile up.
    /// </summary>
    private void OnDisable()
    {
        UnityEngine.Debug.Log("背包禁用");
        DestroyItem();
    }

    /// <summary>
    /// Refreshes the currency labels, the tab button states and the counts; slots are regenerated
    /// only when needGenarateItem is true, which only OnEnable passes.
    /// </summary>
    private void InitShow(bool needGenarateItem = false)
    {
        label_Gold.text = ConvertGoldLabel.GetConvertedGoldStr(CacheManager.SP.userVo.Gold);
        // The three-section format writes positive, negative and zero values apart: 1234567
        // becomes "1,234,567" and -5 becomes "-5" under a culture that groups with commas, and 0
        // becomes "0".
        label_Diamond.text = CacheManager.SP.userVo.Diamond.ToString("#,##0;-#,##0;0");

        // Button states go before counts, and both go before slot generation, matching the order
        // used after a tab click.
        FreshBtnStatus();
        FreshTabNumData();
        if (needGenarateItem)
        {
            GenarateNullItems();
        }
    }
    /// <summary>
    /// Sends three getPackage requests one after another, with type/from pairs ("2","92"),
    /// ("1","91") and ("4","94"). Before sending, it stores the given type in freshForOtherType,
    /// resets the counter and sets isFreshOtherPage to true.
    /// </summary>
    public static void RefreshDataForOtherPage(int type = 0)
    {
        freshForOtherType = type;
        freshForOtherPageNum = 0;
        isFreshOtherPage = true;

            // Each request body has the form {"ucode":…, "type":"2", "from":"92"}, with type and
            // from written as JSON strings and not numbers.
            StringBuilder json_w = new StringBuilder();
            JsonWriter writer = new JsonWriter(json_w);
            string requestPackageStr = string.Empty;
            
            writer.WriteObjectStart();
            writer.WritePropertyName("ucode");
            writer.Write(CacheManager.SP.userVo.ucode);

            writer.WritePropertyName("type");
            writer.Write("2");

            writer.WritePropertyName("from");
            writer.Write("92");     

            writer.WriteObjectEnd();
            requestPackageStr = json_w.ToString();
            
            GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.getPackage", requestPackageStr, true);
            // The counter goes up right after each send, so after all three sends it reads 3.
            freshForOtherPageNum++;

        StringBuilder json_w1 = new StringBuilder();
        JsonWriter writer1 = new JsonWriter(json_w1);
        string requestPackageStr1 = string.Empty;
        
        writer1.Reset();
        writer1.WriteObjectStart();
        writer1.WritePropertyName("ucode");
        writer1.Write(CacheManager.SP.userVo.ucode);

        writer1.WritePropertyName("type");
        writer1.Write("1");

        writer1.WritePropertyName("from");
        writer1.Write("91");

        writer1.WriteObjectEnd();
        requestPackageStr1 = json_w1.ToString();

        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.getPackage", requestPackageStr1, true);
        freshForOtherPageNum++;

        StringBuilder json_w2 = new StringBuilder();
        JsonWriter writer2 = new JsonWriter(json_w2);
        string requestPackageStr2 = string.Empty;

        writer2.Reset();
        writer2.WriteObjectStart();
        writer2.WritePropertyName("ucode");
        writer2.Write(CacheManager.SP.userVo.ucode);

        writer2.WritePropertyName("type");
        writer2.Write("4");

        writer2.WritePropertyName("from");
        writer2.Write("94");

        writer2.WriteObjectEnd();
        requestPackageStr2 = json_w2.ToString();

        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.getPackage", requestPackageStr2, true);
        freshForOtherPageNum++;


    }

    /// <summary>
    /// Sends one getPackage request with type "4" and the caller's from value; isFreshOtherPage
    /// takes the caller's flag, which defaults to true.
    /// </summary>
    public static void RefreshProp(string from, bool isOtherPage = true)
    {
        isFreshOtherPage = isOtherPage;

        StringBuilder json_w = new StringBuilder();
        JsonWriter writer = new JsonWriter(json_w);
        string requestPackageStr = string.Empty;

        writer.Reset();
        writer.WriteObjectStart();
        writer.WritePropertyName("ucode");
        writer.Write(CacheManager.SP.userVo.ucode);

        writer.WritePropertyName("type");
        writer.Write("4");

        writer.WritePropertyName("from");
        writer.Write(from);

        writer.WriteObjectEnd();
        requestPackageStr = json_w.ToString();

        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.getPackage", requestPackageStr, true);
    }

    /// <summary>
    /// Sends one getPackage request picked by step and always sets isFreshOtherPage to false first,
    /// unlike the two refresh methods above.
    /// </summary>
    public static void PrepareData(int step = 1)
    {
        isFreshOtherPage = false;
        
        string typeStr = "2";
        string fromStr = "92";
        // Step 1 gives ("2","92"), step 2 gives ("4","94") and step 3 gives ("1","91"); any other
        // step keeps the initial ("2","92"), the same as step 1.
        switch (step)
        {
            case 1:
                fromStr = "92"; typeStr = "2";
                break;
            case 2:
                fromStr = "94"; typeStr = "4";
                break;
            case 3:
                fromStr = "91"; typeStr = "1";
                break;
            default:
                break;
        }

        // Builds {"ucode":…, "type":typeStr, "from":fromStr} and posts it to
        // RoleAction.getPackage.
        StringBuilder json_w = new StringBuilder();
        JsonWriter writer = new JsonWriter(json_w);
        string requestPackageStr = string.Empty;

        writer.WriteObjectStart();
        writer.WritePropertyName("ucode");
        writer.Write(CacheManager.SP.userVo.ucode);

        writer.WritePropertyName("type");
        writer.Write(typeStr);

        writer.WritePropertyName("from");
        writer.Write(fromStr);

        writer.WriteObjectEnd();
        requestPackageStr = json_w.ToString();

        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.getPackage", requestPackageStr, true);
    }

    public static bool IsDataReady()
    {
        return false;
    }

    /// <summary>
    /// Returns true exactly when requestingNum is zero.
    /// </summary>
    public static bool IsRequestingEnd()
    {
        return requestingNum == 0 ? true : false;
    }

    /// <summary>
    /// Runs FreshItems as a coroutine, so slots are filled no earlier than the next frame.
    /// </summary>
    private void DoFreshItems(bool isRepositon = true)
    {
        StartCoroutine(FreshItems(isRepositon));
    }

    /// <summary>
    /// Creates one slot per BagNum from the PageItemCs template kept in the UI manager's map. A
    /// BagNum of zero or less creates none, and then every tab shows nothing.
    /// </summary>
    private void GenarateNullItems()
    {
        GameObject itemObj = null;
        // The template is taken from uiMap[PageItemCs.NAME].obj; if that entry is missing the
        // indexer throws and no slots are made.
        GameObject tmp_pre = (UI_2DManagerCs.SP.uiMap[PageItemCs.NAME].obj as GameObject);

        for (int i = 0; i < CacheManager.SP.userVo.BagNum; i++)
        {
            itemObj = NGUITools.AddChild(grid.gameObject, tmp_pre.gameObject);
            itemObj.SetActive(true);
            loaded_Items.Add(itemObj);

            // The zero-padded names keep string order equal to index order, for example
            // "item_00002" before "item_00010", and the guide looks up the first slot by the name
            // "item_00000".
            itemObj.name = "item_" + i.ToString().PadLeft(5, '0');
            itemObj.GetComponent<PageItemCs>().ResetItem();
        }

        // Lays out the empty slots at once, then starts the fill, which runs a frame later.
        grid.Reposition();

        DoFreshItems();
    }

    /// <summary>
    /// Clears every slot, then fills slots from index 0 with the current tab's entries, each with a
    /// type code: 1 battle dino, 0 trade dino, 3 equipment, 4 handbook prop, 5 other prop. Entries
    /// beyond the slot count are dropped, and unused slots stay empty with no click handler.
    /// </summary>
    private IEnumerator FreshItems(bool isRepositon = true)
    {
        // Waits one frame before touching the scroll view and the slots.
        yield return null;

        // Only the tab-switch and open paths pass true; FreshItemsPackage passes false, so a data
        // refresh keeps the current scroll position.
        if (isRepositon)
        {
            UIScrollView dragPanel = scroll_view_obj.GetComponent("UIScrollView") as UIScrollView;
            UIPanel panel_tmp = scroll_view_obj.GetComponent<UIPanel>();
            dragPanel.ResetPosition();
            scroll_view_obj.GetComponent<UIPanel>().clipRange = new Vector4(623.4f, panel_tmp.clipRange.y, panel_tmp.clipRange.z, panel_tmp.clipRange.w);
            scroll_view_obj.gameObject.transform.localPosition = new Vector3(-623.4f, scroll_view_obj.gameObject.transform.localPosition.y, scroll_view_obj.gameObject.transform.localPosition.z);

            grid.Reposition();
        }


        // Every slot is reset and loses its click handler, so slots left unfilled below cannot
        // open a popup.
        foreach (GameObject go in this.loaded_Items)
        {
            PageItemCs tmpItem = go.GetComponent<PageItemCs>();
            tmpItem.isShowNew = true;
            tmpItem.ResetItem();
            UIEventListener.Get(tmpItem.gameObject).onClick = null;
        }

        // One running slot index is shared by the entry lists of a tab, so on the dino tab trade
        // dinos take the slots after the last battle dino.
        int tempCount = 0;

        switch (now_tab)
        {
            case PackageNowTab.DINO:
                {
                    // battle dino
                    List<BattledragonVo> battleDinoList = new List<BattledragonVo>();
                    // Battle dinos with no cached Config take it from battleDragonConfigMap and
                    // keep it on the vo; dinos with no matching config are logged and left out, so
                    // they take no slot.
                    foreach (int code in CacheManager.SP.worldVo.pkgdragonDataMap.Keys)
                    {
                        BattledragonVo vo = CacheManager.SP.worldVo.pkgdragonDataMap[code];
                        if (vo.Config == null)
                        {
                            if (CacheManager.battleDragonConfigMap.ContainsKey(vo.battledragoncode))
                            {
                                vo.Config = CacheManager.battleDragonConfigMap[vo.battledragoncode];
                            }
                            else
                            {
                                UnityEngine.Debug.LogError("package error:code为" + vo.battledragoncode + "的战斗龙没有config");
                                continue;
                            }
                        }
                        battleDinoList.Add(vo);
                    }
                    // Sorted with SortDino_Battle before slots are assigned, so slot order follows
                    // profession, quality, level and code.
                    battleDinoList.Sort(SortDino_Battle);

                    foreach (BattledragonVo dinoVoItem in battleDinoList)
                    {
                        // Stops filling as soon as the slot pool is full; the trade loop checks
                        // the same bound, so a full pool leaves trade dinos unshown.
                        if (tempCount >= loaded_Items.Count)
                        {
                            break;
                        }

                        PageItemCs item = loaded_Items[tempCount].GetComponent<PageItemCs>();
                        item.Data = dinoVoItem;
                        item.Type = 1;
                        item.InitLoad();

                        tempCount++;
                        UIEventListener.Get(item.gameObject).onClick = this.OnItemClick;
                    }

                    // trade(or econ) dino
                    List<EcondragonVo> tradeDinoList = new List<EcondragonVo>();
                    // Trade dinos get the same config fallback from tradeDragonConfigMap; a dino
                    // with no config is logged and skipped.
                    foreach (int code in CacheManager.SP.worldVo.ecDragonDataMap.Keys)
                    {
                        EcondragonVo vo = CacheManager.SP.worldVo.ecDragonDataMap[code];
                        if (vo.Config == null)
                        {
                            if (CacheManager.tradeDragonConfigMap.ContainsKey(vo.econdragoncode))
                            {
                                vo.Config = CacheManager.tradeDragonConfigMap[vo.econdragoncode];
                            }
                            else
                            {
                                UnityEngine.Debug.LogError("package error:code为" + vo.econdragoncode + "的贸易龙没有config");
                                continue;
                            }
                        }
                        tradeDinoList.Add(vo);
                    }
                    tradeDinoList.Sort(SortDino_Trade);

                    foreach (EcondragonVo dinoVoItem in tradeDinoList)
                    {
                        // Only trade dinos with dragonstate 0 take a slot; any other state is
                        // skipped without using an index, and the dino-tab count applies the same
                        // test.
                        if (dinoVoItem.dragonstate == 0)
                        {
                            if (tempCount >= loaded_Items.Count)
                            {
                                break;
                            }

                            PageItemCs item = loaded_Items[tempCount].GetComponent<PageItemCs>();
                            item.Data = dinoVoItem;
                            item.Type = 0;
                            item.InitLoad();

                            tempCount++;
                            UIEventListener.Get(item.gameObject).onClick = this.OnItemClick;
                        }                      
                    }

                }
                break;
            case PackageNowTab.EQUIPMENTS:
                {
                    // Only equipment with isbind 0 is listed, the same filter used for the
                    // equipment count and for sell OK.
                    List<EquipVo> eqpList = new List<EquipVo>();
                    for (int i = 0; i < CacheManager.SP.worldVo.weaponsGet.Count; i++)
                    {
                        EquipVo vo = CacheManager.SP.worldVo.weaponsGet[i];
                        if (vo.isbind == 0)
                        {
                            eqpList.Add(vo);
                        }

                    }

                    eqpList.Sort(SortEquip);
                    // The loop index is used as the slot index directly, since equipment is the
                    // only list on this tab and starts at slot 0.
                    for (int i = 0; i < eqpList.Count; i++)
                    {
                        if (i >= loaded_Items.Count)
                        {
                            break;
                        }

                        EquipVo vo = eqpList[i];

                        PageItemCs item = loaded_Items[i].GetComponent<PageItemCs>();
                        item.Data = vo;
                        item.Type = 3;
                        item.InitLoad();
                        UIEventListener.Get(item.gameObject).onClick = this.OnItemClick;
                    }
                    break;

                }
            case PackageNowTab.HAND_BOOK:
                {
                    // handbook
                    List<PropVo> handbookList = CacheManager.SP.worldVo.PropMap.Values.Where(o => o.Config.Type == 1).ToList();
                    List<PropVo> handbookMaterialList = CacheManager.SP.worldVo.PropMap.Values.Where(o => o.Config.Type == 0).ToList();
                    // Only the Type 1 list is sorted; materials follow it in dictionary order
                    // after the last Type 1 slot.
                    handbookList.Sort(SortHandbook);

                    foreach (PropVo vo in handbookList)
                    {
                        if (tempCount >= loaded_Items.Count)
                        {
                            break;
                        }

                        PageItemCs item = loaded_Items[tempCount].GetComponent<PageItemCs>();
                        item.Data = vo;
                        item.Type = 4;
                        // The count is set before InitLoad, which runs for each filled slot.
                        item.SetItemNum(vo.num);
                        item.InitLoad();

                        tempCount++;
                        UIEventListener.Get(item.gameObject).onClick = this.OnItemClick;
                    }

                    foreach (PropVo vo in handbookMaterialList)
                    {
                        if (tempCount >= loaded_Items.Count)
                        {
                            break;
                        }

                        PageItemCs item = loaded_Items[tempCount].GetComponent<PageItemCs>();
                        item.Data = vo;
                        item.Type = 4;
                        item.SetItemNum(vo.num);
                        item.InitLoad();

                        tempCount++;
                        UIEventListener.Get(item.gameObject).onClick = this.OnItemClick;
                    }

                    // For guide ID 13, after the slots are filled, finds the first handbook slot
                    // whose prop Config.Code is 11 and moves the guide touch area onto it with
                    // clickNo 3; if no slot matches, the flag is still set and no area is placed.
                    if (NewbieGuideManager.Instance.newbieGuideID == 13 && NewbieGuideManager.Instance.isGuide && !isNo13Selected)
                    {
                        isNo13Selected = true;
                        foreach (GameObject gobj in loaded_Items)
                        {
                            PageItemCs item = gobj.GetComponent<PageItemCs>();
                            // The cast relies on every slot with Type 4 holding a PropVo, which
                            // the handbook loops above ensure for slots filled on this pass.
                            if (item.Type == 4 && ((PropVo)item.Data).Config.Code == 11)
                            {
                                Transform tran = gobj.transform;

                                NewbieGuideManager.Instance.nowGuide.clickNo = 3;
                                NewbieGuideManager.Instance.SetTouchArea(tran.position, new Vector2(198f, 198f), NewbieGuideManager.PostionType.UIPosition, true);

                                break;
                            }
                        }
                    }

                    break;
                }
            case PackageNowTab.OTHER:
                {
                    // other
                    foreach (PropVo vo in CacheManager.SP.worldVo.PropMap.Values)
                    {
                        if (vo.Config.Type != 1 && vo.Config.Type != 0)
                        {
                            if (tempCount >= loaded_Items.Count)
                            {
                                break;
                            }

                            PageItemCs item = loaded_Items[tempCount].GetComponent<PageItemCs>();
                            item.Data = vo;
                            item.Type = 5;
                            item.SetItemNum(vo.num);
                            item.InitLoad();

                            tempCount++;
                            UIEventListener.Get(item.gameObject).onClick = this.OnItemClick;
                        }
                    }
                    break;
                }
        }

        // Called once, after InitLoad has run on every filled slot, and the grid is laid out again
        // afterwards.
        LoadManager.SP.StartLoad();
        grid.Reposition();
    }

    /// <summary>
    /// Orders equipment by Config.type ascending, then quality with "s" (either case) first and the
    /// rest by string.Compare, then level descending, then code compared as text and reversed.
    /// Qualities "A" and "C" give a negative result, so A comes before C.
    /// </summary>
    private int SortEquip(EquipVo a, EquipVo b)
    {
        if (a.Config.type != b.Config.type)
        {
            return a.Config.type > b.Config.type ? 1 : -1;
        }

        if (a.Config.quality != b.Config.quality)
        {
            // Reached only when the qualities differ, so when one side is "s" the other is not,
            // and returning -1 or 1 puts the "s" side first.
            if (a.Config.quality.ToLower() == "s")
            {
                return -1;
            }

            if (b.Config.quality.ToLower() == "s")
            {
                return 1;
            }

            // This compare is culture-sensitive and case-sensitive, so "A" sorts before "B" before
            // "C".
            return string.Compare(a.Config.quality, b.Config.quality);
        }

        if (a.Config.lvl != b.Config.lvl)
        {
            // Negated, so the higher level comes first: levels 5 and 3 give -1 and level 5 sorts
            // before level 3.
            return -(a.Config.lvl > b.Config.lvl ? 1 : -1);
        }

        // Codes are compared as strings, so for codes 9 and 10, "9" is greater than "10"; negated,
        // that gives -1 and 9 comes before 10.
        return -string.Compare(a.Config.code.ToString(), b.Config.code.ToString());
    }

    /// <summary>
    /// Uses the same ordering as SortEquip, with profession first and then the battle dino's
    /// quality, level and code.
    /// </summary>
    private int SortDino_Battle(BattledragonVo a, BattledragonVo b)
    {
        if (a.Config.profession != b.Config.profession)
        {
            return a.Config.profession > b.Config.profession ? 1 : -1;
        }

        if (a.Config.quality != b.Config.quality)
        {
            if (a.Config.quality.ToLower() == "s")
            {
                return -1;
            }

            if (b.Config.quality.ToLower() == "s")
            {
                return 1;
            }

            return string.Compare(a.Config.quality, b.Config.quality);
        }

        if (a.Config.level != b.Config.level)
        {
            return -(a.Config.level > b.Config.level ? 1 : -1);
        }

        return -string.Compare(a.Config.code.ToString(), b.Config.code.ToString());
    }

    /// <summary>
    /// Uses the same ordering for trade dinos, reading the capitalized Profession, Quality and Code
    /// members of their config.
    /// </summary>
    private int SortDino_Trade(EcondragonVo a, EcondragonVo b)
    {
        if (a.Config.Profession != b.Config.Profession)
        {
            return a.Config.Profession > b.Config.Profession ? 1 : -1;
        }

        if (a.Config.Quality != b.Config.Quality)
        {
            if (a.Config.Quality.ToLower() == "s")
            {
                return -1;
            }

            if (b.Config.Quality.ToLower() == "s")
            {
                return 1;
            }

            return string.Compare(a.Config.Quality, b.Config.Quality);
        }

        if (a.Config.level != b.Config.level)
        {
            return -(a.Config.level > b.Config.level ? 1 : -1);
        }

        return -string.Compare(a.Config.Code.ToString(), b.Config.Code.ToString());
    }

    /// <summary>
    /// Orders handbook props by the profession and quality values returned by their config's
    /// GetHandBook methods, then by code text descending; there is no level step.
    /// </summary>
    private int SortHandbook(PropVo a, PropVo b)
    {
        if (a.Config.GetHandBookProfession() != b.Config.GetHandBookProfession())
        {
            return a.Config.GetHandBookProfession() > b.Config.GetHandBookProfession() ? 1 : -1;
        }

        if (a.Config.GetHandBookQuality() != b.Config.GetHandBookQuality())
        {
            if (a.Config.GetHandBookQuality().ToLower() == "s")
            {
                return -1;
            }

            if (b.Config.GetHandBookQuality().ToLower() == "s")
            {
                return 1;
            }

            return string.Compare(a.Config.GetHandBookQuality(), b.Config.GetHandBookQuality());
        }

        return -string.Compare(a.Config.Code.ToString(), b.Config.Code.ToString());
    }

    /// <summary>
    /// Public refresh for code that has changed the caches: it redraws labels, buttons and counts,
    /// then refills the existing slots without regenerating them or resetting the scroll view.
    /// </summary>
    public void FreshItemsPackage()
    {
        InitShow();
        DoFreshItems(false);
    }

    /// <summary>
    /// Clears every "Selected" highlight and puts the three other tab sprites under the dino
    /// sprite's depth, then raises the current tab to that depth with its highlight one above.
    /// </summary>
    private void FreshBtnStatus()
    {
        int origin_depth = btn_dino.GetComponent<UISprite>().depth;
        btn_dino.transform.FindChild("Selected").gameObject.SetActive(false);
        btn_equipment.transform.FindChild("Selected").gameObject.SetActive(false);
        btn_handbook.transform.FindChild("Selected").gameObject.SetActive(false);
        btn_other.transform.FindChild("Selected").gameObject.SetActive(false);

        // With a dino depth of 10, handbook goes to 9, equipment to 8 and other to 7; choosing
        // equipment then moves its sprite to 10 and its Selected child to 11. The dino sprite's
        // depth is never changed.
        btn_equipment.GetComponent<UISprite>().depth = origin_depth - 2;
        btn_handbook.GetComponent<UISprite>().depth = origin_depth - 1;
        btn_other.GetComponent<UISprite>().depth = origin_depth - 3;

        // The Selected child is looked up by name under each button, so every tab button needs a
        // child named "Selected".
        switch (now_tab)
        {
            case PackageNowTab.DINO:
                btn_dino.transform.FindChild("Selected").gameObject.SetActive(true);
                btn_dino.transform.FindChild("Selected").gameObject.GetComponent<UISprite>().depth = btn_dino.GetComponent<UISprite>().depth + 1;
                break;
            case PackageNowTab.EQUIPMENTS:
                btn_equipment.GetComponent<UISprite>().depth = origin_depth;
                btn_equipment.transform.FindChild("Selected").gameObject.SetActive(true);
                btn_equipment.transform.FindChild("Selected").gameObject.GetComponent<UISprite>().depth = btn_equipment.GetComponent<UISprite>().depth + 1;
                break;
            case PackageNowTab.HAND_BOOK:
                btn_handbook.GetComponent<UISprite>().depth = origin_depth;
                btn_handbook.transform.FindChild("Selected").gameObject.SetActive(true);
                btn_handbook.transform.FindChild("Selected").gameObject.GetComponent<UISprite>().depth = btn_handbook.GetComponent<UISprite>().depth + 1;
                break;
            case PackageNowTab.OTHER:
                btn_other.GetComponent<UISprite>().depth = origin_depth;
                btn_other.transform.FindChild("Selected").gameObject.SetActive(true);
                btn_other.transform.FindChild("Selected").gameObject.GetComponent<UISprite>().depth = btn_other.GetComponent<UISprite>().depth + 1;
                break;
        }
    }

    /// <summary>
    /// Sets the caption, the one-sell button, the quality breakdown and the total for the current
    /// tab, then places the total label just to the right of the caption.
    /// </summary>
    private void FreshTabNumData()
    {
        string local_str = GameAppCs.SP.GetLocalizeStr();
        switch (now_tab)
        {
            case PackageNowTab.DINO:
                {
                    label_num_father.SetActive(true);
                    btn_one_sell.SetActive(false);
                    // Each tab's caption comes from its own localized key followed by a colon.
                    label_desc.text = CacheManager.languageConfigMap[local_str + "15117"].Desc + ":";

                    // trade dino
                    int trade_c_count = 0;
                    int trade_b_count = 0;
                    int trade_a_count = 0;
                    int trade_s_count = 0;
                    EcondragonVo tmpEcoVo = null;
                    BattledragonVo tmpBdVo = null;
                    foreach (int code in CacheManager.SP.worldVo.ecDragonDataMap.Keys)
                    {
                        tmpEcoVo = CacheManager.SP.worldVo.ecDragonDataMap[code];
                        TradeDragonConfig tmpConfig = tmpEcoVo.Config;

                        // Only trade dinos with dragonstate 0 and a cached Config are counted, so
                        // this count matches the trade dinos that FreshItems places in slots.
                        if (tmpEcoVo.dragonstate == 0 && tmpConfig != null)
                        {
                            switch (tmpConfig.Quality.ToUpper())
                            {
                                case "C":
                                    trade_c_count++;
                                    break;
                                case "B":
                                    trade_b_count++;
                                    break;
                                case "A":
                                    trade_a_count++;
                                    break;
                                case "S":
                                    trade_s_count++;
                                    break;
                            }
                        }
                    }

                    // battle dino
                    int battle_c_count = 0;
                    int battle_b_count = 0;
                    int battle_a_count = 0;
                    int battle_s_count = 0;

                    foreach (int code in CacheManager.SP.worldVo.pkgdragonDataMap.Keys)
                    {
                        tmpBdVo = CacheManager.SP.worldVo.pkgdragonDataMap[code];
                        BattleDragonConfig baConfig = null;

                        // A battle dino's config is looked up here without being stored on the vo;
                        // the uppercased quality sorts it into C, B, A or S, and any other quality
                        // string is not counted.
                        if (tmpBdVo.Config == null && CacheManager.battleDragonConfigMap.ContainsKey(tmpBdVo.battledragoncode))
                        {
                            baConfig = CacheManager.battleDragonConfigMap[tmpBdVo.battledragoncode];
                        }
                        else
                        {
                            baConfig = tmpBdVo.Config;
                        }

                        if (baConfig != null)
                        {
                            switch (baConfig.quality.ToUpper())
                            {
                                case "C":
                                    battle_c_count++;
                                    break;
                                case "B":
                                    battle_b_count++;
                                    break;
                                case "A":
                                    battle_a_count++;
                                    break;
                                case "S":
                                    battle_s_count++;
                                    break;
                            }
                        }

                    }

                    // The total is the sum of the four quality buckets, so a dino whose quality is
                    // outside C, B, A and S is missing from both the total and the breakdown.
                    label_num_total.text = (trade_c_count + battle_c_count + trade_b_count + battle_b_count + trade_a_count + battle_a_count + trade_s_count + battle_s_count).ToString();
                    label_num_green.text = (trade_c_count + battle_c_count).ToString();
                    label_num_blue.text = (trade_b_count + battle_b_count).ToString();
                    label_num_purple.text = (trade_a_count + battle_a_count).ToString();
                    label_num_orange.text = (trade_s_count + battle_s_count).ToString();

                    
                }
                break;
            case PackageNowTab.HAND_BOOK:
                {
                    label_num_father.SetActive(false);
                    btn_one_sell.SetActive(true);
                    label_desc.text = CacheManager.languageConfigMap[local_str + "15118"].Desc + ":";

                    int num_total = 0;
                    foreach (PropVo vo in CacheManager.SP.worldVo.PropMap.Values)
                    {
                        // Here the total adds each prop's num, so it counts item quantities,
                        // whereas the dino and equipment tabs count entries.
                        if (vo.Config.Type == 1 || vo.Config.Type == 0)
                        {
                            num_total += vo.num;
                        }
                    }

                    label_num_total.text = num_total.ToString();
                }
                break;
            case PackageNowTab.EQUIPMENTS:
                {
                    label_num_father.SetActive(false);
                    btn_one_sell.SetActive(true);
                    label_desc.text = CacheManager.languageConfigMap[local_str + "15119"].Desc + ":";

                    List<EquipVo> eqpList = new List<EquipVo>();
                    for (int i = 0; i < CacheManager.SP.worldVo.weaponsGet.Count; i++)
                    {
                        EquipVo vo = CacheManager.SP.worldVo.weaponsGet[i];
                        if (vo.isbind == 0)
                        {
                            eqpList.Add(vo);
                        }

                    }

                    int c_count = 0;
                    int b_count = 0;
                    int a_count = 0;
                    int s_count = 0;
                    foreach (EquipVo eqp in eqpList)
                    {
                        // This switch is case-sensitive, so only exact uppercase "C", "B", "A" and
                        // "S" reach the total.
                        switch (eqp.Config.quality)
                        {
                            case "C":
                                c_count++;
                                break;
                            case "B":
                                b_count++;
                                break;
                            case "A":
                                a_count++;
                                break;
                            case "S":
                                s_count++;
                                break;
                        }
                    }
                    label_num_total.text = (c_count + b_count + a_count + s_count).ToString();
                }
                break;

            case PackageNowTab.OTHER:
                {
                    label_num_father.SetActive(false);
                    btn_one_sell.SetActive(false);
                    label_desc.text = CacheManager.languageConfigMap[local_str + "15120"].Desc + ":";

                    int num_total = 0;
                    foreach (PropVo vo in CacheManager.SP.worldVo.PropMap.Values)
                    {
                        // Uses the same Type test as the other tab in FreshItems, adding up the
                        // num of each matching prop.
                        if (vo.Config.Type != 1 && vo.Config.Type != 0)
                        {
                            num_total += vo.num;
                        }
                    }

                    label_num_total.text = num_total.ToString();

                }
                break;
        }

        // On the first call the label is placed a frame later by a coroutine; after that it is
        // placed at once.
        if (firstOpen)
        {
            StartCoroutine(SetNumTotalPos());
        }
        else
        {
            // The total label sits 20 units to the right of the caption's width: a caption 180
            // wide puts it at x = 200, with its y and z kept.
            float posX = label_desc.width + 20;
            Transform total_num_tran = label_num_total.gameObject.transform;
            label_num_total.gameObject.transform.localPosition = new Vector3(posX, total_num_tran.localPosition.y, total_num_tran.localPosition.z);
        }
    }

    /// <summary>
    /// Clears firstOpen before yielding, so a second call made within the same frame takes the
    /// immediate path rather than starting another coroutine.
    /// </summary>
    private IEnumerator SetNumTotalPos()
    {
        firstOpen = false;
        yield return null;
        float posX = label_desc.width + 20;
        Transform total_num_tran = label_num_total.gameObject.transform;
        label_num_total.gameObject.transform.localPosition = new Vector3(posX, total_num_tran.localPosition.y, total_num_tran.localPosition.z);
    }

    /// <summary>
    /// Grays all four tab labels, then handles the clicked object by name. Tab clicks fall through
    /// to the shared refresh at the end; all other cases return early.
    /// </summary>
    private void OnBtnClick(GameObject go)
    {
        label_tab_dino.color = grayColor;
        label_tab_equip.color = grayColor;
        label_tab_handbook.color = grayColor;
        label_tab_other.color = grayColor;

        switch (go.name)
        {
            case "Btn_Close":
                // During an unfinished guide, closing advances guide 9 by one step, or guide 2 by
                // one step with clickNo 6, then shows the mask again.
                if (NewbieGuideManager.Instance.isGuide && !TaskManager.SP.isGuideOver)
                {
                    if (NewbieGuideManager.Instance.newbieGuideID == 9)
                    {
                        NewbieGuideManager.Instance.stepID += 1;
                    }
                    else if (NewbieGuideManager.Instance.newbieGuideID == 2)
                    {
                        NewbieGuideManager.Instance.stepID++;
                        NewbieGuideManager.Instance.nowGuide.clickNo = 6;
                    }

                    NewbieGuideManager.Instance.ShowMask();
                }

                // Hides this window and then returns to the world view for the current user.
                GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
                return;
            case "Btn_Tabs_Dino":
                {
                    label_tab_dino.color = Color.white;
                    // The clicked label turns white before this check, so clicking the open tab
                    // again only recolors its label and skips the refresh.
                    if (now_tab == PackageNowTab.DINO)
                    {
                        return;
                    }
                    now_tab = PackageNowTab.DINO;
                    break;
                }
            case "Btn_Tabs_Handbook":
                label_tab_handbook.color = Color.white;
                if (now_tab == PackageNowTab.HAND_BOOK)
                {
                    return;
                }
                now_tab = PackageNowTab.HAND_BOOK;

                // When a guide is active, guides 9 and 2 turn off scroll dragging and target the
                // first slot; only guide 9 hides the mask, and guide 13 just advances its step.
                if (NewbieGuideManager.Instance.isGuide)
                {
                    if (NewbieGuideManager.Instance.newbieGuideID == 9)
                    {
                        (scroll_view_obj.GetComponent("UIScrollView") as UIScrollView).enabled = false;

                        // The first slot is found by its name from GenarateNullItems and has not
                        // been filled yet at this point, because the slot fill runs a frame later.
                        Transform dragonGuide = transform.FindChild("Scroll View/Grid/item_00000");

                        NewbieGuideManager.Instance.nowGuide.clickNo = 3;
                        NewbieGuideManager.Instance.SetTouchArea(dragonGuide.position, new Vector2(198f, 198f), NewbieGuideManager.PostionType.UIPosition, true);
                        NewbieGuideManager.Instance.HideMask();
                    }
                    else if (NewbieGuideManager.Instance.newbieGuideID == 2)
                    {
                        (scroll_view_obj.GetComponent("UIScrollView") as UIScrollView).enabled = false;

                        Transform dragonGuide = transform.FindChild("Scroll View/Grid/item_00000");

                        NewbieGuideManager.Instance.nowGuide.clickNo = 3;
                        NewbieGuideManager.Instance.SetTouchArea(dragonGuide.position, new Vector2(198f, 198f), NewbieGuideManager.PostionType.UIPosition, true);
                    }
                    else if (NewbieGuideManager.Instance.newbieGuideID == 13)
                    {
                        NewbieGuideManager.Instance.stepID += 1;
                    }
                }


                break;
            case "Btn_Tabs_Equip":
                label_tab_equip.color = Color.white;
                if (now_tab == PackageNowTab.EQUIPMENTS)
                {
                    return;
                }
                now_tab = PackageNowTab.EQUIPMENTS;
                break;
            case "Btn_Tabs_Other":
                label_tab_other.color = Color.white;
                if (now_tab == PackageNowTab.OTHER)
                {
                    return;
                }
                now_tab = PackageNowTab.OTHER;
                break;
            // Acts only on the equipment tab and returns in every case, so no tab refresh follows
            // a sale.
            case "Btn_One_Sell_OK":
                // sell all
                if (now_tab == PackageNowTab.EQUIPMENTS)
                {
                    StringBuilder sb = new StringBuilder();
                    // Each checked box adds the ids of unbound equipment of its quality as "id,"
                    // pieces; quality S has no checkbox, so S items are never sold here.
                    if (checked_1.transform.FindChild("Check").gameObject.activeSelf)
                    {
                        var items = CacheManager.SP.worldVo.weaponsGet.Where(o => o.isbind == 0 && o.Config.quality == "C").ToList();
                        foreach (EquipVo vo in items)
                        {
                            sb.Append(vo.equipid);
                            sb.Append(",");
                        }
                    }

                    if (checked_2.transform.FindChild("Check").gameObject.activeSelf)
                    {
                        var items = CacheManager.SP.worldVo.weaponsGet.Where(o => o.isbind == 0 && o.Config.quality == "B").ToList();
                        foreach (EquipVo vo in items)
                        {
                            sb.Append(vo.equipid);
                            sb.Append(",");
                        }
                    }
                    if (checked_3.transform.FindChild("Check").gameObject.activeSelf)
                    {
                        var items = CacheManager.SP.worldVo.weaponsGet.Where(o => o.isbind == 0 && o.Config.quality == "A").ToList();
                        foreach (EquipVo vo in items)
                        {
                            sb.Append(vo.equipid);
                            sb.Append(",");
                        }
                    }

                    // With nothing selected, the dialog closes and no request is sent.
                    if (sb.Length == 0)
                    {
                        dialog_select_quality.SetActive(false);
                        GameAppCs.SP.ChangeUICameraMouseEvent(10);
                        return;
                    }

                    // Removes the final comma: ids 7 and 12 build "7,12," and are sent as "7,12".
                    sb.Remove(sb.Length - 1, 1);

                    StringBuilder jsonw_s = new StringBuilder();
                    JsonWriter writer_s = new JsonWriter(jsonw_s);
                    string sell_equip_json_str = string.Empty;

                    writer_s.WriteObjectStart();
                    writer_s.WritePropertyName("ucode");
                    writer_s.Write(CacheManager.SP.userVo.ucode);
                    writer_s.WritePropertyName("equipids");
                    writer_s.Write(sb.ToString());
                    writer_s.WriteObjectEnd();
                    sell_equip_json_str = jsonw_s.ToString();
                    // The body {"ucode":…, "equipids":"7,12"} goes to EquipAction.saleEquipByIds,
                    // and the dialog closes right after sending, not when a response arrives.
                    GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EquipAction.saleEquipByIds", sell_equip_json_str, true);

                    dialog_select_quality.SetActive(false);
                    GameAppCs.SP.ChangeUICameraMouseEvent(10);
                }
                return;
            // On the equipment tab this opens the quality dialog if it is not already open; on the
            // handbook tab it asks for confirmation before selling handbook props.
            case "Btn_One_Sell":
                {
                    if (now_tab == PackageNowTab.EQUIPMENTS)
                    {
                        if (!dialog_select_quality.activeSelf)
                        {
                            dialog_select_quality.SetActive(true);
                            GameAppCs.SP.ChangeUICameraMouseEvent(11);
                        }
                    }
                    else if (now_tab == PackageNowTab.HAND_BOOK)
                    {
                        StringBuilder sell_all_propid_sb = new StringBuilder();
                        // Only Config.Type 1 props are gathered; Type 0 materials shown on the
                        // same tab are left out of the sale.
                        foreach (PropVo vo in CacheManager.SP.worldVo.PropMap.Values)
                        {
                            if (vo.Config.Type == 1)
                            {
                                sell_all_propid_sb.Append(vo.id);
                                sell_all_propid_sb.Append(",");
                            }
                        }

                        // The trailing comma is removed only when some id was added; an empty list
                        // closes the dialog and opens no confirmation.
                        if (sell_all_propid_sb.Length != 0)
                        {
                            sell_all_propid_sb.Remove(sell_all_propid_sb.Length - 1, 1);
                        }
                        else
                        {
                            dialog_select_quality.SetActive(false);
                            GameAppCs.SP.ChangeUICameraMouseEvent(10);
                            return;
                        }

                        string localize_str = GameAppCs.SP.GetLocalizeStr();
                        // The confirmation popup gets its data as a list in fixed order: "d", the
                        // user code, the id list, three localized texts and the tag
                        // "Prop_Sell_AllOne".
                        ArrayList data = new ArrayList();
                        data.Add("d");
                        data.Add(CacheManager.SP.userVo.ucode);
                        data.Add(sell_all_propid_sb.ToString());
                        data.Add(CacheManager.languageConfigMap[localize_str + "15369"].Desc);
                        data.Add(CacheManager.languageConfigMap[localize_str + "15041"].Desc);
                        data.Add(CacheManager.languageConfigMap[localize_str + "15038"].Desc);
                        data.Add("Prop_Sell_AllOne");
                        GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, 7, true, data);
                    }
                }
                return;
            case "Btn_One_Sell_Cancel":
                if (dialog_select_quality.activeSelf)
                {
                    dialog_select_quality.SetActive(false);
                    GameAppCs.SP.ChangeUICameraMouseEvent(10);
                }
                return;
            // Each checkbox case flips its "Check" child and returns, so sell OK reads the current
            // state straight from the scene.
            case "1_Checked":
                if (checked_1.transform.FindChild("Check").gameObject.activeSelf)
                {
                    checked_1.transform.FindChild("Check").gameObject.SetActive(false);
                }
                else
                {
                    checked_1.transform.FindChild("Check").gameObject.SetActive(true);
                }
                return;

            case "2_Checked":
                if (checked_2.transform.FindChild("Check").gameObject.activeSelf)
                {
                    checked_2.transform.FindChild("Check").gameObject.SetActive(false);
                }
                else
                {
                    checked_2.transform.FindChild("Check").gameObject.SetActive(true);
                }
                return;

            case "3_Checked":
                if (checked_3.transform.FindChild("Check").gameObject.activeSelf)
                {
                    checked_3.transform.FindChild("Check").gameObject.SetActive(false);
                }
                else
                {
                    checked_3.transform.FindChild("Check").gameObject.SetActive(true);
                }

                return;
            default:
                return;
        }

        // Reached only after a real tab change: buttons, then counts, then the slot fill with the
        // scroll view reset.
        FreshBtnStatus();
        FreshTabNumData();
        DoFreshItems();
    }

    /// <summary>
    /// Opens the detail popup that fits the slot's type code; type 2 and unknown codes do nothing.
    /// </summary>
    private void OnItemClick(GameObject go)
    {
        PageItemCs item = go.GetComponent<PageItemCs>();
        switch (item.Type)
        {
            case 1: // battle dino
                PackagePopDino_BattleCs_New.SetShowData((BattledragonVo)item.Data);
                UI_2DManagerCs.SP.ShowUIByName2(PackagePopDino_BattleCs_New.NAME, true, 10, true);
                break;
            case 0: // trade dino
                PackagePopDino_TradeCs.SetShowData((EcondragonVo)item.Data);
                UI_2DManagerCs.SP.ShowUIByName2(PackagePopDino_TradeCs.NAME, true, 10, true);
                break;
            case 2:
                break;
            case 3: // equipment

                // Hides the PageItemCs UI by name before the equipment popup is shown.
                UI_2DManagerCs.SP.ShowUIByName2(PageItemCs.NAME, false, 1, false);

                EquipVo tmpEquipVo = item.Data as EquipVo;
                // Equipment whose fresh is 0 makes the slot send its equipment fresh request
                // before the popup opens.
                if (tmpEquipVo != null && tmpEquipVo.fresh == 0)
                {
                    item.SendEquipFresh();
                }

                PackagePopEquipmentCs.SetShowData(item.Data as EquipVo);
                UI_2DManagerCs.SP.ShowUIByName2(PackagePopEquipmentCs.NAME, true, 10, true);
                break;
            case 4: // handbook prop
                // For guide 2, a handbook click shows the mask again and moves the guide to
                // clickNo 4.
                if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 2)
                {
                    NewbieGuideManager.Instance.ShowMask();
                    NewbieGuideManager.Instance.nowGuide.clickNo = 4;
                }

                ((PropVo)item.Data).fresh = 0;
                // A handbook prop click sets fresh to 0 locally and reports the prop id to the
                // server before choosing its popup.
                HttpSendManager.SP.SendUpdateProp(((PropVo)item.Data).id);

                // Type 0 materials open the handbook view; anything else on this tab opens the
                // shared prop popup with mode 4.
                if (((PropVo)item.Data).Config.Type == 0)
                {
                    PackageHandbookCs.SetShowDataStatic((PropVo)item.Data);
                    UI_2DManagerCs.SP.ShowUIByName2(PackageHandbookCs.NAME, true, 10, true);
                }
                else
                {
                    PackagePopPropOtherCs.SetShowData((PropVo)item.Data, 4);
                    UI_2DManagerCs.SP.ShowUIByName2(PackagePopPropOtherCs.NAME, true, 10, true);
                }

                break;
            case 5: // other prop
                // Other props report their id, clear fresh and open the same shared prop popup,
                // with mode 5.
                HttpSendManager.SP.SendUpdateProp(((PropVo)item.Data).id);
                ((PropVo)item.Data).fresh = 0;
                PackagePopPropOtherCs.SetShowData((PropVo)item.Data, 5);
                UI_2DManagerCs.SP.ShowUIByName2(PackagePopPropOtherCs.NAME, true, 10, true);
                break;
        }
    }

    /// <summary>
    /// Destroys every slot object and empties the list; a null list is skipped.
    /// </summary>
    private void DestroyItem()
    {
        GameObject tmpObj = null;

        if (loaded_Items != null)
        {
            for (int i = 0; i < loaded_Items.Count; i++)
            {
                tmpObj = loaded_Items[i];
                // DestroyImmediate removes each slot at once, before OnEnable can run again and
                // add a new set under the grid.
                DestroyImmediate(tmpObj);
            }
            loaded_Items.Clear();
        }
    }

    /// <summary>
    /// Returns the num of the first prop whose Config.Code is 5, or 0 when there is none.
    /// </summary>
    public static int HasExplorenumProp()
    {
        PropVo tmpPropVo = CacheManager.SP.worldVo.PropMap.Values.Where(o => o.Config.Code == 5).FirstOrDefault();
        if (tmpPropVo == null)
        {
            return 0;
        }

        return tmpPropVo.num;
    }

    public static void UseExplorenumProp(int useType)
    {
        // The use type is stored before the lookup, so it is set even when no request follows.
        explorenumPropUseType = useType;

        PropVo tmpPropVo = CacheManager.SP.worldVo.PropMap.Values.Where(o => o.Config.Code == 5).FirstOrDefault();
        if (tmpPropVo == null)
        {
            return;
        }

        StringBuilder json_w = new StringBuilder();
        JsonWriter writer = new JsonWriter(json_w);
        string usePropStr = string.Empty;

        writer.WriteObjectStart();
        writer.WritePropertyName("ucode");
        writer.Write(CacheManager.SP.userVo.ucode);

        // Builds {"ucode":…, "propid":"<id>", "count":"1"} with the id as text and posts it to
        // PropAction.useProp, using one unit per call.
        writer.WritePropertyName("propid");
        writer.Write(tmpPropVo.id.ToString());

        writer.WritePropertyName("count");
        writer.Write("1");

        writer.WriteObjectEnd();
        usePropStr = json_w.ToString();

        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "PropAction.useProp", usePropStr, true);
    }
}

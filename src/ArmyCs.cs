/*
 * Shows one battle dragon at a time from a list that is rebuilt from the world cache on every
 * refresh: team dragons by battleorder, then storage dragons by id. ShowDrag is the central
 * refresh. It rebinds the labels, the slots and the grid of unbound equipment, then fires two
 * server requests, and every *_Succeed callback updates the cache and calls it again. Slot i
 * (0-based) holds the equipment whose config type is i+1, and slots at or past slotnum are locked.
 * The dragon page and the equipment page alternate, and the detail panel is hidden on each switch.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// 军队界面：浏览战斗恐龙，查看属性、升品，装备栏（按装备类型1..3）穿脱装备、解锁装备栏
/// </summary>
public class ArmyCs : UIBaiscCs
{
    public static string NAME = "ArmyCs";
    public static ArmyCs Instance;

    //当前恐龙
    public BattledragonVo vo;
    //右侧装备详情（PackagePopEquipmentCs：装备、出售）
    public GameObject rightEqp;
    //装备列表（未穿戴的装备，格子为PageItemCs）
    public UIGrid eqpGrid;
    //恐龙页（属性、装备栏）与装备页（装备列表、详情），交替显示
    public GameObject dragonPage;
    public GameObject equipPage;

    public UILabel dragonName;
    public UILabel levelLabel;
    public UILabel hpLabel;
    public UILabel atkLabel;
    public UILabel defLabel;
    public UILabel speedLabel;
    //升品后预计属性
    public UILabel nextLabel;
    //升品花费
    public UILabel costLabel;
    public GameObject leftBtn;
    public GameObject rightBtn;
    public GameObject upgradeBtn;
    public GameObject bagBtn;
    public GameObject closeBtn;
    //布阵按钮，装备页的返回按钮
    public GameObject arrangeBtn;
    public GameObject eqpCloseBtn;
    //装备栏，下标+1为装备类型（slot_order），子物体"Label"显示装备名，"Lock"为未解锁
    public List<GameObject> slots = new List<GameObject>();

    /// <summary>
    /// Rebuilt by ShowDrag. Index points into it and is clamped there, so it is a valid position
    /// after any refresh that finds dragons.
    /// </summary>
    private List<BattledragonVo> dragons = new List<BattledragonVo>();
    private List<GameObject> eqpItems = new List<GameObject>();
    private int index;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        // Clears the static handle only when it still refers to this object, so destroying a stale
        // copy leaves a newer one registered.
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void Start()
    {
        UIEventListener.Get(leftBtn).onClick = OnClik;
        UIEventListener.Get(rightBtn).onClick = OnClik;
        UIEventListener.Get(upgradeBtn).onClick = OnClik;
        UIEventListener.Get(bagBtn).onClick = OnClik;
        UIEventListener.Get(closeBtn).onClick = OnClik;
        UIEventListener.Get(arrangeBtn).onClick = OnClik;
        UIEventListener.Get(eqpCloseBtn).onClick = OnClik;
        // Every slot shares one handler, which recovers the slot number from the object's position
        // in slots.
        for (int i = 0; i < slots.Count; i++)
        {
            UIEventListener.Get(slots[i]).onClick = OnSlotClik;
        }
    }

    void OnEnable()
    {
        // Each enable starts on the dragon page and refreshes from the cache, so data changed
        // while hidden is picked up.
        ShowEquipPage(false);
        ShowDrag();
    }

    private void ShowEquipPage(bool show)
    {
        // The detail panel is closed on every page switch, so it is never left open across a
        // switch.
        rightEqp.SetActive(false);
        equipPage.SetActive(show);
        dragonPage.SetActive(!show);
    }

    /// <summary>
    /// 刷新恐龙列表、当前恐龙、装备栏和装备列表
    /// </summary>
    public void ShowDrag()
    {
        WorldVo world = CacheManager.SP.worldVo;
        // Team dragons come first in battleorder, then storage dragons by id. For example, team
        // orders 2,1 and storage ids 9,4 give [order1, order2, id4, id9].
        dragons = world.dragonDataMap.Values.OrderBy(o => o.battleorder).Concat(world.pkgdragonDataMap.Values.OrderBy(o => o.battledragonid)).ToList();
        // With no dragons, vo becomes null and nothing else is redrawn. CheckEqp and OnSlotClik
        // then return early on the null vo.
        if (dragons.Count == 0)
        {
            vo = null;
            return;
        }
        // Finds the current dragon again by id in the new list, so its position survives
        // reordering or a replaced object. If it is gone, the first dragon is used.
        if (vo != null)
        {
            int i = dragons.FindIndex(o => o.battledragonid == vo.battledragonid);
            index = i < 0 ? 0 : i;
        }
        // The clamp covers a list that shrank while vo was null. For example, index 5 with 3
        // dragons becomes 2.
        index = Mathf.Clamp(index, 0, dragons.Count - 1);
        vo = dragons[index];
        dragonName.text = vo.Config.dragon_name;
        levelLabel.text = vo.battledragonlevel.ToString();
        hpLabel.text = vo.TotalHP.ToString();
        atkLabel.text = vo.TotalCommonAT.ToString();
        defLabel.text = vo.TotalCommonDF.ToString();
        speedLabel.text = vo.TotalSpeed.ToString();
        nextLabel.text = string.Empty;
        ShowSlots();
        ShowEqpList();
        // Every refresh sends two requests for the current dragon: an upgrade check through
        // HttpSendManager, and EquipAction.showFelement with the body from DragonJson.
        HttpSendManager.SP.SendIsUpdateDragon(vo);
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EquipAction.showFelement", DragonJson(), true, false, string.Empty);
    }

    private string DragonJson()
    {
        // Builds {"ucode": ..., "battledragonid": "..."}, where the id is written as a string.
        // Needs vo to be set, which ShowDrag guarantees before calling it.
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("ucode");
        writer.Write(CacheManager.SP.userVo.ucode);
        writer.WritePropertyName("battledragonid");
        writer.Write(vo.battledragonid.ToString());
        writer.WriteObjectEnd();
        return sb.ToString();
    }

    //当前恐龙身上某类型的装备
    private EquipVo WornEqp(int type)
    {
        // Matches an item both by membership in vo.equips and by config type. If several worn
        // items share a type, the first in weaponsGet wins. Needs a non-null vo.
        return CacheManager.SP.worldVo.weaponsGet.FirstOrDefault(o => vo.equips.Contains(o.equipid) && o.Config.type == type);
    }

    private void ShowSlots()
    {
        for (int i = 0; i < slots.Count; i++)
        {
            // Slot i shows type i+1. For example, slotnum 2 leaves slots 0 and 1 open and locks
            // slot 2 (type 3).
            EquipVo eqp = WornEqp(i + 1);
            slots[i].transform.Find("Lock").gameObject.SetActive(i >= vo.slotnum);
            slots[i].transform.Find("Label").GetComponent<UILabel>().text = eqp == null ? string.Empty : eqp.Config.name;
        }
    }

    //未穿戴的装备
    private void ShowEqpList()
    {
        // Old cells are destroyed and the list is cleared before rebuilding, so repeated refreshes
        // do not stack duplicates.
        for (int i = 0; i < eqpItems.Count; i++)
        {
            Destroy(eqpItems[i]);
        }
        eqpItems.Clear();
        GameObject org = UI_2DManagerCs.SP.uiMap[PageItemCs.NAME].obj as GameObject;
        // Only items with isbind 0 are listed. Eqp_Succeed marks worn items 1, so they drop out of
        // this grid.
        foreach (EquipVo eqp in CacheManager.SP.worldVo.weaponsGet.Where(o => o.isbind == 0))
        {
            GameObject obj = NGUITools.AddChild(eqpGrid.gameObject, org);
            obj.name = "item_" + eqpItems.Count;
            PageItemCs item = obj.GetComponent<PageItemCs>();
            item.Type = 3;
            item.Data = eqp;
            item.InitLoad();
            UIEventListener.Get(obj).onClick = OnEqpClik;
            eqpItems.Add(obj);
        }
        // Lays out all the new children once they have been added.
        eqpGrid.Reposition();
    }

    /// <summary>
    /// 装备类型对应的装备栏序号（1起）；栏位未解锁或已穿同类型装备返回0
    /// </summary>
    public int CheckEqp(int type)
    {
        // Because the slot number equals the type, a usable slot returns the type itself. For
        // example, with slotnum 2: type 2 with nothing worn returns 2, type 3 returns 0, and type
        // 1 with an item already worn returns 0.
        if (vo == null || type > vo.slotnum || WornEqp(type) != null)
        {
            return 0;
        }
        return type;
    }

    private void Replace(BattledragonVo dragon)
    {
        // Writes the new object back into whichever map already holds this id, or into the storage
        // map when neither does. It then makes that dragon current and refreshes.
        WorldVo world = CacheManager.SP.worldVo;
        (world.dragonDataMap.ContainsKey(dragon.battledragonid) ? world.dragonDataMap : world.pkgdragonDataMap)[dragon.battledragonid] = dragon;
        vo = dragon;
        ShowDrag();
    }

    public void Eqp_Succeed(BattledragonVo dragon)
    {
        // Recomputes isbind from the server's dragon. Items it now lists become bound. Items the
        // same dragon, while shown, wore before but no longer lists become unbound. This must run
        // before Replace, which overwrites vo with the new list.
        foreach (EquipVo eqp in CacheManager.SP.worldVo.weaponsGet)
        {
            if (dragon.equips.Contains(eqp.equipid))
            {
                eqp.isbind = 1;
            }
            else if (vo != null && vo.battledragonid == dragon.battledragonid && vo.equips.Contains(eqp.equipid))
            {
                eqp.isbind = 0;
            }
        }
        rightEqp.SetActive(false);
        Replace(dragon);
    }

    public void SellEquip_Succeed(EquipVo equipVo)
    {
        // Removes every item with that equipid, then refreshes so the grid and the slots stop
        // showing it.
        CacheManager.SP.worldVo.weaponsGet.RemoveAll(o => o.equipid == equipVo.equipid);
        rightEqp.SetActive(false);
        HttpSendManager.SP.getRoleExp();
        ShowDrag();
    }

    /// <summary>
    /// 升品后预计属性
    /// </summary>
    public void GetDragonProperty_Succeed(List<BattledragonVo> list)
    {
        // An empty list leaves the preview blank. Otherwise only the first entry is shown, as
        // HP/attack/defence/speed.
        if (list.Count > 0)
        {
            BattledragonVo next = list[0];
            nextLabel.text = next.TotalHP + "/" + next.TotalCommonAT + "/" + next.TotalCommonDF + "/" + next.TotalSpeed;
        }
    }

    /// <summary>
    /// 能否升品：flag大于0可升，gold/diamond为花费
    /// </summary>
    public void IsUpgradeDragon_Succeed(int flag, int gold, int diamond)
    {
        // The button is enabled only when flag is positive. The cost label is filled from gold.
        upgradeBtn.GetComponent<UIButton>().isEnabled = flag > 0;
        costLabel.text = ConvertGoldLabel.GetConvertedGoldStr(gold);
    }

    public void UpgradeDragon_Succeed(JsonData jsonData)
    {
        // Accepts either a bare object or an array whose first element is the dragon. It rebuilds
        // the dragon with Clone and swaps it into the cache.
        JsonData js = jsonData.IsArray ? jsonData[0] : jsonData;
        Replace(BattledragonVo.Clone(js));
        HttpSendManager.SP.getRoleExp();
    }

    public void OnUnlockSlotSucced(JsonData jsonData)
    {
        // The reply is read as [slot number, dragon id]. slotnum only grows, so a stale or
        // duplicate reply with a smaller slot changes nothing. An id not in the current list is
        // ignored, but the refresh still runs.
        int slot = int.Parse(jsonData[0].ToString());
        BattledragonVo dragon = dragons.Find(o => o.battledragonid == int.Parse(jsonData[1].ToString()));
        if (dragon != null && dragon.slotnum < slot)
        {
            dragon.slotnum = slot;
        }
        HttpSendManager.SP.getRoleExp();
        ShowDrag();
    }

    //点装备列表：右侧显示装备详情（穿戴/出售）
    private void OnEqpClik(GameObject obj)
    {
        PackagePopEquipmentCs.SetShowData(obj.GetComponent<PageItemCs>().Data as EquipVo);
        // Deactivating before activating makes Unity run the panel's disable and enable callbacks
        // again, even when it was already open.
        rightEqp.SetActive(false);
        rightEqp.SetActive(true);
    }

    //点装备栏：未解锁的询问解锁，已穿的卸下，空的打开装备列表
    private void OnSlotClik(GameObject obj)
    {
        if (vo == null)
        {
            return;
        }
        // The slot number is the 1-based position in slots, which equals the equipment type.
        int slot = slots.IndexOf(obj) + 1;
        // A locked slot opens the confirmation popup. The list carries "d", the slot, the dragon
        // id, the formatted prompt, two more localized strings and the tag Army_Unlock_EqpBar.
        if (slot > vo.slotnum)
        {
            string lang = GameAppCs.SP.GetLocalizeStr();
            ArrayList al = new ArrayList();
            al.Add("d");
            al.Add(slot);
            al.Add(vo.battledragonid);
            al.Add(string.Format(CacheManager.languageConfigMap[lang + "5610"].Desc, slot));
            al.Add(CacheManager.languageConfigMap[lang + "5181"].Desc);
            al.Add(CacheManager.languageConfigMap[lang + "5182"].Desc);
            al.Add("Army_Unlock_EqpBar");
            GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, 7, true, al);
            return;
        }
        EquipVo eqp = WornEqp(slot);
        if (eqp != null)
        {
            // Sends SendBindEquip for the worn item. Local state changes only when a reply updates
            // the cache.
            HttpSendManager.SP.SendBindEquip(vo.battledragonid, eqp, slot);
        }
        else
        {
            ShowEquipPage(true);
        }
    }

    private void OnClik(GameObject obj)
    {
        if (obj == leftBtn || obj == rightBtn)
        {
            if (dragons.Count > 0)
            {
                // Adds Count-1 for left and 1 for right, modulo Count, so the index wraps. With 4
                // dragons, left from 0 gives 3 and right from 3 gives 0.
                index = (index + (obj == leftBtn ? dragons.Count - 1 : 1)) % dragons.Count;
                vo = dragons[index];
                ShowDrag();
            }
        }
        else if (obj == upgradeBtn)
        {
            if (vo != null)
            {
                HttpSendManager.SP.SendUpdateDragon(vo);
            }
        }
        else if (obj == bagBtn || obj == eqpCloseBtn)
        {
            // Both buttons toggle the page: bag opens it from the dragon page, and the back button
            // closes it.
            ShowEquipPage(!equipPage.activeSelf);
        }
        else if (obj == closeBtn)
        {
            // Close returns to the player's own world and arrange goes to formation. Both hide
            // this screen first.
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
            GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
        }
        else if (obj == arrangeBtn)
        {
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
            GameAppCs.SP.GotoFormation();
        }
    }
}

/*
 * Builds the formation scene from the cached dragon data. Dragons with battleorder 1..9 are placed
 * on the matching slot, and the rest are laid out in a row starting at bagParent; each one gets a
 * cloned item with a click handler. The clicks drive a selection held in chooseObj: select a
 * dragon, then click a slot to move it, another placed dragon to swap the two, or the same placed
 * dragon to make it captain. In normal mode a change is only sent to the server, and the redraw
 * happens later through UpdateBag or WaitCaptain calling SetCap. In survive mode the local survive
 * team is updated and SetCap runs at once.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 布阵场景脚本（物体"Formation"）：背包恐龙放到9个阵位（子物体Pos1..Pos9），阵上恐龙互换位置，
/// 再点一次选中的阵上恐龙设为队长，开始战斗
/// </summary>
public class FormationCs : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only while it still points at this object, so
    /// destroying an older instance does not wipe a newer one.
    /// </summary>
    public static FormationCs Instance;

    //背包恐龙数量
    public UILabel bagCountLable;
    //阵位1..9
    private List<Transform> posList = new List<Transform>();
    /// <summary>
    /// Origin of the bag row: bag dragon i is placed at bagParent.position plus (bagSpace * i, 0,
    /// 0).
    /// </summary>
    public Transform bagParent;
    //恐龙条目模板（子物体"Label"为名字，"Captain"为队长标记）
    public GameObject itemOrg;
    /// <summary>
    /// Example: with 2, the third bag dragon (i = 2) sits 4 units to the right of bagParent.
    /// </summary>
    public float bagSpace = 2f;

    /// <summary>
    /// UpdateFightValue and OnDragonClick skip their UI updates while this is null, but
    /// ChangeFormation needs it to be set.
    /// </summary>
    [HideInInspector]
    public GameObject formationUI;
    //引导指向的空阵位
    [HideInInspector]
    public GameObject guideTargetObj;
    /// <summary>
    /// Set when a bag dragon is selected during the guide; this class only ever sets it to true.
    /// </summary>
    [HideInInspector]
    public bool isChooseObjByGuide = false;
    [HideInInspector]
    public bool isSetTeamByGuide = false;

    /// <summary>
    /// Every item made by CreateObj, kept so delObjs can destroy all of them.
    /// </summary>
    private List<GameObject> objs = new List<GameObject>();
    /// <summary>
    /// The click handlers look up the clicked item here, so every clickable dragon must come from
    /// CreateObj.
    /// </summary>
    private Dictionary<GameObject, BattledragonVo> objVo = new Dictionary<GameObject, BattledragonVo>();
    //生存挑战布阵时的生存队伍条目
    private Dictionary<GameObject, SurviveDragVo> objSurvive = new Dictionary<GameObject, SurviveDragVo>();
    /// <summary>
    /// The item of the bag dragon with the highest Strategy, or null when the bag is empty.
    /// </summary>
    private GameObject bagFirst;
    private GameObject chooseObj;

    void Awake()
    {
        Instance = this;
        // Slots are found by name, so posList[k] is the slot for battleorder k+1.
        for (int i = 1; i <= 9; i++)
        {
            posList.Add(transform.Find("Pos" + i));
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void Start()
    {
        for (int i = 0; i < posList.Count; i++)
        {
            UIEventListener.Get(posList[i].gameObject).onClick = OnPosClick;
        }
        SetCap();
        GameAppCs.SP.Ui2dManager.ShowUIByName2(FormationUICs.NAME, true, 5);
    }

    /// <summary>
    /// 按阵上和背包数据重建全部恐龙
    /// </summary>
    public void SetCap()
    {
        // Old items are destroyed first and the selection and guide target are reset, so nothing
        // keeps pointing at destroyed objects.
        delObjs();
        chooseObj = null;
        guideTargetObj = null;
        if (SurviveManager.SP.survive2Formation)
        {
            SetSurviveCap();
            return;
        }
        foreach (BattledragonVo vo in CacheManager.SP.worldVo.dragonDataMap.Values)
        {
            // Orders outside 1..9, such as 0 for bag dragons, are not put on a slot.
            if (vo.battleorder >= 1 && vo.battleorder <= posList.Count)
            {
                CreateObj(vo, posList[vo.battleorder - 1].position);
            }
        }
        // Picks the first empty slot as the guide target. For example, if orders 1 and 2 are
        // taken, Pos3 is chosen; if all nine are filled, it stays null.
        for (int i = 0; i < posList.Count; i++)
        {
            if (guideTargetObj == null && !CacheManager.SP.worldVo.dragonDataMap.Values.Any(o => o.battleorder == i + 1))
            {
                guideTargetObj = posList[i].gameObject;
            }
        }
        // Sorted by Strategy from high to low, so index 0 is the strongest and becomes bagFirst.
        List<BattledragonVo> bag = CacheManager.SP.worldVo.pkgdragonDataMap.Values.OrderByDescending(o => o.Strategy).ToList();
        bagFirst = null;
        for (int i = 0; i < bag.Count; i++)
        {
            GameObject obj = CreateObj(bag[i], bagParent.position + new Vector3(bagSpace * i, 0, 0));
            if (i == 0)
            {
                bagFirst = obj;
            }
        }
        bagCountLable.text = bag.Count.ToString();
        UpdateFightValue();
    }

    /// <summary>
    /// 生存挑战：列出生存队伍，battleOrder>0的在阵位，其余在背包
    /// </summary>
    private void SetSurviveCap()
    {
        List<SurviveDragVo> bag = SurviveManager.SP.formmatrixbbackUp;
        foreach (SurviveDragVo vo in SurviveManager.SP.upDragList)
        {
            // A battleOrder above 0 means a slot. Otherwise the dragon's index in the backup list
            // sets its bag place, so index 2 gives bagParent + (2 * bagSpace, 0, 0).
            Vector3 pos = vo.battleOrder > 0 ? posList[vo.battleOrder - 1].position : bagParent.position + new Vector3(bagSpace * bag.IndexOf(vo), 0, 0);
            // Wraps the survive data in a BattledragonVo so that CreateObj and the click handlers
            // work the same way; the order is clamped to at least 0, so unplaced dragons read as
            // bag dragons.
            BattledragonVo dragon = new BattledragonVo { battledragonid = vo.battledragonid, battledragoncode = vo.battledragoncode, battleorder = Mathf.Max(vo.battleOrder, 0), Strategy = vo.strategy, Config = CacheManager.battleDragonConfigMap[vo.battledragoncode] };
            objSurvive[CreateObj(dragon, pos)] = vo;
        }
        bagCountLable.text = bag.Count.ToString();
        UpdateFightValue();
    }

    //生存队伍换位：发给服务器，本地队伍同步（战斗回包按battleOrder取血量）
    private void SetSurviveOrder(GameObject obj, int order)
    {
        SurviveDragVo vo = objSurvive[obj];
        HttpSendManager.SP.SendSurvivesetTeamOrder(vo.surviveBattleId, order);
        // The local order changes right away, and the dragon moves from the backup list into
        // formmatrixList, which UpdateFightValue sums in survive mode.
        vo.battleOrder = order;
        SurviveManager.SP.formmatrixbbackUp.Remove(vo);
        // The Contains check stops duplicates when an already placed dragon is moved again.
        if (!SurviveManager.SP.formmatrixList.Contains(vo))
        {
            SurviveManager.SP.formmatrixList.Add(vo);
        }
    }

    //放置单个恐龙后
    public void UpdateBag()
    {
        if (NewbieGuideManager.Instance.isGuide)
        {
            isSetTeamByGuide = true;
        }
        SetCap();
    }

    private GameObject CreateObj(BattledragonVo vo, Vector3 pos)
    {
        GameObject obj = (GameObject)Instantiate(itemOrg);
        obj.SetActive(true);
        obj.name = "dragon" + vo.battledragonid;
        obj.transform.position = pos;
        obj.transform.Find("Label").GetComponent<UILabel>().text = vo.Config.dragon_name;
        obj.transform.Find("Captain").gameObject.SetActive(vo.leader == 1);
        UIEventListener.Get(obj).onClick = OnDragonClick;
        objs.Add(obj);
        objVo[obj] = vo;
        return obj;
    }

    public void delObjs()
    {
        for (int i = 0; i < objs.Count; i++)
        {
            Destroy(objs[i]);
        }
        objs.Clear();
        objVo.Clear();
        objSurvive.Clear();
    }

    public GameObject GetBagFirstObj()
    {
        return bagFirst;
    }

    public void UpdateFightValue()
    {
        if (formationUI != null)
        {
            // The fight value is the sum of Strategy over formmatrixList in survive mode, or over
            // dragonDataMap otherwise; dragons with 120 and 80 give 200.
            int value = SurviveManager.SP.survive2Formation ? SurviveManager.SP.formmatrixList.Sum(o => o.strategy) : CacheManager.SP.worldVo.dragonDataMap.Values.Sum(o => o.Strategy);
            formationUI.GetComponent<FormationUICs>().ShowFightValue(value.ToString());
        }
    }

    private void OnDragonClick(GameObject obj)
    {
        BattledragonVo vo = objVo[obj];
        // A second click on the already selected placed dragon makes it captain; this is not
        // available in survive mode.
        if (chooseObj == obj && vo.battleorder > 0 && !SurviveManager.SP.survive2Formation)
        {
            //设为队长，回复后刷新
            HttpSendManager.SP.SendSetCaptain(vo.battledragonid);
            chooseObj = null;
            StartCoroutine(WaitCaptain(vo.battledragonid));
            return;
        }
        if (chooseObj != null && chooseObj != obj && objVo[chooseObj].battleorder > 0 && vo.battleorder > 0)
        {
            //阵上两只恐龙互换
            BattledragonVo a = objVo[chooseObj];
            if (SurviveManager.SP.survive2Formation)
            {
                // SetSurviveOrder changes only the survive records and not a.battleorder, so the
                // second call still gets the first dragon's old order. Dragons at 2 and 5 end up
                // at 5 and 2.
                SetSurviveOrder(chooseObj, vo.battleorder);
                SetSurviveOrder(obj, a.battleorder);
                SetCap();
                return;
            }
            // Normal mode sends both new positions in one request, and nothing is redrawn here.
            HttpSendManager.SP.SendsetTeamOrder_At_Pos(a.battledragonid, vo.battleorder, vo.battledragonid, a.battleorder);
            chooseObj = null;
            return;
        }
        // Any other click only changes the selection. This covers clicking a bag dragon, or
        // clicking a second dragon when the two are not both placed.
        chooseObj = obj;
        if (NewbieGuideManager.Instance.isGuide && vo.battleorder == 0)
        {
            isChooseObjByGuide = true;
        }
        if (formationUI != null)
        {
            formationUI.GetComponent<FormationUICs>().ShowChooseObjData(vo.Config.dragon_name, vo.Strategy.ToString());
        }
    }

    private IEnumerator WaitCaptain(int id)
    {
        Dictionary<int, BattledragonVo> map = CacheManager.SP.worldVo.dragonDataMap;
        // Checks once per frame and calls SetCap only once the cache holds this id with leader 1.
        while (!map.ContainsKey(id) || map[id].leader != 1)
        {
            yield return null;
        }
        SetCap();
    }

    private void OnPosClick(GameObject obj)
    {
        if (chooseObj == null)
        {
            return;
        }
        BattledragonVo vo = objVo[chooseObj];
        // IndexOf gives 0..8, so order is 1..9.
        int order = posList.IndexOf(obj.transform) + 1;
        if (SurviveManager.SP.survive2Formation)
        {
            SetSurviveOrder(chooseObj, order);
            SetCap();
            return;
        }
        // A placed dragon is moved with the at-pos request, with the partner fields set to zero; a
        // bag dragon is added with SendsetTeamOrder.
        if (vo.battleorder > 0)
        {
            HttpSendManager.SP.SendsetTeamOrder_At_Pos(vo.battledragonid, order, 0, 0);
        }
        else
        {
            HttpSendManager.SP.SendsetTeamOrder(vo.battledragonid, order);
        }
        chooseObj = null;
    }

    /// <summary>
    /// true：切到战斗布局（战斗按钮），false：编辑布局
    /// </summary>
    public IEnumerator ChangeFormation(bool isCombat)
    {
        chooseObj = null;
        yield return StartCoroutine(formationUI.GetComponent<FormationUICs>().ShowUI(isCombat, 0.3f));
    }

    /// <summary>
    /// 布阵后直接开始当前副本战斗
    /// </summary>
    public void StartGame()
    {
        // The items are destroyed before the battle request. httpCmd must hold the progress,
        // instanceid, carbonopen and guancode keys, or the dictionary indexer throws.
        delObjs();
        FightManager.SP.fromState = 2;
        Dictionary<string, int> cmd = FightManager.SP.httpCmd;
        HttpSendManager.SP.SendStartBattle(cmd["progress"], cmd["instanceid"], cmd["carbonopen"], cmd["guancode"]);
    }
}

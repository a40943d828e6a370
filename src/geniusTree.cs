/*
 * Drives a two-tab talent tree screen. On enable it binds click handlers, copies the player's
 * saved talents from CacheManager.SP.userVo into fixed node widgets, derives the available skill
 * points from the battle level, and highlights the nodes and connecting roads that can be unlocked
 * now. Clicking a node stores it as the current selection (ShitObj, listindex, index) and opens a
 * popup; the public setgiftText then spends one point on that selection and records its position
 * in hitpos. Save turns hitpos into TalentVo entries on GeniusData.SP.upchange and builds an
 * UpdateTalPro with the spent count, while cancel and setOrgState rebuild everything from the
 * cached talents. Each node's progress exists only as the "current/max" text of its label, and
 * every count and limit check parses that text back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Debug = UnityEngine.Debug;

using LitJson;

public class geniusTree : UIBaiscCs
{
    /// <summary>
    /// Button and view references. SetListen, setBtn, setviewShow and localset dereference these
    /// directly, so they must be assigned, in the inspector or by FindIni, before OnEnable runs.
    /// </summary>
    public GameObject close;
    public GameObject save;
    public GameObject cancle;
    public GameObject reset;
    public GameObject tradeBtn;
    public GameObject battBtn;
    public GameObject tradeView;
    public GameObject BattleView;
    /// <summary>
    /// Shows the unspent points as a bare integer. setDownBtn, OnClik, set1 and set2 all int.Parse
    /// this text, so it must never hold anything but digits.
    /// </summary>
    public UILabel skillpoint;

    /// <summary>
    /// Standalone nodes and node chains. Each widget's label holds its progress as "current/max",
    /// and the counting, saving and spending methods read progress back from that text. test1 to
    /// test4 must hold 5, 7, 4 and 2 entries, because setlistListen indexes them with those fixed
    /// bounds.
    /// </summary>
    public LevelItem item5;
    public List<LevelItem> test1;
    public List<LevelItem> test2;
    public List<LevelItem> test3;
    public List<LesItem> test4;
    /// <summary>
    /// Road segments between chain nodes, one list per chain (Findlist builds 4, 6, 3 and 1
    /// entries). roadIndexlight lights a leading run of a list.
    /// </summary>
    public List<roadnode> t1;
    public List<roadnode> t2;
    public List<roadnode> t3;
    public List<roadnode> t4;
    public LesItem les1;
    public LesItem les2;
    /// <summary>
    /// Four level markers; shadeact shows or hides the child Image sprite of each one.
    /// </summary>
    public List<GameObject> lev;
    public LupItem lup1;
    public LupItem lup2;

    /// <summary>
    /// Battle level. OnEnable overwrites it from userVo, and every unlock threshold (5, 8, 10, 15,
    /// 20) is compared against it.
    /// </summary>
    public int level;
    /// <summary>
    /// Sums of current points across the trade nodes and across the battle nodes, recounted from
    /// the labels. They gate the later test2 and test3 nodes.
    /// </summary>
    public int TradeAllCount;
    public int BattleAllCount;

    /// <summary>
    /// Positions of nodes that hold points, either loaded from userVo or raised in this session.
    /// Standalone widgets use listIndex -1 with index -1 to -5 for lup1, lup2, les1, les2 and
    /// item5; chain nodes use listIndex 1 to 4 for test1 to test4 plus their position in that list.
    /// Caculate maps each entry back to a talent name.
    /// </summary>
    private List<IndexVo> hitpos = new List<IndexVo>();
    /// <summary>
    /// Localisation key prefix, read once when the component is constructed. OnClik uses it to look
    /// up node descriptions.
    /// </summary>
    string beg = GameAppCs.SP.GetLocalizeStr();
    int counter = 1;

    /// <summary>
    /// Current selection written by OnClik and read by setgiftText: the node widget and its hitpos
    /// coordinates. Both coordinates stay -1 until a node is clicked.
    /// </summary>
    protected object ShitObj;
    int listindex = -1;
    int index = -1;

    /// <summary>
    /// Total points granted by the level, set by setDigrees. Save uses it to work out how many
    /// points have been spent.
    /// </summary>
    private int leveget;
    /// <summary>
    /// Points shown after the last load or save. Save and cancel are enabled only while the label
    /// is below this value, and close asks for confirmation while the label differs from it.
    /// </summary>
    private int orgskillPoint;
    /// <summary>
    /// Points spent, computed on save as leveget minus the label value and passed to UpdateTalPro.
    /// </summary>
    private int usepoint;

    /// <summary>
    /// Screen name that OnClik passes to Ui2dManager when hiding this UI.
    /// </summary>
    public static string NAME = "geniusTree";
    /// <summary>
    /// Copies each saved talent from userVo into its fixed widget by talent name, calls StartIni on
    /// that widget and appends the widget's position to hitpos. The mapping from name to widget
    /// here must match Caculate exactly. Talent names not listed are ignored. This method does not
    /// clear hitpos, so the reload paths (setOrgState, backTobegin) clear it first through Reset.
    /// </summary>
    void getListValues()
    {
        // With an empty talent list, every widget keeps its current state and nothing is added to
        // hitpos.
        if (CacheManager.SP.userVo.talents.Count > 0)
        {
            for (int i = 0; i < CacheManager.SP.userVo.talents.Count; i++)
            {
                // Names are compared with exact string equality, so each talent matches at most
                // one branch, and any difference in case or spacing matches none.
                if (CacheManager.SP.userVo.talents[i].talentname == "econ_1")
                {
                    les1.Data = CacheManager.SP.userVo.talents[i];
                    les1.StartIni();
                    IndexVo vo = new IndexVo();
                    // Standalone nodes are recorded with listIndex -1 and their own negative
                    // index; les1 uses -3.
                    vo.index = -3;
                    vo.listIndex = -1;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "econ_2")
                {
                    test1[0].Data = CacheManager.SP.userVo.talents[i];
                    test1[0].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 0;
                    vo.listIndex = 1;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "econ_3")
                {
                    test2[0].Data = CacheManager.SP.userVo.talents[i];
                    test2[0].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 0;
                    vo.listIndex = 2;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "econ_4")
                {
                    test1[1].Data = CacheManager.SP.userVo.talents[i];
                    test1[1].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 1;
                    vo.listIndex = 1;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "econ_5")
                {
                    test2[1].Data = CacheManager.SP.userVo.talents[i];
                    test2[1].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 1;
                    vo.listIndex = 2;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "econ_6")
                {
                    test1[2].Data = CacheManager.SP.userVo.talents[i];
                    test1[2].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 2;
                    vo.listIndex = 1;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "econ_7")
                {
                    test2[2].Data = CacheManager.SP.userVo.talents[i];
                    test2[2].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 2;
                    vo.listIndex = 2;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "econ_8")
                {
                    test1[3].Data = CacheManager.SP.userVo.talents[i];
                    test1[3].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 3;
                    vo.listIndex = 1;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "econ_9")
                {
                    test1[4].Data = CacheManager.SP.userVo.talents[i];
                    test1[4].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 4;
                    vo.listIndex = 1;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "econ_10")
                {
                    test2[3].Data = CacheManager.SP.userVo.talents[i];
                    test2[3].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 3;
                    vo.listIndex = 2;
                    hitpos.Add(vo);
                }
                // test2 slots 4, 5 and 6 take econ_13, econ_12 and econ_11, in that descending
                // order. Caculate uses the same mapping.
                if (CacheManager.SP.userVo.talents[i].talentname == "econ_13")
                {
                    test2[4].Data = CacheManager.SP.userVo.talents[i];
                    test2[4].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 4;
                    vo.listIndex = 2;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "econ_12")
                {
                    test2[5].Data = CacheManager.SP.userVo.talents[i];
                    test2[5].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 5;
                    vo.listIndex = 2;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "econ_11")
                {
                    test2[6].Data = CacheManager.SP.userVo.talents[i];
                    test2[6].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 6;
                    vo.listIndex = 2;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "battle_1")
                {
                    test3[0].Data = CacheManager.SP.userVo.talents[i];
                    test3[0].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 0;
                    vo.listIndex = 3;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "battle_2")
                {
                    // item5 is the standalone battle node coded as index -5.
                    item5.Data = CacheManager.SP.userVo.talents[i];
                    item5.StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = -5;
                    vo.listIndex = -1;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "battle_3")
                {
                    lup1.Data = CacheManager.SP.userVo.talents[i];
                    lup1.StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = -1;
                    vo.listIndex = -1;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "battle_4")
                {
                    lup2.Data = CacheManager.SP.userVo.talents[i];
                    lup2.StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = -2;
                    vo.listIndex = -1;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "battle_5")
                {
                    test3[1].Data = CacheManager.SP.userVo.talents[i];
                    test3[1].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 1;
                    vo.listIndex = 3;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "battle_6")
                {
                    test4[0].Data = CacheManager.SP.userVo.talents[i];
                    test4[0].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 0;
                    vo.listIndex = 4;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "battle_7")
                {
                    test3[2].Data = CacheManager.SP.userVo.talents[i];
                    test3[2].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 2;
                    vo.listIndex = 3;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "battle_8")
                {
                    test3[3].Data = CacheManager.SP.userVo.talents[i];
                    test3[3].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 3;
                    vo.listIndex = 3;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "battle_9")
                {
                    les2.Data = CacheManager.SP.userVo.talents[i];
                    les2.StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = -4;
                    vo.listIndex = -1;
                    hitpos.Add(vo);
                }
                if (CacheManager.SP.userVo.talents[i].talentname == "battle_10")
                {
                    test4[1].Data = CacheManager.SP.userVo.talents[i];
                    test4[1].StartIni();
                    IndexVo vo = new IndexVo();
                    vo.index = 1;
                    vo.listIndex = 4;
                    hitpos.Add(vo);
                }
            }
        }
    }

    void Start()
    {

    }
    /// <summary>
    /// Runs each time the screen is shown. Ini binds listeners, fills the nodes and computes an
    /// outline before level is refreshed, so that outline uses the previous level. The level
    /// assignment followed by setDigrees and setOrgState (Reset, reload, outline) then brings
    /// everything in line with the current Battlelevel. The guide coroutine starts last and waits
    /// 0.1 s before placing its touch area.
    /// </summary>
    void OnEnable()
    {
        Ini();
        localset();
        setviewShow();
        level = CacheManager.SP.userVo.Battlelevel;
        setshade(level);
        setDigrees(level);
        setOrgState();

        StartCoroutine(genuisTreeGuid());
    }

    /// <summary>
    /// Maps the battle level to the number of lit level markers through shadeact. Worked cases: 5
    /// gives -1 (none lit), 7 or 10 gives 0 (first marker), 12 gives 1, 15 gives 2, and 20 or more
    /// gives 3. Level 10 matches the second branch first, so it lights only the first marker.
    /// </summary>
    void setshade(int le)
    {
        if (le <= 5)
            shadeact(-1);
        else if (le > 5 && le <= 10)
            shadeact(0);
        else if (le >= 10 && le < 15)
            shadeact(1);
        else if (le >= 15 && le < 20)
            shadeact(2);
        else if (le >= 20)
            shadeact(3);
    }

    /// <summary>
    /// Sets marker i's Image alpha to 1 when i is at most k and to 0 otherwise. So k = -1 hides
    /// every marker and k = 3 shows all four.
    /// </summary>
    void shadeact(int k)
    {
        for (int i = 0; i < lev.Count; i++)
        {
            UISprite flog = lev[i].transform.Find("Image").GetComponent<UISprite>();
            if (i <= k)
                flog.alpha = 1;
            else flog.alpha = 0;
        }
    }

    /// <summary>
    /// Derives the points the level grants. Below level 5 there are none; from level 5 the grant is
    /// one point plus one per two further levels, using integer division. Example: level 12 gives
    /// (12 - 5) / 2 + 1 = 4, so leveget is 4 and setpoints then subtracts the points already used.
    /// Below level 5 the label and orgskillPoint become 0 while leveget becomes 1. The method ends
    /// by refreshing the button states against the new baseline.
    /// </summary>
    void setDigrees(int l)
    {
        if ((l - 5) < 0)
        {
            skillpoint.text = "0";
            leveget = 1;
            orgskillPoint = 0;
        }
        else
        {
            int valu = (l - 5) / 2 + 1;
            leveget = valu;
            setpoints(valu);
        }
        setDownBtn();
    }

    /// <summary>
    /// Subtracts the points already spent (userVo.usepoint) from the grant and makes the result
    /// both the label and the baseline. Example: a grant of 4 with 1 used shows 3. When more points
    /// are recorded as used than granted, neither the label nor orgskillPoint changes.
    /// </summary>
    void setpoints(int l)
    {
        int u = CacheManager.SP.userVo.usepoint;
        if (u <= l)
        {
            l -= u;
            skillpoint.text = l.ToString();
            orgskillPoint = l;
        }
    }

    /// <summary>
    /// Binds click handlers, loads saved talents and computes unlock highlights, in that order,
    /// because the outline reads the labels that getListValues fills.
    /// </summary>
    void Ini()
    {
        SetListen();
        getListValues();
        showCouldOutLine();
    }

    /// <summary>
    /// Every lookup uses a fixed hierarchy path. When a path is absent, transform.Find returns null
    /// and the member access that follows throws.
    /// </summary>
    void FindIni()//获取所有界面按钮对象
    {
        close = transform.Find("close").gameObject;
        save = transform.Find("save").gameObject;
        cancle = transform.Find("cancle").gameObject;
        reset = transform.Find("reset").gameObject;
        skillpoint = transform.Find("skillpoint").GetComponent<UILabel>();
        item5 = transform.Find("views/battle/leveItem").GetComponent<LevelItem>();
        lup1 = transform.Find("views/battle/lineup").GetComponent<LupItem>();
        lup2 = transform.Find("views/battle/lineup1").GetComponent<LupItem>();
        les1 = transform.Find("views/trade/lesItem1").GetComponent<LesItem>();
        les2 = transform.Find("views/battle/lesItem2").GetComponent<LesItem>();
        tradeBtn = transform.Find("TabtradBtn").gameObject;
        battBtn = transform.Find("TabbattBtn").gameObject;
        tradeView = transform.Find("views/trade").gameObject;
        BattleView = transform.Find("views/battle").gameObject;
        // Findlist appends to the existing lists rather than replacing their contents.
        Findlist();
    }

    /// <summary>
    /// Enables save and cancel, both the collider and the sprite, only when points have been spent
    /// since the baseline; for example, baseline 3 with label 1 enables them. The reset button's
    /// appearance depends only on whether the player owns a prop whose config code is 173. Its
    /// collider is not touched, so it stays clickable and OnClik handles the case where the prop is
    /// missing.
    /// </summary>
    void setDownBtn()
    {
        int sk = int.Parse(skillpoint.text);
        if (sk < orgskillPoint)
        {
            save.GetComponent<BoxCollider>().enabled = true;
            cancle.GetComponent<BoxCollider>().enabled = true;
            setBtn(save.gameObject, true);
            setBtn(cancle.gameObject, true);
        }
        else
        {
            save.GetComponent<BoxCollider>().enabled = false;
            cancle.GetComponent<BoxCollider>().enabled = false;
            setBtn(save.gameObject, false);
            setBtn(cancle.gameObject, false);
        }
        PropVo prop = CacheManager.SP.worldVo.PropMap.Values.Where(p => p.Config.Code == 173).FirstOrDefault();
        if (prop != null)
        {
            setBtn(reset, true);
        }
        else
        {
            setBtn(reset, false);
        }
    }

    /// <summary>
    /// Swaps both background sprites between the enabled and disabled skins. This changes
    /// appearance only; clickability is set separately through the colliders.
    /// </summary>
    void setBtn(GameObject obj, bool en)
    {
        UISprite Background = obj.transform.Find("Background").GetComponent<UISprite>();
        UISprite Background_1 = obj.transform.Find("Background_1").GetComponent<UISprite>();
        if (en)
        {
            Background.spriteName = "public_01_011";
            Background_1.spriteName = "public_01_011";
        }
        else
        {
            Background.spriteName = "HY_01_004";
            Background_1.spriteName = "HY_01_004";
        }
    }

    /// <summary>
    /// Discards unsaved changes and rebuilds from the cached talents. Reset clears hitpos, points
    /// and node values, getListValues re-applies the saved talents, and the outline is recomputed
    /// from the refreshed labels.
    /// </summary>
    public void setOrgState()
    {
        Reset();
        getListValues();
        showCouldOutLine();
    }

    /// <summary>
    /// Fills the lists from fixed child paths. The count in each loop defines the tree shape that
    /// every other method indexes into. Child names are built by concatenation: for example, test2
    /// entry 0 is leveItem01 and the single t4 road is road11.
    /// </summary>
    void Findlist()
    {
        for (int i = 1; i < 5; i++)
        {
            lev.Add(transform.Find("Outline/talentLV" + i).gameObject);
        }
        for (int i = 0; i < 5; i++)
        {
            test1.Add(transform.Find("views/trade/test1/leveItem" + (i + 1)).GetComponent<LevelItem>());
        }
        for (int i = 0; i < 7; i++)
        {
            test2.Add(transform.Find("views/trade/test2/leveItem0" + (i + 1)).GetComponent<LevelItem>());
        }
        for (int i = 0; i < 4; i++)
        {
            test3.Add(transform.Find("views/battle/test3/leveItem00" + (i + 1)).GetComponent<LevelItem>());
        }
        for (int i = 0; i < 2; i++)
        {
            test4.Add(transform.Find("views/battle/test4/lesItem0" + (i + 1)).GetComponent<LesItem>());
        }
        for (int i = 0; i < 4; i++)
        {
            t1.Add(transform.Find("views/trade/t1/road0" + (i + 1)).GetComponent<roadnode>());
        }
        for (int i = 0; i < 6; i++)
        {
            t2.Add(transform.Find("views/trade/t2/road00" + (i + 1)).GetComponent<roadnode>());
        }
        for (int i = 0; i < 3; i++)
        {
            t3.Add(transform.Find("views/battle/t3/road" + (i + 1)).GetComponent<roadnode>());
        }
        for (int i = 0; i < 1; i++)
        {
            t4.Add(transform.Find("views/battle/t4/road1" + (i + 1)).GetComponent<roadnode>());
        }
    }

    /// <summary>
    /// Routes every interactive widget to the single OnClik handler, which tells widgets apart by
    /// reference. Each line assigns onClick instead of adding to it, so a repeated OnEnable
    /// replaces the handler rather than stacking a second one.
    /// </summary>
    void SetListen()
    {
        UIEventListener.Get(close.gameObject).onClick = OnClik;
        UIEventListener.Get(save.gameObject).onClick = OnClik;
        UIEventListener.Get(cancle.gameObject).onClick = OnClik;
        UIEventListener.Get(reset.gameObject).onClick = OnClik;
        UIEventListener.Get(lup1.gameObject).onClick = OnClik;
        UIEventListener.Get(lup2.gameObject).onClick = OnClik;
        UIEventListener.Get(les1.gameObject).onClick = OnClik;
        UIEventListener.Get(les2.gameObject).onClick = OnClik;
        UIEventListener.Get(item5.gameObject).onClick = OnClik;
        UIEventListener.Get(tradeBtn.gameObject).onClick = OnClik;
        UIEventListener.Get(battBtn.gameObject).onClick = OnClik;
        setlistListen();
    }
    /// <summary>
    /// Uses the fixed bounds 5, 7, 4 and 2, so the lists must already hold at least that many
    /// entries or the indexer throws.
    /// </summary>
    void setlistListen()
    {
        for (int i = 0; i < 5; i++)
        {
            UIEventListener.Get(test1[i].gameObject).onClick = OnClik;
        }
        for (int i = 0; i < 7; i++)
        {
            UIEventListener.Get(test2[i].gameObject).onClick = OnClik;
        }
        for (int i = 0; i < 4; i++)
        {
            UIEventListener.Get(test3[i].gameObject).onClick = OnClik;
        }
        for (int i = 0; i < 2; i++)
        {
            UIEventListener.Get(test4[i].gameObject).onClick = OnClik;
        }
    }

    /// <summary>
    /// Sums the current values of les1 and of every test1 and test2 node by parsing the text before
    /// '/'. Example: les1 at "1/3", test1 labels totalling 3 and test2 labels totalling 2 give 6. A
    /// label that does not start with an integer makes int.Parse throw.
    /// </summary>
    int CountTradeAllPoint()
    {
        int count = 0;
        string[] strles1 = les1.label.text.Split('/');
        int numles1 = int.Parse(strles1[0]);
        count = numles1;
        for (int i = 0; i < test1.Count; i++)
        {
            string[] str = test1[i].label.text.Split('/');
            int num = int.Parse(str[0]);
            count += num;
        }
        for (int i = 0; i < test2.Count; i++)
        {
            string[] str = test2[i].label.text.Split('/');
            int num = int.Parse(str[0]);
            count += num;
        }
        return count;
    }

    /// <summary>
    /// Computes the same sum for the battle side: les2, lup1, lup2, item5 and every test3 and test4
    /// node. showCouldOutLine and OnClik use this total to gate test3 nodes 1 to 3.
    /// </summary>
    int CountBattleAllPoint()
    {
        int count = 0;
        string[] strles2 = les2.label.text.Split('/');
        string[] strlup1 = lup1.label.text.Split('/');
        string[] strlup2 = lup2.label.text.Split('/');
        string[] stritem5 = item5.label.text.Split('/');
        int numles2 = int.Parse(strles2[0]);
        int numlup1 = int.Parse(strlup1[0]);
        int numlup2 = int.Parse(strlup2[0]);
        int numitem5 = int.Parse(stritem5[0]);
        count = numles2 + numlup1 + numlup2 + numitem5;

        for (int i = 0; i < test3.Count; i++)
        {
            string[] str = test3[i].label.text.Split('/');
            int num = int.Parse(str[0]);
            count += num;
        }
        for (int i = 0; i < test4.Count; i++)
        {
            string[] str = test4[i].label.text.Split('/');
            int num = int.Parse(str[0]);
            count += num;
        }
        return count;
    }

    /// <summary>
    /// Turns each hitpos entry into a TalentVo that carries the node's current value and its talent
    /// name, appended to GeniusData.SP.upchange. hitpos holds both loaded and newly raised nodes,
    /// so saved talents are written again alongside new ones. An entry whose listIndex and index
    /// pair matches no branch is skipped.
    /// </summary>
    void Caculate()
    {
        for (int i = 0; i < hitpos.Count; i++)
        {
            IndexVo vo = hitpos[i];
            // listIndex -1 marks the five standalone widgets, and the negative index selects which
            // one.
            if (vo.listIndex == -1)
            {
                if (vo.index == -1)
                {
                    string[] str = lup1.label.text.Split('/');
                    backdataAdd(str[0], "battle_3");
                }
                else if (vo.index == -2)
                {
                    string[] str = lup2.label.text.Split('/');
                    backdataAdd(str[0], "battle_4");
                }
                else if (vo.index == -3)
                {
                    string[] str = les1.label.text.Split('/');
                    backdataAdd(str[0], "econ_1");
                }
                else if (vo.index == -4)
                {
                    string[] str = les2.label.text.Split('/');
                    backdataAdd(str[0], "battle_9");
                }
                else if (vo.index == -5)
                {
                    string[] str = item5.label.text.Split('/');
                    backdataAdd(str[0], "battle_2");
                }
            }
            else if (vo.listIndex == 1)
            {
                if (vo.index == 0)
                {
                    string[] str = test1[0].label.text.Split('/');
                    backdataAdd(str[0], "econ_2");
                }
                else if (vo.index == 1)
                {
                    string[] str = test1[1].label.text.Split('/');
                    backdataAdd(str[0], "econ_4");
                }
                else if (vo.index == 2)
                {
                    string[] str = test1[2].label.text.Split('/');
                    backdataAdd(str[0], "econ_6");
                }
                else if (vo.index == 3)
                {
                    string[] str = test1[3].label.text.Split('/');
                    backdataAdd(str[0], "econ_8");
                }
                else if (vo.index == 4)
                {
                    string[] str = test1[4].label.text.Split('/');
                    backdataAdd(str[0], "econ_9");
                }
            }
            else if (vo.listIndex == 2)
            {
                if (vo.index == 0)
                {
                    string[] str = test2[0].label.text.Split('/');
                    backdataAdd(str[0], "econ_3");
                }
                else if (vo.index == 1)
                {
                    string[] str = test2[1].label.text.Split('/');
                    backdataAdd(str[0], "econ_5");
                }
                else if (vo.index == 2)
                {
                    string[] str = test2[2].label.text.Split('/');
                    backdataAdd(str[0], "econ_7");
                }
                else if (vo.index == 3)
                {
                    string[] str = test2[3].label.text.Split('/');
                    backdataAdd(str[0], "econ_10");
                }
                else if (vo.index == 4)
                {
                    string[] str = test2[4].label.text.Split('/');
                    backdataAdd(str[0], "econ_13");
                }
                else if (vo.index == 5)
                {
                    string[] str = test2[5].label.text.Split('/');
                    backdataAdd(str[0], "econ_12");
                }
                else if (vo.index == 6)
                {
                    string[] str = test2[6].label.text.Split('/');
                    backdataAdd(str[0], "econ_11");
                }
            }
            else if (vo.listIndex == 3)
            {
                if (vo.index == 0)
                {
                    string[] str = test3[0].label.text.Split('/');
                    backdataAdd(str[0], "battle_1");
                }
                else if (vo.index == 1)
                {
                    string[] str = test3[1].label.text.Split('/');
                    backdataAdd(str[0], "battle_5");
                }
                else if (vo.index == 2)
                {
                    string[] str = test3[2].label.text.Split('/');
                    backdataAdd(str[0], "battle_7");
                }
                else if (vo.index == 3)
                {
                    string[] str = test3[3].label.text.Split('/');
                    backdataAdd(str[0], "battle_8");
                }
            }
            else if (vo.listIndex == 4)
            {
                if (vo.index == 0)
                {
                    string[] str = test4[0].label.text.Split('/');
                    backdataAdd(str[0], "battle_6");
                }
                else if (vo.index == 1)
                {
                    string[] str = test4[1].label.text.Split('/');
                    backdataAdd(str[0], "battle_10");
                }
            }
        }
    }

    /// <summary>
    /// Appends one TalentVo to the upchange list held on the GeniusData singleton. num is the
    /// trimmed value text exactly as it was split from the label.
    /// </summary>
    private void backdataAdd(string div, string talentname)
    {
        TalentVo talvo = new TalentVo();
        talvo.num = div.Trim().ToString();
        talvo.talentname = talentname.Trim().ToString();
        GeniusData.SP.upchange.Add(talvo);
    }

    /// <summary>
    /// Clears the session: forgets hitpos, recomputes points and baseline from level, empties the
    /// pending upchange list, then zeroes every node through setsub. It does not reload saved
    /// talents; its callers follow it with getListValues.
    /// </summary>
    public void Reset()
    {
        hitpos.Clear();
        setDigrees(level);
        GeniusData.SP.upchange.Clear();
        setsub();
    }

    /// <summary>
    /// Calls setValue(false) on every node, zeroes both totals and refreshes the outline, which
    /// then reflects the cleared labels.
    /// </summary>
    void setsub()
    {
        les1.setValue(false);
        les2.setValue(false);
        item5.setValue(false);
        lup1.setValue(false);
        lup2.setValue(false);
        for (int i = 0; i < test1.Count; i++)
        {
            test1[i].setValue(false);
        }
        for (int i = 0; i < test2.Count; i++)
        {
            test2[i].setValue(false);
        }
        for (int i = 0; i < test3.Count; i++)
        {
            test3[i].setValue(false);
        }
        for (int i = 0; i < test4.Count; i++)
        {
            test4[i].setValue(false);
        }
        BattleAllCount = 0;
        TradeAllCount = 0;
        showCouldOutLine();
    }

    /// <summary>
    /// Returns every road segment of all four chains to state -1, so that showCouldOutLine can
    /// light only the prefixes that are currently unlocked.
    /// </summary>
    void Reset_roadline()
    {
        roadIni(t1);
        roadIni(t2);
        roadIni(t3);
        roadIni(t4);
    }

    void roadIni(List<roadnode> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].StartIni(-1);
        }
    }

    /// <summary>
    /// Sets every node to showNeeds(-1), so that showCouldOutLine can mark only the currently
    /// unlockable nodes with 1.
    /// </summary>
    void Reset_Icons()
    {
        les1.showNeeds(-1);
        les2.showNeeds(-1);
        item5.showNeeds(-1);
        lup1.showNeeds(-1);
        lup2.showNeeds(-1);
        for (int i = 0; i < test1.Count; i++)
        {
            test1[i].showNeeds(-1);
        }
        for (int i = 0; i < test2.Count; i++)
        {
            test2[i].showNeeds(-1);
        }
        for (int i = 0; i < test3.Count; i++)
        {
            test3[i].showNeeds(-1);
        }
        for (int i = 0; i < test4.Count; i++)
        {
            test4[i].showNeeds(-1);
        }
    }

    /// <summary>
    /// Recomputes which nodes are unlockable. It clears all marks and roads, recounts the trade and
    /// battle totals, then marks each node whose level tier, total threshold and full-predecessor
    /// conditions hold. Standalone nodes need only a level: item5 at 5, les1 at 8, lup1 and lup2 at
    /// 10, and les2 at 15.
    /// </summary>
    public void showCouldOutLine()
    {
        Reset_Icons();
        Reset_roadline();
        TradeAllCount = CountTradeAllPoint();
        BattleAllCount = CountBattleAllPoint();

        if (level >= 8)
        {
            les1.showNeeds(1);
        }

        if (level >= 5)
        {
            item5.showNeeds(1);
        }

        if (level >= 10)
        {
            lup1.showNeeds(1);
            lup2.showNeeds(1);
        }

        if (level >= 15)
        {
            les2.showNeeds(1);
        }
        // test1 chain: nodes 0 to 2 open at level 10 and nodes 3 and 4 at level 15. Every node
        // after the first also needs its predecessor full. Unlocking node i lights roads 0 to i -
        // 1.
        for (int i = 0; i < test1.Count; i++)
        {
            if (i < 3 && level >= 10)
            {
                if (i == 0)
                {
                    test1[i].showNeeds(1);
                    roadIndexlight(t1, 0);
                }
                else
                {
                    if (test1[i - 1].getIsFull())
                    {
                        test1[i].showNeeds(1);
                        roadIndexlight(t1, i);
                    }
                }
            }
            // i > 2 covers nodes 3 and 4; node 3 checks that test1[2] is full.
            if (i > 2 && level >= 15 && test1[i - 1].getIsFull())
            {
                test1[i].showNeeds(1);
                roadIndexlight(t1, i);
            }
        }
        // test2 node i needs TradeAllCount of at least i + 3; for example, node 4 needs 7. Nodes 0
        // to 2 need level 10, node 3 needs level 15 and nodes 4 to 6 need level 20. Every node
        // except node 0 also needs the previous node full.
        for (int i = 0; i < test2.Count; i++)
        {
            if (level >= 10)
            {
                if (i == 0 && TradeAllCount >= 3)
                {
                    test2[i].showNeeds(1);
                    roadIndexlight(t2, i);
                }

                if (i == 1 && TradeAllCount >= 4 && test2[i - 1].getIsFull())
                {
                    test2[i].showNeeds(1);
                    roadIndexlight(t2, i);
                }

                if (i == 2 && TradeAllCount >= 5 && test2[i - 1].getIsFull())
                {
                    test2[i].showNeeds(1);
                    roadIndexlight(t2, i);
                }
            }
            if (level >= 15)
            {
                if (i == 3 && TradeAllCount >= 6 && test2[i - 1].getIsFull())
                {
                    test2[i].showNeeds(1);
                    roadIndexlight(t2, i);
                }
            }

            if (level >= 20)
            {
                if (i == 4 && TradeAllCount >= 7 && test2[i - 1].getIsFull())
                {
                    test2[i].showNeeds(1);
                    roadIndexlight(t2, i);
                }
                if (i == 5 && TradeAllCount >= 8 && test2[i - 1].getIsFull())
                {
                    test2[i].showNeeds(1);
                    roadIndexlight(t2, i);
                }
                if (i == 6 && TradeAllCount >= 9 && test2[i - 1].getIsFull())
                {
                    test2[i].showNeeds(1);
                    roadIndexlight(t2, i);
                }
            }
        }

        // test3: node 0 opens at level 5. Nodes 1 and 2 open at level 10 with BattleAllCount of at
        // least 3 and 5, and node 3 opens at level 15 with at least 6. Each node after the first
        // also needs its predecessor full.
        for (int i = 0; i < test3.Count; i++)
        {
            if (level >= 5)
            {
                if (i < 1)
                {
                    test3[i].showNeeds(1);
                    roadIndexlight(t3, 0);
                }
            }

            if (level >= 10)
            {
                if (i == 1 && BattleAllCount >= 3 && test3[i - 1].getIsFull())
                {
                    test3[i].showNeeds(1);
                    roadIndexlight(t3, i);
                }
                if (i == 2 && BattleAllCount >= 5 && test3[i - 1].getIsFull())
                {
                    test3[i].showNeeds(1);
                    roadIndexlight(t3, i);
                }
            }
            if (level >= 15)
            {
                if (i == 3 && BattleAllCount >= 6 && test3[i - 1].getIsFull())
                {
                    test3[i].showNeeds(1);
                    roadIndexlight(t3, i);
                }
            }
        }
        // test4: node 0 opens at level 10, and node 1 opens at level 20 once node 0 is full. At
        // level 20 the second block marks node 0 again, which has the same effect as the first
        // block.
        for (int i = 0; i < test4.Count; i++)
        {
            if (level >= 10 && i == 0)
            {
                test4[i].showNeeds(1);
                roadIndexlight(t4, 0);
            }

            if (level >= 20)
            {
                if (i == 0)
                {
                    test4[i].showNeeds(1);
                    roadIndexlight(t4, 0);
                }
                else
                {
                    if (i == 1 && test4[i - 1].getIsFull())
                    {
                        test4[i].showNeeds(1);
                        roadIndexlight(t4, i);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lights every road whose index is below ind, so ind 0 lights none and ind 3 lights roads 0, 1
    /// and 2. This method only lights roads; Reset_roadline dims them beforehand.
    /// </summary>
    void roadIndexlight(List<roadnode> roadList, int ind)
    {
        for (int i = 0; i < roadList.Count; i++)
        {
            if (i < ind)
                roadList[i].StartIni(1);
        }
    }

    /// <summary>
    /// Fills the static captions with localized text, looked up in languageConfigMap as the
    /// localize prefix followed by a fixed key.
    /// </summary>
    void localset()
    {
        string head = GameAppCs.SP.GetLocalizeStr();
        UILabel Label_1 = transform.Find("Outline/Label_1").GetComponent<UILabel>();
        UILabel Label_2 = transform.Find("Outline/Label_2").GetComponent<UILabel>();
        UILabel Label_3 = transform.Find("Outline/Label_3").GetComponent<UILabel>();
        UILabel Label_4 = transform.Find("Outline/Label_4").GetComponent<UILabel>();
        UILabel Label_point = transform.Find("Outline/Label_point").GetComponent<UILabel>();
        UILabel label_save = save.transform.Find("Label").GetComponent<UILabel>();
        UILabel label_cancle = cancle.transform.Find("Label").GetComponent<UILabel>();
        UILabel label_reset = reset.transform.Find("Label").GetComponent<UILabel>();
        UILabel label_battle = battBtn.transform.Find("Label").GetComponent<UILabel>();
        UILabel label_trade = tradeBtn.transform.Find("Label").GetComponent<UILabel>();
        Label_1.text = CacheManager.languageConfigMap[head + "5173"].Desc;
        Label_2.text = CacheManager.languageConfigMap[head + "5174"].Desc;
        Label_3.text = CacheManager.languageConfigMap[head + "5175"].Desc;
        Label_4.text = CacheManager.languageConfigMap[head + "5176"].Desc;
        Label_point.text = CacheManager.languageConfigMap[head + "5172"].Desc;
        label_save.text = CacheManager.languageConfigMap[head + "10121"].Desc;
        label_cancle.text = CacheManager.languageConfigMap[head + "5178"].Desc;
        label_reset.text = CacheManager.languageConfigMap[head + "5179"].Desc;
        label_battle.text = CacheManager.languageConfigMap[head + "5398"].Desc;
        label_trade.text = CacheManager.languageConfigMap[head + "5177"].Desc;
    }

    /// <summary>
    /// Switches the first header caption between the trade text (true) and the battle text (false)
    /// when the tab changes.
    /// </summary>
    void setLabel(bool en)
    {
        string head = GameAppCs.SP.GetLocalizeStr();
        UILabel Label_1 = transform.Find("Outline/Label_1").GetComponent<UILabel>();
        if (en)
        {
            Label_1.text = CacheManager.languageConfigMap[head + "5173"].Desc;
        }
        else
        {
            Label_1.text = CacheManager.languageConfigMap[head + "5454"].Desc;
        }
    }

    /// <summary>
    /// Builds the argument list for the popForForma popup: a leading "d", two action slots, the
    /// content text, the confirm and cancel captions, and a tag naming the context. Mode "r" fills
    /// the action slots with a behavior name and a one-property JSON object holding the player's
    /// ucode. Mode "p" places the node description from detail in front of a confirm text. Mode
    /// "leave" asks whether to leave with unsaved points.
    /// </summary>
    void showPop(string str, string detail)
    {
        ArrayList list = new ArrayList();
        string hear = GameAppCs.SP.GetLocalizeStr();

        if (str == "r")
        {
            list.Add("d");
            list.Add("BehaviorAction.resettalenttree");
            string strjson = string.Empty;
            StringBuilder sb = new StringBuilder();
            JsonWriter writer = new JsonWriter(sb);
            writer.WriteObjectStart();
            writer.WritePropertyName("ucode");
            writer.Write(CacheManager.SP.userVo.ucode);
            writer.WriteObjectEnd();
            strjson = sb.ToString();
            list.Add(strjson);
            string name = CacheManager.languageConfigMap[hear + "5448"].Desc;
            PropConfig p = CacheManager.propConfigMap[173];
            string k = CacheManager.languageConfigMap[hear + "5180"].Desc;
            // The content joins three strings directly: a leading text, the name of prop 173 and a
            // trailing text.
            name = name + p.name + k;
            string use = CacheManager.languageConfigMap[hear + "5181"].Desc;
            string canle = CacheManager.languageConfigMap[hear + "5182"].Desc;
            list.Add(name);//content
            list.Add(use);
            list.Add(canle);
            list.Add("talent_R");
        }
        else if (str == "p")
        {
            list.Add("d");
            list.Add(null);
            list.Add(null);
            string q = CacheManager.languageConfigMap[hear + "5183"].Desc;
            // detail is the clicked node's description; it goes in front of the localized
            // question, separated by a comma.
            q = detail + ", " + q;
            string use = CacheManager.languageConfigMap[hear + "5184"].Desc;
            string canle = CacheManager.languageConfigMap[hear + "5182"].Desc;
            list.Add(q);//content
            list.Add(use);
            list.Add(canle);
            list.Add("talent_Add");
        }
        else if (str == "leave")
        {
            list.Add("d");
            list.Add(null);
            list.Add(null);
            string q = CacheManager.languageConfigMap[hear + "5502"].Desc;
            string use = CacheManager.languageConfigMap[hear + "5181"].Desc;
            string canle = CacheManager.languageConfigMap[hear + "5182"].Desc;
            list.Add(q);//content
            list.Add(use);
            list.Add(canle);
            list.Add("talent_leave");
        }

        GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, 7, true, list);
    }

    /// <summary>
    /// Cancel path: clears everything through Reset, then re-applies the saved talents. The outline
    /// computed inside Reset reflects the cleared labels; OnClik's final showCouldOutLine refreshes
    /// it after the reload.
    /// </summary>
    public void backTobegin()
    {
        Reset();
        getListValues();
    }

    /// <summary>
    /// k 0 shows the trade view and any other value shows the battle view. The active tab gets the
    /// highlighted sprite and full label alpha, and the other tab gets alpha 0.6.
    /// </summary>
    void setviewShow(int k = 0)
    {
        UISprite Background = tradeBtn.transform.Find("Background").GetComponent<UISprite>();
        UISprite Background_1 = battBtn.transform.Find("Background").GetComponent<UISprite>();
        UILabel l1 = tradeBtn.transform.Find("Label").GetComponent<UILabel>();
        UILabel l2 = battBtn.transform.Find("Label").GetComponent<UILabel>();
        if (k == 0)
        {
            tradeView.SetActive(true);
            BattleView.SetActive(false);
            Background.spriteName = "public_01_007";
            Background_1.spriteName = "public_01_006";
            l1.alpha = 1;
            l2.alpha = 0.6f;
        }
        else
        {
            tradeView.SetActive(false);
            BattleView.SetActive(true);
            Background.spriteName = "public_01_006";
            Background_1.spriteName = "public_01_007";
            l1.alpha = 0.6f;
            l2.alpha = 1;
        }
    }

    /// <summary>
    /// Waits 0.1 seconds and then acts only while newbie guide 12 or 13 is running. It hides the
    /// guide mask, sets the guide's step number (2 for guide 12, 14 for guide 13) and points the
    /// touch area at the battle tab button.
    /// </summary>
    IEnumerator genuisTreeGuid()
    {
        yield return new WaitForSeconds(0.1f);
        if (NewbieGuideManager.Instance.isGuide)
        {
            if (NewbieGuideManager.Instance.newbieGuideID == 12 || NewbieGuideManager.Instance.newbieGuideID == 13)
            {
                NewbieGuideManager.Instance.HideMask();
                if (NewbieGuideManager.Instance.newbieGuideID == 13)
                {
                    NewbieGuideManager.Instance.nowGuide.clickNo = 14;
                }
                else if (NewbieGuideManager.Instance.newbieGuideID == 12)
                {
                    NewbieGuideManager.Instance.nowGuide.clickNo = 2;
                }
                NewbieGuideManager.Instance.SetTouchArea(battBtn.transform.position,new Vector2(300f, 100f), NewbieGuideManager.PostionType.UIPosition, true);
            }
        }
    }

    /// <summary>
    /// Single click handler for every widget. It first parses the current points into sk, refreshes
    /// the buttons and outline and recounts the totals, so every branch below sees up-to-date
    /// totals. Buttons are handled in an if/else chain, and node clicks then go through loops that
    /// compare by reference. A node click never spends points itself: it stores the selection, sets
    /// cacheMem.isFull to whether the node may be raised now, and opens the "p" popup with the
    /// node's description.
    /// </summary>
    void OnClik(GameObject obj)
    {

        // Read before any refresh and used as the points figure in every branch below.
        int sk = int.Parse(skillpoint.text);
        setDownBtn();
        showCouldOutLine();
        TradeAllCount = CountTradeAllPoint();
        BattleAllCount = CountBattleAllPoint();
        if (obj == close.gameObject)
        {
            // Unsaved spending, where the label differs from the baseline, opens a confirmation
            // popup instead of closing.
            if (orgskillPoint != sk)
            {
                showPop("leave", string.Empty);
                return;
            }
            else
            {
                // With no pending changes, the screen hides, any running guide 12 or 13 moves on,
                // and the player returns to the world view.
                GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 12)
                {
                    NewbieGuideManager.Instance.ShowMask();
                    TaskManager.SP.needGoStep = true;
                }
                else if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 13)
                {
                    NewbieGuideManager.Instance.ShowMask();

                    // Guide 13 picks its next step from cached world state, checked in this order:
                    // a battle dragon with code 123, IsDinoUnLock for "5" with "c" (then whether
                    // dnaNums[0] reaches 2000), and a product with code 11. When none match,
                    // TaskManager is flagged to open directly.
                    if (CacheManager.SP.worldVo.pkgdragonDataMap.Values.Where(p => p.battledragoncode == 123).FirstOrDefault() != null)
                    {
                        NewbieGuide_13.Instance.NextReturnWord();
                    }
                    else if (PackagePopPropOtherCs.IsDinoUnLock(5 + string.Empty, "c"))
                    {
                        if (CacheManager.SP.dnaNums[0] >= 2000)
                        {
                            NewbieGuide_13.Instance.NextReturnWord2();
                        }
                        else
                        {
                            TaskManager.SP.needOpenDirect = true;
                        }
                    }
                    else if (CacheManager.SP.worldVo.productMap.Values.Where(p => p.Code == 11).FirstOrDefault() != null)
                    {
                        NewbieGuide_13.Instance.StartQuest();
                    }
                    else
                    {
                        TaskManager.SP.needOpenDirect = true;
                    }
                }
                GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
                return;
            }

        }
        else if (obj == save.gameObject)
        {
            // Saving makes the current label the new baseline first, so setDownBtn disables save
            // and cancel straight away.
            orgskillPoint = int.Parse(skillpoint.text);
            setDownBtn();
            // Caculate appends to upchange without clearing it; only Reset and the reset-button
            // branch empty that list.
            Caculate();

            if (GeniusData.SP.upchange.Count > 0)
            {
                // usepoint counts every point spent at this level, not only this session's:
                // leveget 4 with 1 point left gives 3. The count is passed to UpdateTalPro as a
                // string.
                usepoint = leveget - int.Parse(skillpoint.text.Trim().ToString());
                UpdateTalPro updata = new UpdateTalPro(usepoint.ToString());

                // During guide 12 or 13, the next guide step points at the close button, using
                // step 6 or 18.
                if (NewbieGuideManager.Instance.isGuide)
                {
                    if (NewbieGuideManager.Instance.newbieGuideID == 12 || NewbieGuideManager.Instance.newbieGuideID == 13)
                    {
                        if (NewbieGuideManager.Instance.newbieGuideID == 13)
                        {
                            NewbieGuideManager.Instance.nowGuide.clickNo = 18;
                        }
                        else if (NewbieGuideManager.Instance.newbieGuideID == 12)
                        {
                            NewbieGuideManager.Instance.nowGuide.clickNo = 6;
                        }
                        NewbieGuideManager.Instance.SetTouchArea(close.transform.position, new Vector2(108f, 108f), NewbieGuideManager.PostionType.UIPosition, true);
                    }
                }
            }

        }
        else if (obj == cancle.gameObject)
        {
            // Cancel discards unsaved points and reloads the saved talents.
            backTobegin();
        }
        else if (obj == reset.gameObject)
        {

            // Resetting the tree needs a prop whose config code is 173. If one is owned, pending
            // changes are dropped and the "r" confirmation opens; otherwise a single message names
            // the missing prop.
            PropVo prop = CacheManager.SP.worldVo.PropMap.Values.Where(p => p.Config.Code == 173).FirstOrDefault();
            if (prop != null)
            {
                GeniusData.SP.upchange.Clear();
                showPop("r", null);
            }
            else
            {
                string hear = GameAppCs.SP.GetLocalizeStr();
                PropConfig p = CacheManager.propConfigMap[173];
                string k = CacheManager.languageConfigMap[hear + "5447"].Desc;
                k = k + " " + p.name;
                HttpSendManager.SP.SinglePop(k);
            }
        }
        else if (obj == tradeBtn)
        {
            // The tab buttons switch the visible view and the header caption together.
            setviewShow(0);
            setLabel(true);
        }
        else if (obj == battBtn)
        {
            setviewShow(1);
            setLabel(false);

            // In guide 12 the guide points at item5 until it is full and then at close (steps 3
            // and 6). In guide 13 it does the same with test3[0] (steps 15 and 18).
            if (NewbieGuideManager.Instance.isGuide)
            {
                if (NewbieGuideManager.Instance.newbieGuideID == 12 || NewbieGuideManager.Instance.newbieGuideID == 13)
                {
                    if (NewbieGuideManager.Instance.newbieGuideID == 12)
                    {
                        if (item5.getIsFull())
                        {
                            NewbieGuideManager.Instance.nowGuide.clickNo = 6;
                            NewbieGuideManager.Instance.SetTouchArea(close.transform.position, new Vector2(108f, 108f), NewbieGuideManager.PostionType.UIPosition, true);
                        }
                        else
                        {
                            NewbieGuideManager.Instance.nowGuide.clickNo = 3;
                            NewbieGuideManager.Instance.SetTouchArea(item5.transform.position, new Vector2(220f, 220f), NewbieGuideManager.PostionType.UIPosition, true);
                        }
                    }
                    else
                    {
                        if (test3[0].getIsFull())
                        {
                            NewbieGuideManager.Instance.nowGuide.clickNo = 18;
                            NewbieGuideManager.Instance.SetTouchArea(close.transform.position, new Vector2(108f, 108f), NewbieGuideManager.PostionType.UIPosition, true);
                        }
                        else
                        {
                            if (NewbieGuideManager.Instance.newbieGuideID == 13)
                            {
                                NewbieGuideManager.Instance.nowGuide.clickNo = 15;
                            }
                            NewbieGuideManager.Instance.SetTouchArea(test3[0].transform.position, new Vector2(220f, 220f), NewbieGuideManager.PostionType.UIPosition, true);
                        }
                    }
                }
            }
        }
        else if (obj == lup1.gameObject)
        {
            // Standalone nodes record listindex -1 and their fixed negative index, matching the
            // coding used by hitpos and Caculate.
            ShitObj = lup1;
            listindex = -1;
            index = -1;
            lup1.SetoutLine(true);
            // Both arms open the same popup; they differ only in the isFull flag left in cacheMem.
            if (level >= 10)
            {
                cacheMem.isFull = true;
                // beg is the localize prefix captured at construction, and each node has a fixed
                // description key.
                string j = CacheManager.languageConfigMap[beg + "5386"].Desc;
                showPop("p", j);
            }
            else
            {
                cacheMem.isFull = false;
                string j = CacheManager.languageConfigMap[beg + "5386"].Desc;
                showPop("p", j);
            }
        }
        else if (obj == lup2.gameObject)
        {
            ShitObj = lup2;
            listindex = -1;
            index = -2;
            lup2.SetoutLine(true);
            if (level >= 10 && sk > 0)
            {
                cacheMem.isFull = true;
                string j = CacheManager.languageConfigMap[beg + "5387"].Desc;
                showPop("p", j);
            }
            else
            {
                cacheMem.isFull = false;
                string j = CacheManager.languageConfigMap[beg + "5387"].Desc;
                showPop("p", j);
            }
        }
        else if (obj == les1.gameObject)
        {
            ShitObj = les1;
            listindex = -1;
            index = -3;
            les1.SetoutLine(true);
            if (level >= 8 && sk > 0)
            {
                cacheMem.isFull = true;
                string j = CacheManager.languageConfigMap[beg + "5368"].Desc;
                showPop("p", j);
            }
            else
            {
                cacheMem.isFull = false;
                string j = CacheManager.languageConfigMap[beg + "5368"].Desc;
                showPop("p", j);
            }
        }
        else if (obj == les2.gameObject)
        {
            ShitObj = les2;
            listindex = -1;
            index = -4;
            les2.SetoutLine(true);
            if (level >= 15 && sk > 0)
            {
                cacheMem.isFull = true;
                string j = CacheManager.languageConfigMap[beg + "5390"].Desc;
                showPop("p", j);
            }
            else
            {
                cacheMem.isFull = false;
                string j = CacheManager.languageConfigMap[beg + "5390"].Desc;
                showPop("p", j);
            }
        }
        else if (obj == item5.gameObject)
        {
            ShitObj = item5;
            listindex = -1;
            index = -5;
            item5.SetoutLine(true);
            if (level >= 5 && sk > 0)
            {
                cacheMem.isFull = true;
                string j = CacheManager.languageConfigMap[beg + "5385"].Desc;
                showPop("p", j);
            }
            else
            {
                cacheMem.isFull = false;
                string j = CacheManager.languageConfigMap[beg + "5385"].Desc;
                showPop("p", j);
            }
        }

        // test1 nodes 0 to 2 need level 10 and nodes 3 and 4 need level 15. Their description keys
        // are 5369 + i, so node 4 uses 5373.
        for (int i = 0; i < test1.Count; i++)
        {

            if (obj == test1[i].gameObject && i < 3)
            {
                ShitObj = test1[i];
                listindex = 1;
                index = i;
                test1[i].SetoutLine(true);
                if (level >= 10 && sk > 0)
                {
                    cacheMem.isFull = true;
                    string j = CacheManager.languageConfigMap[beg + (5369 + i).ToString()].Desc;
                    showPop("p", j);
                }
                else
                {
                    cacheMem.isFull = false;
                    string j = CacheManager.languageConfigMap[beg + (5369 + i).ToString()].Desc;
                    showPop("p", j);
                }
            }

            if (obj == test1[i].gameObject && i >= 3)
            {
                ShitObj = test1[i];
                listindex = 1;
                index = i;
                test1[i].SetoutLine(true);
                if (level >= 15 && sk > 0)
                {
                    cacheMem.isFull = true;
                    string j = CacheManager.languageConfigMap[beg + (5369 + i).ToString()].Desc;
                    showPop("p", j);
                }
                else
                {
                    cacheMem.isFull = false;
                    string j = CacheManager.languageConfigMap[beg + (5369 + i).ToString()].Desc;
                    showPop("p", j);
                }
            }
        }

        // test2 node i may be raised when TradeAllCount is at least i + 3, its level tier is met
        // and points remain. These conditions mirror showCouldOutLine without the predecessor
        // check; set2 applies that check when the point is actually spent.
        for (int i = 0; i < test2.Count; i++)
        {
            if (obj == test2[i].gameObject && i == 0)
            {
                ShitObj = test2[i];
                listindex = 2;
                index = i;
                test2[i].SetoutLine(true);
                if (TradeAllCount >= 3 && level >= 10 && sk > 0)
                {
                    cacheMem.isFull = true;
                    string j = CacheManager.languageConfigMap[beg + "5374"].Desc;
                    showPop("p", j);
                }
                else
                {
                    cacheMem.isFull = false;
                    string j = CacheManager.languageConfigMap[beg + "5374"].Desc;
                    showPop("p", j);
                }
            }


            if (obj == test2[i].gameObject && i == 1)
            {
                ShitObj = test2[i];
                listindex = 2;
                index = i;
                test2[i].SetoutLine(true);
                if (TradeAllCount >= 4 && level >= 10 && sk > 0)
                {
                    cacheMem.isFull = true;
                    string j = CacheManager.languageConfigMap[beg + "5375"].Desc;
                    showPop("p", j);
                }
                else
                {
                    cacheMem.isFull = false;
                    string j = CacheManager.languageConfigMap[beg + "5375"].Desc;
                    showPop("p", j);
                }
            }


            if (obj == test2[i].gameObject && i == 2)
            {
                ShitObj = test2[i];
                listindex = 2;
                index = i;
                test2[i].SetoutLine(true);
                if (TradeAllCount >= 5 && level >= 10 && sk > 0)
                {
                    cacheMem.isFull = true;
                    string j = CacheManager.languageConfigMap[beg + "5376"].Desc;
                    showPop("p", j);
                }
                else
                {
                    cacheMem.isFull = false;
                    string j = CacheManager.languageConfigMap[beg + "5376"].Desc;
                    showPop("p", j);
                }
            }


            if (obj == test2[i].gameObject && i == 3)
            {
                ShitObj = test2[i];
                listindex = 2;
                index = i;
                test2[i].SetoutLine(true);
                if (TradeAllCount >= 6 && level >= 15 && sk > 0)
                {
                    cacheMem.isFull = true;
                    string j = CacheManager.languageConfigMap[beg + "5377"].Desc;
                    showPop("p", j);
                }
                else
                {
                    cacheMem.isFull = false;
                    string j = CacheManager.languageConfigMap[beg + "5377"].Desc;
                    showPop("p", j);
                }
            }

            if (obj == test2[i].gameObject && i == 4)
            {
                ShitObj = test2[i];
                listindex = 2;
                index = i;
                test2[i].SetoutLine(true);
                if (TradeAllCount >= 7 && level >= 20 && sk > 0)
                {
                    cacheMem.isFull = true;
                    string j = CacheManager.languageConfigMap[beg + "5378"].Desc;
                    showPop("p", j);
                }
                else
                {
                    cacheMem.isFull = false;
                    string j = CacheManager.languageConfigMap[beg + "5378"].Desc;
                    showPop("p", j);
                }
            }

            if (obj == test2[i].gameObject && i == 5)
            {
                ShitObj = test2[i];
                listindex = 2;
                index = i;
                test2[i].SetoutLine(true);
                if (TradeAllCount >= 8 && level >= 20 && sk > 0)
                {
                    cacheMem.isFull = true;
                    string j = CacheManager.languageConfigMap[beg + "5379"].Desc;
                    showPop("p", j);
                }
                else
                {
                    cacheMem.isFull = false;
                    string j = CacheManager.languageConfigMap[beg + "5379"].Desc;
                    showPop("p", j);
                }
            }

            if (obj == test2[i].gameObject && i == 6)
            {
                ShitObj = test2[i];
                listindex = 2;
                index = i;
                test2[i].SetoutLine(true);
                if (TradeAllCount >= 9 && level >= 20 && sk > 0)
                {
                    cacheMem.isFull = true;
                    string j = CacheManager.languageConfigMap[beg + "5380"].Desc;
                    showPop("p", j);
                }
                else
                {
                    cacheMem.isFull = false;
                    string j = CacheManager.languageConfigMap[beg + "5380"].Desc;
                    showPop("p", j);
                }
            }
        }

        // The test3 conditions follow showCouldOutLine's thresholds: node 0 at level 5, and nodes
        // 1 to 3 with battle totals of 3, 5 and 6.
        for (int i = 0; i < test3.Count; i++)
        {
            if (obj == test3[i].gameObject && i < 1)
            {
                ShitObj = test3[i];
                listindex = 3;
                index = i;
                test3[i].SetoutLine(true);
                if (level >= 5 && sk > 0)
                {
                    cacheMem.isFull = true;
                    string j = CacheManager.languageConfigMap[beg + "5381"].Desc;
                    showPop("p", j);
                }
                else
                {
                    cacheMem.isFull = false;
                    string j = CacheManager.languageConfigMap[beg + "5381"].Desc;
                    showPop("p", j);
                }
            }

            if (obj == test3[i].gameObject && i == 1)
            {
                ShitObj = test3[i];
                listindex = 3;
                index = i;
                test3[i].SetoutLine(true);
                if (level >= 10 && BattleAllCount >= 3 && sk > 0)
                {
                    cacheMem.isFull = true;
                    string j = CacheManager.languageConfigMap[beg + "5382"].Desc;
                    showPop("p", j);
                }
                else
                {
                    cacheMem.isFull = false;
                    string j = CacheManager.languageConfigMap[beg + "5382"].Desc;
                    showPop("p", j);
                }
            }

            if (obj == test3[i].gameObject && i == 2)
            {
                ShitObj = test3[i];
                listindex = 3;
                index = i;
                test3[i].SetoutLine(true);
                if (level >= 10 && BattleAllCount >= 5 && sk > 0)
                {
                    cacheMem.isFull = true;
                    string j = CacheManager.languageConfigMap[beg + "5383"].Desc;
                    showPop("p", j);
                }
                else
                {
                    cacheMem.isFull = false;
                    string j = CacheManager.languageConfigMap[beg + "5383"].Desc;
                    showPop("p", j);
                }
            }

            if (obj == test3[i].gameObject && i == 3)
            {
                ShitObj = test3[i];
                listindex = 3;
                index = i;
                test3[i].SetoutLine(true);
                if (level >= 15 && BattleAllCount >= 6 && sk > 0)
                {
                    cacheMem.isFull = true;
                    string j = CacheManager.languageConfigMap[beg + "5384"].Desc;
                    showPop("p", j);
                }
                else
                {
                    cacheMem.isFull = false;
                    string j = CacheManager.languageConfigMap[beg + "5384"].Desc;
                    showPop("p", j);
                }
            }
        }
        // The test4 node 0 branch runs only from level 10. Node 1 needs level 20 and uses key 5388
        // + 1 = 5389.
        for (int i = 0; i < test4.Count; i++)
        {
            if (level >= 10 && obj == test4[i].gameObject && i < 1)
            {
                ShitObj = test4[i];
                listindex = 4;
                index = i;
                test4[i].SetoutLine(true);
                if (level >= 10 && sk > 0)
                {
                    cacheMem.isFull = true;
                    string j = CacheManager.languageConfigMap[beg + "5388"].Desc;
                    showPop("p", j);
                }
                else
                {
                    cacheMem.isFull = false;
                    string j = CacheManager.languageConfigMap[beg + "5388"].Desc;
                    showPop("p", j);
                }
            }

            if (obj == test4[i].gameObject && i >= 1)
            {
                ShitObj = test4[i];
                listindex = 4;
                index = i;
                test4[i].SetoutLine(true);
                if (level >= 20 && sk > 0)
                {
                    cacheMem.isFull = true;
                    string j = CacheManager.languageConfigMap[beg + (5388 + i).ToString()].Desc;
                    showPop("p", j);
                }
                else
                {
                    cacheMem.isFull = false;
                    string j = CacheManager.languageConfigMap[beg + (5388 + i).ToString()].Desc;
                    showPop("p", j);
                }
            }
        }

        // Recomputes the highlights after whichever branch ran; for cancel, this is the call that
        // reflects the reloaded talents.
        showCouldOutLine();
    }


    /// <summary>
    /// Spends one point on the node last selected in OnClik. Standalone nodes (listindex -1 with a
    /// negative index) go straight to set1; chain nodes go to set2, which applies the predecessor
    /// rule. Afterwards the highlights and button states are recomputed, so save and cancel become
    /// active once the label drops below the baseline.
    /// </summary>
    public void setgiftText()
    {
        if (index < 0 && listindex == -1)
        {
            set1();
        }
        else
        {
            set2();
        }
        showCouldOutLine();
        setDownBtn();
    }

    /// <summary>
    /// Raises the selected node by one when at least one point remains and the node is below its
    /// maximum, and adds its position to hitpos when Contains finds no equal entry. The node's type
    /// is found with as-casts; a UnityEngine.Object converts to true only when it is a live,
    /// non-null object. Example: label "2/5" with 3 points becomes "3/5" with 2 points left.
    /// </summary>
    void set1()
    {
        int valu = int.Parse(skillpoint.text.Trim().ToString());

        if (ShitObj as LesItem)
        {

            string[] str = (ShitObj as LesItem).label.text.Trim().Split('/');

            int value = int.Parse(str[0]);
            int total = int.Parse(str[1]);
            if (valu > 0 && value < total)
            {
                IndexVo vo = new IndexVo();
                vo.index = index;
                vo.listIndex = listindex;
                if (!hitpos.Contains(vo))
                {
                    hitpos.Add(vo);
                }
                value++;
                valu--;
                (ShitObj as LesItem).label.text = value.ToString() + "/" + total.ToString();
            }
        }
        else if (ShitObj as LupItem)
        {

            string[] str = (ShitObj as LupItem).label.text.Split('/');
            int value = int.Parse(str[0]);
            int total = int.Parse(str[1]);
            if (valu > 0 && value < total)
            {
                IndexVo vo = new IndexVo();
                vo.index = index;
                vo.listIndex = listindex;
                if (!hitpos.Contains(vo))
                {
                    hitpos.Add(vo);
                }
                value++;
                valu--;
                (ShitObj as LupItem).label.text = value.ToString() + "/" + total.ToString();
            }
        }
        else if (ShitObj as LevelItem)
        {
            string[] str = (ShitObj as LevelItem).label.text.Split('/');
            int value = int.Parse(str[0]);
            int total = int.Parse(str[1]);
            if (valu > 0 && value < total)
            {
                IndexVo vo = new IndexVo();
                vo.index = index;
                vo.listIndex = listindex;
                if (!hitpos.Contains(vo))
                {
                    hitpos.Add(vo);
                }
                value++;
                valu--;
                (ShitObj as LevelItem).label.text = value.ToString() + "/" + total.ToString();
            }
        }
        // Rewritten on every call, with an unchanged value when no raise happened.
        skillpoint.text = valu.ToString();
    }
    /// <summary>
    /// Handles chain nodes. Index 0 has no predecessor, so set1 raises it. For any later node, the
    /// previous node in the same list must be full, meaning its value equals its maximum; for
    /// example, raising test2[3] needs test2[2] at its maximum. Otherwise nothing changes. The
    /// raise itself follows the same rules as set1.
    /// </summary>
    void set2()
    {
        int valu = int.Parse(skillpoint.text.Trim().ToString());
        if (index == 0)
        {
            set1();
        }
        else
        {
            Debug.Log("listindex " + listindex);
            Debug.Log("index " + index);
            if (listindex == 1)
            {
                // index - 1 is the predecessor in the same chain; index is at least 1 in this
                // branch.
                string[] str_l1 = test1[index - 1].label.text.Split('/');
                int nums_l1 = int.Parse(str_l1[0]);
                int tonum_l1 = int.Parse(str_l1[1]);
                if (nums_l1 == tonum_l1)
                {
                    Debug.Log((ShitObj as LevelItem).name);
                    string[] str = (ShitObj as LevelItem).label.text.Split('/');
                    int value = int.Parse(str[0]);
                    int total = int.Parse(str[1]);
                    if (valu > 0 && value < total)
                    {
                        IndexVo vo = new IndexVo();
                        vo.index = index;
                        vo.listIndex = listindex;
                        if (!hitpos.Contains(vo))
                        {
                            hitpos.Add(vo);
                        }
                        value++;
                        valu--;
                        (ShitObj as LevelItem).label.text = value.ToString() + "/" + total.ToString();
                    }
                }
            }
            else if (listindex == 2)
            {
                string[] str_l2 = test2[index - 1].label.text.Split('/');
                int nums_l2 = int.Parse(str_l2[0]);
                int tonum_l2 = int.Parse(str_l2[1]);
                if (nums_l2 == tonum_l2)
                {
                    string[] str = (ShitObj as LevelItem).label.text.Split('/');
                    int value = int.Parse(str[0]);
                    int total = int.Parse(str[1]);
                    if (valu > 0 && value < total)
                    {
                        IndexVo vo = new IndexVo();
                        vo.index = index;
                        vo.listIndex = listindex;
                        if (!hitpos.Contains(vo))
                        {
                            hitpos.Add(vo);
                        }
                        value++;
                        valu--;
                        (ShitObj as LevelItem).label.text = value.ToString() + "/" + total.ToString();
                    }
                }
            }
            else if (listindex == 3)
            {
                string[] str_l3 = test3[index - 1].label.text.Split('/');
                int nums_l3 = int.Parse(str_l3[0]);
                int tonum_l3 = int.Parse(str_l3[1]);
                if (nums_l3 == tonum_l3)
                {
                    string[] str = (ShitObj as LevelItem).label.text.Split('/');
                    int value = int.Parse(str[0]);
                    int total = int.Parse(str[1]);
                    if (valu > 0 && value < total)
                    {
                        IndexVo vo = new IndexVo();
                        vo.index = index;
                        vo.listIndex = listindex;
                        if (!hitpos.Contains(vo))
                        {
                            hitpos.Add(vo);
                        }
                        value++;
                        valu--;
                        (ShitObj as LevelItem).label.text = value.ToString() + "/" + total.ToString();
                    }
                }
            }
            else if (listindex == 4)
            {
                // test4 holds LesItem widgets, so this branch casts to LesItem rather than
                // LevelItem.
                string[] str_l4 = test4[index - 1].label.text.Split('/');
                int nums_l4 = int.Parse(str_l4[0]);
                int tonum_l4 = int.Parse(str_l4[1]);
                if (nums_l4 == tonum_l4)
                {
                    string[] str = (ShitObj as LesItem).label.text.Split('/');
                    int value = int.Parse(str[0]);
                    int total = int.Parse(str[1]);
                    if (valu > 0 && value < total)
                    {
                        IndexVo vo = new IndexVo();
                        vo.index = index;
                        vo.listIndex = listindex;
                        if (!hitpos.Contains(vo))
                        {
                            hitpos.Add(vo);
                        }
                        value++;
                        valu--;
                        (ShitObj as LesItem).label.text = value.ToString() + "/" + total.ToString();
                    }
                }
            }
            // Written back even when the predecessor was not full, in which case the value is
            // unchanged.
            skillpoint.text = valu.ToString();
        }

    }

    void Update()
    {
    }
}

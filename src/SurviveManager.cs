/*
 * Turns server responses for the survive mode into client state and reward icons. getSurvive fills
 * three lists of dragon records from a three-part payload, splits the deployed ones by battleOrder
 * into formation and backup, derives highLevel from a signed step value and then opens the survive
 * screen. giftCodes stores one reward code per stage and sums the rewards of the first highLevel
 * stages into a single RewardConfig, so it depends on getSurvive having set highLevel first. Icons
 * hold the reward display entries: giftCodes shows them at once, while getSurviveFightGift stores
 * them and sets showIcon so a later ShowIcons call shows them exactly once.
 */
using System.Collections.Generic;
using LitJson;
using System;
using UnityEngine;

public class SurviveManager
{
    /// <summary>
    /// Rebuilt from jsondata[0] on each getSurvive; only battledragonid, battledragoncode and
    /// strategy are filled for these entries.
    /// </summary>
    public List<SurviveDragVo> backDraglist = new List<SurviveDragVo>();
    /// <summary>
    /// Every entry from jsondata[1]; formmatrixList and formmatrixbbackUp together split this same
    /// set of objects by battleOrder.
    /// </summary>
    public List<SurviveDragVo> upDragList = new List<SurviveDragVo>();
    /// <summary>
    /// Entries with battleOrder greater than zero; CaculateTeamHP uses each battleOrder as its
    /// index into FightManager.SP.Team.
    /// </summary>
    public List<SurviveDragVo> formmatrixList = new List<SurviveDragVo>();
    /// <summary>
    /// Entries whose battleOrder is zero or negative.
    /// </summary>
    public List<SurviveDragVo> formmatrixbbackUp = new List<SurviveDragVo>();
    /// <summary>
    /// One reward code per stage, index i for stage i; getFullReward reads rewardCodes[0] through
    /// rewardCodes[highLevel - 1].
    /// </summary>
    public List<int> rewardCodes = new List<int>();
    /// <summary>
    /// The single shared instance, created when the type is initialised and exposed through SP.
    /// </summary>
    private static SurviveManager ins = new SurviveManager();
    public bool survive2Formation;
    /// <summary>
    /// Stays -1 until getSurvive runs; with -1 or 0, getFullReward's loop does not run and it
    /// returns an empty RewardConfig.
    /// </summary>
    public int highLevel = -1;
    private static Dictionary<string, int> yc;
    /// <summary>
    /// Starts at 1; both reward handlers set it to 2 before asking the server for fresh survive
    /// data.
    /// </summary>
    public int showView = 1;

    /// <summary>
    /// Replaced by getSurviveFightGift and by giftCodes each time they run.
    /// </summary>
    private List<PageItemCs> Icons = new List<PageItemCs>();
    /// <summary>
    /// Set by getSurviveFightGift and cleared by ShowIcons, so the stored icons are pushed to
    /// ShowGoodsManager once.
    /// </summary>
    public bool showIcon;

    public static SurviveManager SP
    {
        get
        {
            return ins;
        }
    }

    /// <summary>初始化数据</summary>
    public void getSurvive(JsonData jsondata)
    {
        //backdragons
        JsonData drags = jsondata[0];
        // The payload is read as an array: [0] back dragons, [1] deployed dragons, [2] the step
        // value. Each list is cleared first so that a repeated response replaces the old entries
        // instead of adding to them.
        backDraglist.Clear();
        // A non-array or empty element leaves backDraglist empty; int.Parse throws on a field that
        // is not an integer string.
        if (drags.IsArray && drags.Count > 0)
        {
            for (int i = 0; i < drags.Count; i++)
            {
                JsonData drag = drags[i];
                SurviveDragVo vo = new SurviveDragVo();
                vo.battledragonid = int.Parse(drag["battledragonid"].ToString());
                vo.battledragoncode = int.Parse(drag["battledragoncode"].ToString());
                vo.strategy = int.Parse(drag["strategy"].ToString());
                backDraglist.Add(vo);
            }
        }

        // All three lists are cleared together so the formation/backup split always matches the
        // current upDragList.
        upDragList.Clear();
        formmatrixList.Clear();
        formmatrixbbackUp.Clear();
        JsonData upList = jsondata[1];
        if (upList.IsArray && upList.Count > 0)
        {
            for (int i = 0; i < upList.Count; i++)
            {
                JsonData up = upList[i];
                SurviveDragVo vo = new SurviveDragVo();
                vo.surviveBattleId = up["surviveBattleId"].ToString();
                vo.battledragonid = int.Parse(up["battledragonid"].ToString());
                vo.battledragoncode = int.Parse(up["battledragoncode"].ToString());
                vo.strategy = int.Parse(up["strategy"].ToString());
                vo.dragonLife = int.Parse(up["dragonLife"].ToString());
                vo.maxDragonLife = int.Parse(up["maxDragonLife"].ToString());
                vo.battleOrder = int.Parse(up["battleOrder"].ToString());
                upDragList.Add(vo);
                // Example: battleOrder 2 goes to formmatrixList; 0 goes to formmatrixbbackUp.
                if (vo.battleOrder > 0)
                {
                    formmatrixList.Add(vo);
                }
                else {
                    formmatrixbbackUp.Add(vo);
                }
            }
            
        }

        // A negative step is turned into its absolute value minus one, and a non-negative step is
        // used as it is. Examples: -3 gives highLevel 2, 3 gives 3, and 0 gives 0.
        int highStep = int.Parse(jsondata[2].ToString());
        if (highStep < 0)
        {
            highLevel = Math.Abs(highStep) - 1;
        }
        else
        {
            highLevel = highStep;
        }
        // Runs only after every list and highLevel are updated, so the survive screen is opened
        // with the new state.
        GameAppCs.SP.GotoSurvive();
    }

    /// <summary>添加过骨牌</summary>
    public void addSurviveDragons(JsonData jsonData)
    {
        // Looks up the LiveChallenge UI by its NAME and switches it to view 2.
        LiveChallenge lveUI = GameAppCs.SP.Ui2dManager.getUICs(LiveChallenge.NAME) as LiveChallenge;
        lveUI.showView(2);
    }

    /// <summary>设置战斗队伍顺序</summary>
    public void setTeamOrder(JsonData jsonData)
    {
        if (jsonData.ToString() == "1")//设置队伍成功
        {
        }
    }

    /// <summary>
    /// Both loops write into the same FightManager.SP.Team by battleOrder, so FightManager.SP.Team
    /// must have an entry for each order used. Where an enemy and an own entry share an order, the
    /// own maxDragonLife, written second, is the one that remains.
    /// </summary>
    public void CaculateTeamHP(List<SurviveDragVo> enemylist)
    {
        foreach (SurviveDragVo vo in enemylist)
        {
            DragonVo enemyDragon = FightManager.SP.Team[vo.battleOrder];
            enemyDragon.MaxHp = vo.maxDragonLife;
        }
        foreach (SurviveDragVo vo in formmatrixList)
        {
            DragonVo ourDragon = FightManager.SP.Team[vo.battleOrder];
            ourDragon.MaxHp = vo.maxDragonLife;
        }
    }

    /// <summary>生死关战斗结果</summary>
    public void surviveFight(JsonData jsonData)
    {
        // The battle result payload is handed unchanged to FightManager's PvP command parser.
        FightManager.SP.ParseCmdsPvpBattle(jsonData);
    }

    /// <summary>生死关闯关简单奖励</summary>
    public void getSurviveFightGift(JsonData jsonData)
    {
        // The payload is a single reward code, which is looked up in CacheManager.rewardConfigMap.
        int code = int.Parse(jsonData.ToString());
        RewardConfig config = CacheManager.rewardConfigMap[code];
        // The icons are only stored here; ShowIcons displays them later, after showIcon is set
        // below.
        Icons.Clear();
        Icons = GetIcons(config);
        // Diamonds from this reward are added locally to Diamond_Ustable. The money labels are
        // refreshed only when the MainCs UI can be found.
        if (config.UnDiamond > 0)
        {
            CacheManager.SP.userVo.Diamond_Ustable = CacheManager.SP.userVo.Diamond_Ustable + config.UnDiamond;
            if (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) != null)
            {
                (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).setMoneyLabels();
            }
        }
        // The flags are set before the new survive request goes out, so that later display steps
        // see showIcon and view 2.
        showIcon = true;
        SurviveManager.SP.showView = 2;
        HttpSendManager.SP.SendGetSurvive();
    }

    /// <summary>闯关失败奖励</summary>
    public void fightFailBalance(JsonData jsonData)
    {
        // Unlike getSurviveFightGift, no reward icons are built here; the method only switches to
        // view 2 and asks for fresh survive data.
        Debug.Log("已标记");
        SurviveManager.SP.showView = 2;
        HttpSendManager.SP.SendGetSurvive();
    }

    /// <summary>生死关通关奖励配置 单次奖励 unity 自行计算</summary>
    public void giftCodes(JsonData jsonData)
    {
        // A null payload, the string "none" or a non-array payload leaves rewardCodes empty.
        // getFullReward still runs and indexes rewardCodes up to highLevel - 1, so the list must
        // hold at least highLevel codes.
        rewardCodes.Clear();
        if ((jsonData != null) && (jsonData.ToString() != "none") && jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                rewardCodes.Add(int.Parse(jsonData[i].ToString()));
            }
        }
        RewardConfig config = new RewardConfig();
        config = getFullReward();
        // Unlike getSurviveFightGift, the summed stage rewards are sent to ShowGoodsManager right
        // away instead of waiting for ShowIcons.
        Icons = GetIcons(config);
        ShowGoodsManager.SP.SetShowItems(Icons);
    }

    public void ShowIcons()
    {
        // A one-shot display: after the icons are shown, the flag is cleared so a second call does
        // nothing until getSurviveFightGift sets it again.
        if (showIcon)
        {
            ShowGoodsManager.SP.SetShowItems(Icons);
            showIcon = false;
        }
    }

    //生成玩家通关实际奖励 累计map
    private RewardConfig getFullReward()
    {
        // Sums the rewards of stages 0 through highLevel - 1. Stage 0 is copied entry by entry,
        // and each later stage is merged into the result by id. Example: with highLevel 3, codes
        // 0, 1 and 2 are read.
        RewardConfig config = new RewardConfig();
        for (int i = 0; i < highLevel; i++)
        {
            // Stage 0 gets new RewardItem and DNAItem objects, so later num additions change these
            // copies and not the entries held in rewardConfigMap.
            if (i == 0)
            {
                int code = rewardCodes[i];
                RewardConfig temp = CacheManager.rewardConfigMap[code];
                if (temp.dragons != null && temp.dragons.Count != 0)
                {
                    config.dragons.Clear();
                    for (int j = 0; j < temp.dragons.Count; j++)
                    {
                        RewardItem vo = new RewardItem();
                        vo.id = (((RewardItem)temp.dragons[j]).id);
                        vo.num = (((RewardItem)temp.dragons[j]).num);
                        config.dragons.Add(vo);
                    }
                }
                if (temp.edragons != null && temp.edragons.Count != 0)
                {
                    config.edragons.Clear();
                    for (int j = 0; j < temp.edragons.Count; j++)
                    {
                        RewardItem vo = new RewardItem();
                        vo.id = (((RewardItem)temp.edragons[j]).id);
                        vo.num = (((RewardItem)temp.edragons[j]).num);
                        config.edragons.Add(vo);
                    }
                }
                if (temp.items != null && temp.items.Count != 0)
                {
                    config.items.Clear();
                    for (int j = 0; j < temp.items.Count; j++)
                    {
                        RewardItem vo = new RewardItem();
                        vo.id = (((RewardItem)temp.items[j]).id);
                        vo.num = (((RewardItem)temp.items[j]).num);
                        config.items.Add(vo);
                    }
                }
                if (temp.dna != null && temp.dna.Count != 0)
                {
                    config.dna.Clear();
                    for (int j = 0; j < temp.dna.Count; j++)
                    {
                        DNAItem vo = new DNAItem();
                        vo.id = (((DNAItem)temp.dna[j]).id);
                        vo.que = (((DNAItem)temp.dna[j]).que);
                        vo.num = (((DNAItem)temp.dna[j]).num);
                        config.dna.Add(vo);
                    }
                }
                if (temp.equips != null && temp.equips.Count != 0)
                {
                    config.equips.Clear();
                    for (int j = 0; j < temp.equips.Count; j++)
                    {
                        RewardItem vo = new RewardItem();
                        vo.id = (((RewardItem)temp.equips[j]).id);
                        vo.num = (((RewardItem)temp.equips[j]).num);
                        config.equips.Add(vo);
                    }
                }
                //无钻石
                if(temp.UnDiamond>0){
                    config.UnDiamond = 0;
                    config.UnDiamond = temp.UnDiamond;
                }
            }
            else
            {
                // Each later stage merges its five lists by id, or by id and que for DNA, and adds
                // its diamonds.
                int code = rewardCodes[i];
                RewardConfig temp = new RewardConfig();
                temp = CacheManager.rewardConfigMap[code];
                if (temp.dragons != null && temp.dragons.Count != 0)
                {
                    if (config.dragons == null)
                    {
                        // Later stages take the cached list itself only when no list exists yet;
                        // an empty list is filled with copies below.
                        config.dragons = temp.dragons;
                    }
                    else
                    {
                        // Example: config.dragons holds {id 5, num 2}; a stage with {5, 3} and {7,
                        // 1} leaves {5, 5} and {7, 1}.
                        for (int j = 0; j < temp.dragons.Count; j++)
                        {
                            RewardItem vo = ((RewardItem)temp.dragons[j]);
                            bool has = false;
                            // Entries with the same id are merged by adding their num; an id not
                            // yet present is appended as a copy.
                            foreach (object obj in config.dragons)
                            {
                                // The scan does not stop at the first match, so if config already
                                // holds two entries with this id, both get vo.num added.
                                if (((RewardItem)obj).id == vo.id)
                                {
                                    ((RewardItem)obj).num += vo.num;
                                    has = true;
                                }
                            }
                            if (!has)
                            {
                                config.dragons.Add(CopyRewardItem(vo));
                            }
                        }
                    }
                }
                // edragons, items and equips follow the same merge rule as dragons.
                if (temp.edragons != null && temp.edragons.Count != 0)
                {
                    if (config.edragons == null)
                    {
                        config.edragons = temp.edragons;
                    }
                    else
                    {
                        for (int j = 0; j < temp.edragons.Count; j++)
                        {
                            RewardItem vo = ((RewardItem)temp.edragons[j]);
                            bool has = false;
                            foreach (object obj in config.edragons)
                            {
                                if (((RewardItem)obj).id == vo.id)
                                {
                                    ((RewardItem)obj).num += vo.num;
                                    has = true;
                                }
                            }
                            if (!has)
                            {
                                config.edragons.Add(CopyRewardItem(vo));
                            }
                        }
                    }
                }
                if (temp.items != null && temp.items.Count != 0)
                {
                    if (config.items == null)
                    {
                        config.items = temp.items;
                    }
                    else
                    {
                        for (int j = 0; j < temp.items.Count; j++)
                        {
                            RewardItem vo = ((RewardItem)temp.items[j]);
                            bool has = false;
                            foreach (object obj in config.items)
                            {
                                if (((RewardItem)obj).id == vo.id)
                                {
                                    ((RewardItem)obj).num += vo.num;
                                    has = true;
                                }
                            }
                            if (!has)
                            {
                                config.items.Add(CopyRewardItem(vo));
                            }
                        }
                    }
                }
                if (temp.dna != null && temp.dna.Count != 0)
                {
                    if (config.dna == null)
                    {
                        config.dna = temp.dna;
                    }
                    else
                    {
                        for (int j = 0; j < temp.dna.Count; j++)
                        {
                            DNAItem vo = (DNAItem)((DNAItem)temp.dna[j]);
                            bool has = false;
                            foreach (object obj in config.dna)
                            {
                                // DNA entries merge only when both id and que match. Example: id 4
                                // with que "s" and id 4 with que "a" stay as two separate entries.
                                if ((((DNAItem)obj).id == vo.id) && (((DNAItem)obj).que == vo.que))
                                {
                                    ((DNAItem)obj).num += vo.num;
                                    has = true;
                                }
                            }
                            if (!has)
                            {
                                // Copied by hand because CopyRewardItem builds only RewardItem
                                // objects.
                                DNAItem copy = new DNAItem();
                                copy.id = vo.id;
                                copy.que = vo.que;
                                copy.num = vo.num;
                                config.dna.Add(copy);
                            }
                        }
                    }
                }
                if (temp.equips != null && temp.equips.Count != 0)
                {
                    if ((config.equips == null) || (temp.equips.Count == 0))
                    {
                        config.equips = temp.equips;
                    }
                    else
                    {
                        for (int j = 0; j < temp.equips.Count; j++)
                        {
                            RewardItem vo = ((RewardItem)temp.equips[j]);
                            bool has = false;
                            foreach (object obj in config.equips)
                            {
                                if (((RewardItem)obj).id == vo.id)
                                {
                                    ((RewardItem)obj).num += vo.num;
                                    has = true;
                                }
                            }
                            if (!has)
                            {
                                config.equips.Add(CopyRewardItem(vo));
                            }
                        }
                    }
                }
                // Example: stages with UnDiamond 10, 0 and 5 sum to 15.
                if (temp.UnDiamond > 0)
                {
                    config.UnDiamond += temp.UnDiamond;
                }
            }
        }
        return config;
    }

    /// <summary>
    /// Returns a new object, so later num additions in getFullReward do not reach the source entry.
    /// </summary>
    private static RewardItem CopyRewardItem(RewardItem src)
    {
        RewardItem vo = new RewardItem();
        vo.id = src.id;
        vo.num = src.num;
        return vo;
    }

    /// <summary>
    /// Builds one PageItemCs per reward entry. The Type values are 1 for dragons, 0 for edragons, 5
    /// for items, 2 for DNA, 3 for equips and 8 for diamonds. The limit of 6 is checked only before
    /// each category starts, so a category can pass it. Example: 5 dragons and 3 items give 8
    /// icons, after which DNA, equips and diamonds are skipped.
    /// </summary>
    private List<PageItemCs> GetIcons(RewardConfig config)
    {
        List<PageItemCs> plist = new List<PageItemCs> { };
        if (config.dragons != null && config.dragons.Count != 0 && plist.Count < 6)
        {
            for (int i = 0; i < config.dragons.Count; i++)
            {
                RewardItem item = (RewardItem)config.dragons[i];
                BattledragonVo vo = new BattledragonVo();
                // Each dragon id must be a key in battleDragonConfigMap; the icon's name comes
                // from that config.
                vo.Config = CacheManager.battleDragonConfigMap[item.id];
                
                PageItemCs temp = new PageItemCs();
                temp.Type = 1;
                temp.SetItemNum(item.num);
                temp.objName = vo.Config.dragon_name;
                temp.Data = vo;
                plist.Add(temp);
            }
        }
        if (config.edragons != null && config.edragons.Count != 0 && plist.Count < 6)
        {
            for (int i = 0; i < config.edragons.Count; i++)
            {
                RewardItem item = (RewardItem)config.edragons[i];
                EcondragonVo vo = new EcondragonVo();
                vo.Config = CacheManager.tradeDragonConfigMap[item.id];
                PageItemCs temp = new PageItemCs();
                temp.Type = 0;
                temp.SetItemNum(item.num);
                temp.objName = vo.Config.Name;
                temp.Data = vo;
                plist.Add(temp);
            }
        }
        if (config.items != null && config.items.Count != 0 && plist.Count < 6)
        {
            for (int i = 0; i < config.items.Count; i++)
            {
                RewardItem item = (RewardItem)config.items[i];
                PropConfig vo = CacheManager.propConfigMap[item.id];
                PageItemCs temp = new PageItemCs();
                temp.Type = 5;
                temp.SetItemNum(item.num);
                temp.objName = vo.name;
                temp.Data = vo;
                plist.Add(temp);
            }
        }
        if (config.dna != null && config.dna.Count != 0 && plist.Count < 6)
        {
            for (int i = 0; i < config.dna.Count; i++)
            {
                DNAItem item = (DNAItem)config.dna[i];
                int id = item.id;
                int[] a = new int[2];
                a[0] = id;
                // The que letter is mapped s to 1, a to 2, b to 3 and c to 4; any other letter
                // leaves a[1] at 0.
                switch (item.que)
                {
                    case "s":
                        a[1] = 1;
                        break;
                    case "a":
                        a[1] = 2;
                        break;
                    case "b":
                        a[1] = 3;
                        break;
                    case "c":
                        a[1] = 4;
                        break;
                }
                PageItemCs temp = new PageItemCs();
                temp.Type = 2;
                temp.SetItemNum(item.num);
                // DNA icons carry the pair {id, mapped que number} as Data and get no objName.
                temp.Data = a;
                plist.Add(temp);
            }
        }
        if (config.equips != null && config.equips.Count != 0 && plist.Count < 6)
        {
            for (int i = 0; i < config.equips.Count; i++)
            {
                RewardItem item = (RewardItem)config.equips[i];
                EquipVo vo = new EquipVo();
                vo.Config = CacheManager.equipConfigMap[item.id];
                PageItemCs temp = new PageItemCs();
                temp.Type = 3;
                temp.SetItemNum(item.num);
                temp.objName = vo.Config.name;
                temp.Data = vo;
                plist.Add(temp);
            }
        }
        //无钻石
        if (config.UnDiamond > 0 && plist.Count < 6)
        {
            // The diamond icon carries only its count, with no Data and no objName.
            PageItemCs temp = new PageItemCs();
            temp.Type = 8;
            temp.SetItemNum(config.UnDiamond);
            plist.Add(temp);
        }
        return plist;
    }
}

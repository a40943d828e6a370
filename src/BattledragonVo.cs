/*
 * Holds one owned battle dragon as the server sends it. Clone is the only builder here. It reads
 * every stat as an int, collects the ids of worn equipment, and attaches the table row for its
 * code. HasEquip reports whether any equipment is worn. isInited starts false on every clone.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 玩家拥有的战斗龙. battleorder &gt; 0 在队伍中 (dragonDataMap), 否则在储藏室 (pkgdragonDataMap).
/// 总属性由服务器按等级和装备算好下发.
/// </summary>
public class BattledragonVo
{
    public int battledragonid;
    public int battledragoncode;
    public int battledragonlevel;
    public int battleorder;
    public int leader;
    public int isweave;
    public int skill1;
    public int skill2;
    //战力
    public int Strategy;
    public int TotalHP;
    public int TotalCommonAT;
    public int TotalCommonDF;
    public int TotalRoungAT;
    public int TotalRoungDF;
    public int TotalSpecAT;
    public int TotalSpecDF;
    public int TotalSpeed;
    public int TotalStoreEnerge;
    //已解锁的装备栏数
    public int slotnum;
    //身上装备的 equipid
    public List<int> equips = new List<int>();

    public int cgameobjid;
    public bool isInited;
    public CGameObject2D drags;
    //策划表
    public BattleDragonConfig Config;

    public bool HasEquip()
    {
        return equips.Count > 0;
    }

    /// <summary>
    /// 键: battledragonid, battledragoncode, battledragonlevel, battleorder, leader, isweave, skill1, skill2,
    /// strategy, totalhp, totalcommonat, totalcommondf, totalroungat, totalroungdf, totalspecat, totalspecdf,
    /// totalspeed, totalstoreenerge, slotnum, equips (equipid 数组). battledragoncode 必须在 battleDragonConfigMap 中.
    /// </summary>
    public static BattledragonVo Clone(JsonData js)
    {
        BattledragonVo vo = new BattledragonVo();
        vo.battledragonid = ToInt(js, "battledragonid");
        vo.battledragoncode = ToInt(js, "battledragoncode");
        vo.battledragonlevel = ToInt(js, "battledragonlevel");
        vo.battleorder = ToInt(js, "battleorder");
        vo.leader = ToInt(js, "leader");
        vo.isweave = ToInt(js, "isweave");
        vo.skill1 = ToInt(js, "skill1");
        vo.skill2 = ToInt(js, "skill2");
        vo.Strategy = ToInt(js, "strategy");
        vo.TotalHP = ToInt(js, "totalhp");
        vo.TotalCommonAT = ToInt(js, "totalcommonat");
        vo.TotalCommonDF = ToInt(js, "totalcommondf");
        vo.TotalRoungAT = ToInt(js, "totalroungat");
        vo.TotalRoungDF = ToInt(js, "totalroungdf");
        vo.TotalSpecAT = ToInt(js, "totalspecat");
        vo.TotalSpecDF = ToInt(js, "totalspecdf");
        vo.TotalSpeed = ToInt(js, "totalspeed");
        vo.TotalStoreEnerge = ToInt(js, "totalstoreenerge");
        vo.slotnum = ToInt(js, "slotnum");
        // Each element is parsed into an int id. An empty array leaves equips empty.
        JsonData eq = js["equips"];
        for (int i = 0; i < eq.Count; i++)
        {
            vo.equips.Add(int.Parse(eq[i].ToString()));
        }
        vo.Config = CacheManager.battleDragonConfigMap[vo.battledragoncode];
        vo.isInited = false;
        return vo;
    }

    static int ToInt(JsonData js, string key)
    {
        // Goes through ToString and then int.Parse, so both numeric values and numeric strings are
        // accepted. Anything else throws FormatException.
        return int.Parse(js[key].ToString());
    }
}

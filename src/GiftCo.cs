/*
 * Parses a battle-reward JSON object into a GiftCo and counts how many reward cells it fills. The
 * gold, pvp_exp and DNA keys are read every time, while each of the three lists is parsed only
 * when its key is present.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 战斗奖励(掉落)
/// </summary>
public class GiftCo
{
    public int gold;
    /// <summary>经验</summary>
    public int pvp_exp;
    /// <summary>DNA "code,品级,数量/code,品级,数量", 没有时为空串</summary>
    public string DNA = string.Empty;
    /// <summary>掉落格子数: DNA、各种龙、装备各占一格, 金币一格</summary>
    public int count;
    /// <summary>
    /// The lists stay null, not empty, when their key is absent, so readers must check for null.
    /// </summary>
    public List<EcondragonVo> econDragonList;
    public List<BattledragonVo> battleDragonList;
    public List<EquipVo> equipList;

    /// <summary>
    /// {gold, pvp_exp, DNA, econDragonList, battleDragonList, equipList}; 列表可以缺省
    /// </summary>
    public static GiftCo Clone(JsonData json)
    {
        GiftCo gift = new GiftCo();
        // Values go through ToString and int.Parse, so a value that is not a number throws.
        gift.gold = int.Parse(json["gold"].ToString());
        gift.pvp_exp = int.Parse(json["pvp_exp"].ToString());
        gift.DNA = json["DNA"].ToString();
        // Counting starts at 1 for the gold cell; each '/'-separated DNA entry adds one, then each
        // list element adds one. For example, DNA "a/b" with two battle dragons and no other lists
        // gives 1 + 2 + 2 = 5.
        int n = 1;
        if (gift.DNA.Length > 0)
        {
            n += gift.DNA.Split('/').Length;
        }
        if (json.ContainsKey("econDragonList"))
        {
            gift.econDragonList = new List<EcondragonVo>();
            for (int i = 0; i < json["econDragonList"].Count; i++)
            {
                gift.econDragonList.Add(EcondragonVo.Clone(json["econDragonList"][i]));
            }
            n += gift.econDragonList.Count;
        }
        if (json.ContainsKey("battleDragonList"))
        {
            gift.battleDragonList = new List<BattledragonVo>();
            for (int i = 0; i < json["battleDragonList"].Count; i++)
            {
                gift.battleDragonList.Add(BattledragonVo.Clone(json["battleDragonList"][i]));
            }
            n += gift.battleDragonList.Count;
        }
        if (json.ContainsKey("equipList"))
        {
            gift.equipList = new List<EquipVo>();
            for (int i = 0; i < json["equipList"].Count; i++)
            {
                gift.equipList.Add(EquipVo.Clone(json["equipList"][i]));
            }
            n += gift.equipList.Count;
        }
        gift.count = n;
        return gift;
    }
}

/*
 * Holds one reward bundle: currency and experience amounts plus lists of dragons, items, equipment
 * and DNA. RewardOnlineReward looks it up in rewardConfigMap by the number the server returns.
 */
using System.Collections.Generic;

/// <summary>
/// 奖励配置 (giftConfig)
/// </summary>
public class RewardConfig
{
    public int code;
    public int gold;
    public int Diamond;
    public int UnDiamond;
    public int pve_exp;
    public int pvp_exp;
    public List<RewardItem> dragons = new List<RewardItem>();
    public List<RewardItem> edragons = new List<RewardItem>();
    public List<RewardItem> items = new List<RewardItem>();
    public List<RewardItem> equips = new List<RewardItem>();
    public List<DNAItem> dna = new List<DNAItem>();
}

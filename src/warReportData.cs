/*
 * Holds arena war report data in one shared instance, reached through SP and created when the type
 * is first used. reportMessage and warMessage read its report lists and state strings, and
 * reportMessage also resets the two report flags.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 竞技战报数据类
/// </summary>
public class warReportData
{
    public int RobRewardMoney;
    public List<EnemyVo> reports = new List<EnemyVo>();			//ACCOUNT记录
    public List<TerrMessVo> Terrs = new List<TerrMessVo>();		//Tertory缉拿记录
    public List<RoleRankVo> rankroles = new List<RoleRankVo>();
    public List<RoleRankVo> warRankroles = new List<RoleRankVo>();
    public List<RoleRankVo> challengeRoles = new List<RoleRankVo>();
    public List<RoleRankVo> targetRoles = new List<RoleRankVo>();
    public ResindVo dataRescind = new ResindVo();
    public long downcount;  //剩余CD时间
    public string result = string.Empty;    //战斗结果F：挑衅胜利
    /// <summary>
    /// reportMessage builds rows from a list only while that list's flag is "ok"; delet(0) resets
    /// both flags to "none".
    /// </summary>
    public string reportF_A = "none";
    public string reportF_B = "none";
    public string PvpState = string.Empty;

    private static warReportData report = new warReportData();

    public warReportData() { }



    public static warReportData SP
    {
        get
        {
            return report;
        }
    }
}

/*
 * Static fields shared between screens, among them the dragon object ids the DNA book creates and
 * removes, the entry and button index passed to DinoPop, and the DNA counts from setDnaNumLabel.
 * Pvprecall starts a PvP challenge from Datacom.
 */
using UnityEngine;
using System.Collections.Generic;

public class cacheMem  {
	public static List<int> ids = new List<int>();
	public static object dataneed;
	public static int dackbackcount = 0;
	public static object Data;
	public static List<int> IncubNums=new List<int>();
	public static int index=-1;
    public static int rescourceCode = 0;
    public static int usershowIndex=0;
    public static bool isFull=false;
    public static string uname;
    public static string pwd;
    public static List<int> map2dChapters=new List<int>();
    public static object Datacom;
    public static List<HandVo> handinfo=new List<HandVo>();
    public static int nowSelCount=0;
    /// <summary>
    /// Datacom must hold a RoleRankVo; otherwise each cast yields null and the first field access
    /// throws. Sends the challenge, spends one challenge count, records task progress and fills
    /// FightManager, with Pvp pairing the first challenge role's rank and the opponent's rank.
    /// </summary>
    public static void Pvprecall()
    {
        HttpSendManager.SP.SendPvpUser((Datacom as RoleRankVo).ucode);
        CacheManager.SP.userVo.ChallgeCount--;
        TaskManager.SP.addTaskProcess(2, string.Empty, string.Empty, string.Empty);
        FightManager.SP.nowFightCode = 0;
        FightManager.SP.enemyName = (Datacom as RoleRankVo).rame;
        FightManager.SP.playerType = (Datacom as RoleRankVo).roletype;
        FightManager.SP.Pvp = new UnityEngine.Vector2(
        warReportData.SP.challengeRoles[0].rank,
        (Datacom as RoleRankVo).rank);
        FightManager.SP.enemyFightValue = int.Parse((Datacom as RoleRankVo).strategy.ToString());
        HttpSendManager.SP.activeTaskInfo(true, 6);
    }

}

/*
 * Fills one arena battle-report row from its EnemyVo. The revenge button stores the fight mode and
 * the enemy ucode in FightManager, then constructs revengeProtocal for that enemy.
 */
using System;
using UnityEngine;

/// <summary>
/// 竞技场战报条目：对手、胜负、名次、时间；被挑战失败时可复仇
/// </summary>
public class record : RecordBacis
{
    public static string NAME = "record";

    public UILabel enemyName;
    public UILabel rankLabel;
    public UILabel timeLabel;
    public GameObject winObj;
    public GameObject loseObj;
    public GameObject revengeBtn;

    public EnemyVo Data;

    public void StartIni()
    {
        enemyName.text = Data.enemyname;
        rankLabel.text = Data.rank.ToString();
        timeLabel.text = Data.date;
        // Result 1 shows the win mark, any other value the lose mark.
        winObj.SetActive(Data.result == 1);
        loseObj.SetActive(Data.result != 1);
        //对方主动挑战且自己失败才能复仇
        revengeBtn.SetActive(Data.active == 0 && Data.result != 1);
        UIEventListener.Get(revengeBtn).onClick = OnRevenge;
    }

    private void OnRevenge(GameObject obj)
    {
        //与用户战斗(pvpWithUser): 战斗结束读取
        FightManager.SP.PvpBattleValue.x = 2;
        // Both FightManager values are written before revengeProtocal is constructed.
        FightManager.SP.enemyucode = Data.enemyucode;
        new revengeProtocal(Data.enemyucode);
    }
}

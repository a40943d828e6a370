/*
 * Fills one territory battle-report row from its TerrMessVo and wires the revenge button, which
 * sends the user's ucode and the row's logCode to HttpSendManager.Revenge.
 */
using UnityEngine;

/// <summary>
/// 领地战报条目：占领/被占领记录，被占领时可复仇
/// </summary>
public class TerrRecord : RecordBacis
{
    public static string NAME = "TerrRecord";

    public UILabel enemyName;
    public UILabel timesLabel;
    public UILabel timeLabel;
    public GameObject winObj;
    public GameObject loseObj;
    public GameObject revengeBtn;

    public TerrMessVo Data;

    public void StartIni()
    {
        enemyName.text = Data.enemyname;
        timesLabel.text = Data.times.ToString();
        timeLabel.text = Data.date;
        winObj.SetActive(Data.result == 1);
        loseObj.SetActive(Data.result != 1);
        // Revenge is offered only when active is 0, result is not 1 and logCode is not "-1";
        // result 1 shows the win mark, any other value shows the lose mark.
        revengeBtn.SetActive(Data.active == 0 && Data.result != 1 && Data.logCode != "-1");
        UIEventListener.Get(revengeBtn).onClick = OnRevenge;
    }

    private void OnRevenge(GameObject obj)
    {
        HttpSendManager.SP.Revenge(CacheManager.SP.userVo.ucode, Data.logCode);
    }
}

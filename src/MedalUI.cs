/*
 * Marks each of eight medal groups as owned when the user has a medal with state 1 whose name
 * before the first '_' matches the group's type. Clicking a group passes that type, and all of the
 * user's medals of that type in any state, to MedalData, then swaps this UI for the buy UI.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 勋章总览：8组勋章（A,A1,A2,A3,B,B1,B2,B3），点击一组进入购买界面
/// </summary>
public class MedalUI : UIBaiscCs
{
    public static string NAME = "MedalUI";
    private static readonly string[] TYPES = { "A", "A1", "A2", "A3", "B", "B1", "B2", "B3" };

    public UIButton close;
    //顺序与TYPES一致，子物体"owned"表示已拥有
    public List<GameObject> groups = new List<GameObject>();

    void Start()
    {
        UIEventListener.Get(close.gameObject).onClick = OnClik;
        for (int i = 0; i < groups.Count; i++)
        {
            UIEventListener.Get(groups[i]).onClick = OnClik;
        }
    }

    void OnEnable()
    {
        // Both bounds apply, so extra groups or a short groups list cause no index error.
        for (int i = 0; i < groups.Count && i < TYPES.Length; i++)
        {
            string type = TYPES[i];
            // Only the part before the first '_' counts, so "A1_3" belongs to A1 and not to A.
            bool owned = CacheManager.SP.userVo.medals.Exists(p => p.state == 1 && p.medal.Split('_')[0] == type);
            Transform mark = groups[i].transform.Find("owned");
            if (mark != null)
            {
                mark.gameObject.SetActive(owned);
            }
        }
    }

    private void OnClik(GameObject obj)
    {
        if (obj == close.gameObject)
        {
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
            return;
        }
        int index = groups.IndexOf(obj);
        // A click on an object that is not in groups, or on a ninth group, is ignored.
        if (index < 0 || index >= TYPES.Length)
        {
            return;
        }
        string type = TYPES[index];
        MedalData.SP.needType = type;
        MedalData.SP.needToBuyMedal = CacheManager.SP.userVo.medals.FindAll(p => p.medal.Split('_')[0] == type);
        GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
        GameAppCs.SP.Ui2dManager.ShowUIByName2(MedalBuyUI.NAME, true, 2, true);
    }
}

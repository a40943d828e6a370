/*
 * Fills one top-three ranking row from Data, which must be set before StartIni. It shows only the
 * medal whose index matches and shows the highlight when self is non-zero. It then picks the
 * portrait sprite by roletype 0, 1 or 2.
 */
using UnityEngine;

/// <summary>
/// 排行榜前三名条目：名次奖牌、名字、等级、战力，自己高亮
/// </summary>
public class RtopItem : MonoBehaviour
{
    public static string NAME = "RtopItem";

    public UISprite yellow;
    public UILabel levelnum;
    public UILabel powernum;
    public UILabel rolename;
    public UISprite roleImage;
    //前三名的奖牌，下标为名次-1
    public GameObject[] medals = new GameObject[3];

    public RoleRankVo Data;

    /// <summary>
    /// index为名次-1，self非0表示是自己
    /// </summary>
    public void StartIni(int index, int self)
    {
        // An index outside 0 to 2 turns every medal off.
        for (int i = 0; i < medals.Length; i++)
        {
            medals[i].SetActive(i == index);
        }
        yellow.gameObject.SetActive(self != 0);
        levelnum.text = Data.level.ToString();
        powernum.text = Data.strategy.ToString();
        rolename.text = Data.rame;
        // Any other roletype leaves the sprite unchanged.
        if (Data.roletype == 0)
        {
            roleImage.spriteName = "Public_01_033";
        }
        else if (Data.roletype == 1)
        {
            roleImage.spriteName = "Public_01_031";
        }
        else if (Data.roletype == 2)
        {
            roleImage.spriteName = "Public_01_078";
        }
    }
}

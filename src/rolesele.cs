/*
 * Fills one row of occupy targets from a RoleRankVo: the name comes from rame, the power from
 * strategy, and the avatar sprite is chosen by roletype. Clicking occupy stores the fight mode and
 * the target ucode in FightManager, then constructs OccupyPro with that ucode.
 */
using UnityEngine;

/// <summary>
/// 领地可占领目标：头像、名字、等级、战力、最多可得金币；点击占领
/// </summary>
public class rolesele : MonoBehaviour
{
    public static string NAME = "rolesele";

    public UISprite roleImage;
    public UILabel rolename;
    public UILabel level;
    public UILabel power;
    public UILabel maxget;
    public GameObject occupyBtn;

    public RoleRankVo Data;

    public void StartIni()
    {
        rolename.text = Data.rame;
        level.text = Data.level.ToString();
        power.text = Data.strategy.ToString();
        maxget.text = Data.maxget.ToString();
        // Only roletype 0, 1 or 2 sets a sprite; any other value keeps the spriteName the UISprite
        // already had.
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
        // Assigning onClick replaces any earlier handler, so calling StartIni again on a reused
        // row does not stack clicks.
        UIEventListener.Get(occupyBtn).onClick = OnClik;
    }

    private void OnClik(GameObject obj)
    {
        //占领战: 战斗结束读取
        FightManager.SP.PvpBattleValue.x = 3;
        FightManager.SP.enemyucode = Data.ucode;
        new OccupyPro(Data.ucode);
    }
}

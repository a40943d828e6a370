/*
 * Awake opens the EquipBuy UI through UI_2DManagerCs as soon as the scene loads.
 */
using UnityEngine;

/// <summary>
/// 装备铺场景脚本：进入场景即打开装备铺
/// </summary>
public class EquipController : MonoBehaviour
{
    void Awake()
    {
        UI_2DManagerCs.SP.ShowUIByName2(EquipBuy.NAME, true, 5, false, null);
    }
}

/*
 * On enable, fills the panel from FactoryManager's current goods code and rule id. The icon, name
 * and description come from productConfigMap, and the yield comes from ruleConfigMap. Both lookups
 * use the dictionary indexer, so a code missing from either map throws. During guide step 8 the
 * panel drives steps 5 and 6: enabling it points at the OK button, and pressing OK hides it and
 * then points at building 15.
 */
using UnityEngine;

/// <summary>
/// 开始生产后显示本次生产的货物：图标、名称、说明和产量
/// </summary>
public class FactoryConfirm : UIBaiscCs
{
    public static string NAME = "FactoryConfirm";

    public UISprite icon;
    public UILabel goodsName;
    public UILabel goodsDesc;
    public UILabel yieldLabel;
    public GameObject okBtn;

    void Start()
    {
        UIEventListener.Get(okBtn).onClick = OnClik;
    }

    void OnEnable()
    {
        int code = FactoryManager.SP.goodCode;
        ProductConfig config = CacheManager.productConfigMap[code];
        icon.spriteName = FactoryManager.SP.GetGoodsIconName(code);
        goodsName.text = config.Name;
        goodsDesc.text = config.Desc;
        yieldLabel.text = "x" + CacheManager.ruleConfigMap[FactoryManager.SP.ruleID].Product_yield;
        //引导8：生产开始后指向确定按钮（第5步）
        if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 8)
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 5;
            NewbieGuideManager.Instance.SetTouchArea(okBtn.transform.position, new Vector2(200, 80), NewbieGuideManager.PostionType.UIPosition, true);
            NewbieGuideManager.Instance.HideMask();
        }
    }

    private void OnClik(GameObject obj)
    {
        GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
        //引导8：确定后指向透视的建筑15（第6步）
        if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 8)
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 6;
            // WordPosition is used because the target is a building position in the scene rather
            // than a UI element.
            NewbieGuideManager.Instance.SetTouchArea(BuildingManager.SP.GetBuildingFatherPositionByCode(15), new Vector2(194, 194), NewbieGuideManager.PostionType.WordPosition, true);
            NewbieGuideManager.Instance.HideMask();
        }
    }
}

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
    }

    private void OnClik(GameObject obj)
    {
        GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
    }
}

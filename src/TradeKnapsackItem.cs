/*
 * Shows one piece of trader-dragon equipment in the knapsack grid: its level, its quality frame
 * and its resource icon. ChangeValue fills the slot from a TradeDragonConfig. A non-zero state
 * grays the frame and disables the collider so the slot stops taking clicks. Clicking a live slot
 * passes the config, id, code, level and sprite names to the TradeKnapsackUI three parents up,
 * which opens the confirmation window.
 */
using UnityEngine;

/// 锅台中那只龙的背包上栏子的脚本
public class TradeKnapsackItem : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// 装备栏子图标
    /// </summary>
    public UISprite icon;
    public UISprite iconBack;
    public UILabel lv;
    /// <summary>
    /// 装备数据ID
    /// </summary>
    private int EcondragonID;
    /// <summary>
    /// 装备数据CODE
    /// </summary>
    private int EcondragonCode;
    /// <summary>
    /// 装备等级
    /// </summary>
    private int lvNum;
    /// <summary>
    /// 装备品质
    /// </summary>
    private string quality;
    /// <summary>
    /// ICON名字
    /// </summary>
    private string iconName;
    /// <summary>
    /// 装备类型龙2钱包3移动鞋4挖宝鼠
    /// </summary>
    private int type;
    /// <summary>
    /// 装备栏子图标名字
    /// </summary>
    private string EcondragonIconName;
    /// <summary>
    /// 装备栏子图标边框名字
    /// </summary>
    private string EcondragonIconBackName;
    /// <summary>
    /// 单条数据名称
    /// </summary>
    private TradeDragonConfig myConfig;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = BtnClick;
    }

    /// <summary>
    /// 改变数据
    /// </summary>
    /// <param name="_myConfig"></param>
    /// <param name="_id"></param>
    /// <param name="_code"></param>
    /// <param name="_state"></param>
    public void ChangeValue(TradeDragonConfig _myConfig, int _id, int _code, int _state)
    {
        myConfig = _myConfig;
        EcondragonID = _id;
        EcondragonCode = _code;
        // The level shown is the config's Icon_superscript value.
        lvNum = _myConfig.Icon_superscript;
        lv.text = string.Empty + lvNum;
        // State 0 shows the colored quality frame; any other state makes the slot gray and
        // unclickable.
        if (_state == 0)
        {
            //设置背板
            ChangeIconBack(_myConfig.Quality);
        }
        else
        {
            // NGUI delivers clicks through the collider, so disabling it stops BtnClick for this
            // slot.
            gameObject.GetComponent<BoxCollider>().enabled = false;   
            EcondragonIconBackName = "ICON_01__0000_wuqi_01_0000s__0024_gray";
            iconBack.spriteName = EcondragonIconBackName;
        }
        //改变图标
        iconName = CacheManager.sourceConfigMap[int.Parse(_myConfig.Resource_code)].Icon;
        icon.spriteName = iconName;

        // Resizes the sprite to the native size of the new icon.
        icon.MakePixelPerfect();
    }

    //改变图标
    private void ChangeIcon(int _profession)
    {
        // Only professions 7 and 8 set a name; any other value reapplies whatever name was stored
        // before.
        switch (_profession)
        {
            case 7:
                EcondragonIconName = "TJ_01_030";
                break;
            case 8:
                EcondragonIconName = "TJ_01_031";
                break;
        }
        icon.spriteName = EcondragonIconName;
    }

    //改变边框
    private void ChangeIconBack(string _quality)
    {
        // Quality letters C, B, A and S map to frames running from green to orange. Any other
        // letter keeps the previous frame name.
        switch (_quality)
        {
            case "C":
                EcondragonIconBackName = "ICON_01__0001_wuqi_01_0000s__0023_green";
                break;
            case "B":
                EcondragonIconBackName = "ICON_01__0002_wuqi_01_0000s__0022_blue";
                break;
            case "A":
                EcondragonIconBackName = "ICON_01__0003_wuqi_01_0000s__0021_purple";
                break;
            case "S":
                EcondragonIconBackName = "ICON_01__0004_wuqi_01_0000s__0020_orger";
                break;
        }
        iconBack.spriteName = EcondragonIconBackName;
    }

    //装备栏子点击事件
    private void BtnClick(GameObject btn)
    {
        // EcondragonIconName is only set by ChangeIcon, so it holds whatever that method last
        // stored.
        transform.parent.parent.parent.GetComponent<TradeKnapsackUI>().ShowWinSure(myConfig, EcondragonID, EcondragonCode, lvNum, EcondragonIconName, EcondragonIconBackName);
        //-----------------------------------------加入新手引导
        if (NewbieGuideManager.Instance.isGuide)
        {
            NewbieGuideManager.Instance.ShowMask();
        }
        //------------------------------------------
    }
}

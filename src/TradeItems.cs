/*
 * Drives one goods slot in the trade panel: it shows a product's stock, its floating price and its
 * share of the outgoing cargo. UpdateItemValues fills the slot, then MyClick tells the TradeUI
 * three levels up which goods code is selected. UpdateItemProgress then moves
 * TraderManager.SP.speedNum units at a time between the product's stock (pc.Count and nowNumber)
 * and its entry in TraderManager's trade pool. Each transfer keeps TradeUI's used volume and
 * profit totals in step, and neither is allowed past the cargo volume.
 */
using UnityEngine;
using LitJson;

/// 卖东西锅台上栏子的的脚本
public class TradeItems : MonoBehaviour
{
    #region 定义

    public static string NAME = "TradeItems";
    //价格文本
    public UILabel labGoodsPrice;   
    //商品图标
    public UISprite goodsIcon;
    //商品名字
    public UILabel labGoodsName;
    //库存数量
    public UILabel labGoodsNumber;
    //交易进度条
    public UISprite goodsProgress;    
    //浮动箭头
    public UISprite goodsUp;   
    public UISprite goodsDown;
    //浮动比例
    public UILabel goodsPrecent;     
    //栏子选择状态
    public UISprite checkBack;      
    //真正装货按扭--新
    public GameObject btnMy;
    //持有的物品的现代价格
    private int money;  
    /// <summary>
    /// Current unit price, computed as money times the price ratio and truncated to an int.
    /// </summary>
    private int curMoney;

    public int table_id;  
    public int table_code;

    //货物ID
    private int id;       
    //货物CODE
    private int code;
    //需要的数量
    private int number;  
    //库存数量
    private int nowNumber;   
    //浮动比例
    private float proportion;
    /// <summary>
    /// Product record in the shared cache; changes to pc.Count change the warehouse stock itself.
    /// </summary>
    private ProductVo pc;
    /// <summary>
    /// This slot's entry in the trade pool, found by matching goods code in UpdateItemProgress.
    /// </summary>
    private TradeItem ti;
    #endregion

    #region 函数
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(btnMy).onClick = MyClick;
        //设置多语言
        Transform tempTran = transform.FindChild("LabPrice/Each");
        if (tempTran != null)
        {
            // This label uses the bare key "10247" with no locale prefix.
            tempTran.GetComponent<UILabel>().text = CacheManager.languageConfigMap["10247"].Desc;
        }
    }

    //获取仓库数据
    void OnEnable()
    {
        // Uses id, which is only known after UpdateItemValues has run; UpdateItemProgress has its
        // own lookup by code if pc is still null.
        pc = CacheManager.SP.worldVo.productMap[id];
    }

    //商品选择器点击事件
    public void MyClick(GameObject btn)
    {
        ShowHighLight();
        // Depends on the hierarchy: the TradeUI component must sit exactly three parents above
        // this slot.
        transform.parent.parent.parent.GetComponent<TradeUI>().setPushBTN(code, this);

        //-----------------------------------------加入新手引导
        if (NewbieGuideManager.Instance.isGuide)
        {
            if (NewbieGuideManager.Instance.newbieGuideID == 10)
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 8;
            }
            // During the tutorial, the touchable area is moved to the panel's BackUp/BtnAdd
            // button, with a 134x120 UI-space rectangle.
            NewbieGuideManager.Instance.SetTouchArea(transform.parent.parent.parent.FindChild("BackUp/BtnAdd").position, new Vector2(134f, 120f), NewbieGuideManager.PostionType.UIPosition, true);
        }
        //------------------------------------------
    }

    //商品选择器选中状态
    public void ShowHighLight(bool _bool = true)
    {
        checkBack.gameObject.SetActive(_bool);
    }

    //更新货舱中龙对应商品的进度条
    public void UpdateItemProgress(TradeUI _tradeUI, bool _bool = true)
    {
        if (pc == null)
        {
            pc = CacheManager.SP.worldVo.productMap[code];
        }
        bool hasData = false;
        int useCount = 0;
        int count = TraderManager.SP.tradeData.tradepool.Count;
        // One pass both finds the matching pool entry and sums every entry's num into useCount,
        // which is the total cargo already committed.
        for (int i = 0; i < count; i++)
        {
            TradeItem poTempTi = TraderManager.SP.tradeData.tradepool[i] as TradeItem;
            if (poTempTi.code==pc.Code.ToString())
            {
                ti = poTempTi;
                hasData = true;
            }
            useCount += poTempTi.num;
        }
        // A goods code with no pool entry gets one with num 0, so ti is set for the transfers
        // below; the rescan adds only this entry's num, which is 0.
        if (!hasData)
        {
            TradeItem newTi = new TradeItem();
            newTi.code = string.Empty + code;
            newTi.num = 0;
            TraderManager.SP.tradeData.tradepool.Add(newTi);
            count = TraderManager.SP.tradeData.tradepool.Count;
            for (int i = 0; i < count; i++)
            {
                TradeItem poTempTi = TraderManager.SP.tradeData.tradepool[i] as TradeItem;
                if (poTempTi.code == pc.Code.ToString())
                {
                    ti = poTempTi;
                    hasData = true;
                    useCount += poTempTi.num;
                }
            }
        }
        int speedNum = TraderManager.SP.speedNum;
        if (_bool)
        {
            // Unloading moves a full speedNum step when the pool holds that much, or otherwise
            // whatever is left. Profit falls by ComputeProfit for the same amount.
            if (nowNumber <= number)
            {
                if (ti != null && ti.num >= speedNum)
                {
                    ti.num -= speedNum;
                    _tradeUI.nowVolumeOut -= speedNum;
                    _tradeUI.volumeValue1.text = string.Empty + _tradeUI.nowVolumeOut;
                    nowNumber += speedNum;
                    pc.Count += speedNum;
                    // The "#,##0;0" format groups thousands, so 12345 prints as 12,345; negative
                    // values use the second section and print with no minus sign.
                    labGoodsNumber.text = "*" + nowNumber.ToString("#,##0;0");
                    _tradeUI.nowProfit -= TraderManager.SP.ComputeProfit(code, speedNum);
                    _tradeUI.profitValue.text = string.Empty + ((int)_tradeUI.nowProfit).ToString("#,##0;0");
                }
                else if (ti != null && ti.num < speedNum && ti.num > 0)
                {
                    int value = ti.num;
                    ti.num -= value;
                    _tradeUI.nowVolumeOut -= value;
                    _tradeUI.volumeValue1.text = string.Empty + _tradeUI.nowVolumeOut;
                    nowNumber += value;
                    pc.Count += value;
                    labGoodsNumber.text = "*" + nowNumber.ToString("#,##0;0");
                    _tradeUI.nowProfit -= TraderManager.SP.ComputeProfit(code, value);
                    _tradeUI.profitValue.text = string.Empty + ((int)_tradeUI.nowProfit).ToString("#,##0;0");
                }
            }
        }
        else
        {
            // Loading is allowed only while the cargo is below volume. The step is speedNum,
            // capped by the space left: with volume 100, nowVolumeOut 95 and speedNum 10, value is
            // 5.
            if (_tradeUI.nowVolumeOut < _tradeUI.volume && nowNumber >= speedNum)
            {
                int value = 0;
                if (_tradeUI.nowVolumeOut + speedNum > _tradeUI.volume)
                {
                    value = _tradeUI.volume - _tradeUI.nowVolumeOut;
                }
                else
                {
                    value = speedNum;
                }
                nowNumber -= value;
                labGoodsNumber.text = "*" + nowNumber.ToString("#,##0;0");
                pc.Count -= value;
                ti.num += value;
                _tradeUI.nowVolumeOut += value;
                _tradeUI.volumeValue1.text = string.Empty + _tradeUI.nowVolumeOut;
                _tradeUI.nowProfit += TraderManager.SP.ComputeProfit(code, value);
                _tradeUI.profitValue.text = string.Empty + ((int)_tradeUI.nowProfit).ToString("#,##0;0");
            }
            else if (_tradeUI.nowVolumeOut < _tradeUI.volume && nowNumber < speedNum && nowNumber > 0)
            {
                int value = 0;
                if (nowNumber + useCount > _tradeUI.volume)
                {
                    value = _tradeUI.volume - useCount;
                }
                else
                {
                    value = nowNumber;
                }
                nowNumber -= value;
                pc.Count -= value;
                ti.num += value;
                labGoodsNumber.text = "*" + nowNumber.ToString("#,##0;0");
                _tradeUI.nowVolumeOut += value;
                _tradeUI.volumeValue1.text = string.Empty + _tradeUI.nowVolumeOut;
                _tradeUI.nowProfit += TraderManager.SP.ComputeProfit(code, value);
                _tradeUI.profitValue.text = string.Empty + ((int)_tradeUI.nowProfit).ToString("#,##0;0");
            }
        }
        // Both bars are redrawn after every call, even when nothing was moved.
        goodsProgress.fillAmount = (float)nowNumber / (float)number;
        _tradeUI.progress.fillAmount = (float)_tradeUI.nowVolumeOut / (float)_tradeUI.volume;
    }

    //初始化货舱中龙对应商品的数值
    public void UpdateItemValues(string _name, int _number, int _price, int _goodsCode, int _allNumber, int _id)
    {
        id = _id;
        labGoodsName.text = _name;
        number = _allNumber;
        nowNumber = _number;
        labGoodsNumber.text = "*" + _number.ToString("#,##0;0");
        if (_number == 0)
        {
            goodsProgress.fillAmount = 0;
        }
        else
        {
            goodsProgress.fillAmount = (float)nowNumber / (float)number;
        }
        money = _price;
        // The ratio is looked up by the goods code as a string and has to be present in
        // radomProductMap; money must already be set because updatePrice multiplies by it.
        proportion = TraderManager.SP.radomProductMap[string.Empty + _goodsCode];
        updatePrice(proportion);

        code = _goodsCode;
        this.goodsIcon.spriteName = FactoryManager.SP.GetGoodsIconName(_goodsCode);
        int titleWidthTmp = goodsProgress.width;
    }

    //请求服务器时根据比例数字更新商品价格
    public void updatePrice(float precent)
    {
        if (precent > 1)
        {
            goodsPrecent.text = string.Empty + (int)(precent * 100) + "%";
            goodsUp.gameObject.SetActive(true);
            goodsDown.gameObject.SetActive(false);
        }
        else
        {
            goodsPrecent.text = string.Empty + (int)(Mathf.Abs(precent) * 100) + "%";
            goodsUp.gameObject.SetActive(false);
            goodsDown.gameObject.SetActive(true);
        }
        float newp = precent * money;
        // The price is truncated, not rounded, so a ratio of 0.8 on a price of 137 gives 109.
        curMoney = (int)(precent * money);
        labGoodsPrice.text = string.Empty + curMoney.ToString("#,##0;0");
    }

    #endregion

}

/*
 * Fills one shop goods entry with its prop name, icon, price and status badges, looked up from
 * CacheManager by the goods config. SetDataAndInit stores the config, raises the shared
 * ShopUI.needResourceCount_Prop counter, then runs IniProp and InitPageShow in that order. IniProp
 * lowers the counter again and sets ShopUI.is_loaded_source_Prop once it reaches zero or below.
 * LoadingSource reruns IniProp only when data has been set but the icon is not yet shown.
 */
using UnityEngine;

public class Shop_PropItem : UIBaiscCs
{
	public static string NAME = "Shop_PropItem";
    GoodsConfig config = null;
    bool start_init = false;
    bool showed = false;
    //当加载完UIPage,资源延迟加载后执行的方法
    public void LoadingSource()
    {
        if(start_init && !showed)
        {
            IniProp();
        }
    }

    public GameObject propFather;
    public UILabel label_prop_name;
    public GameObject status_limit_num;//折扣状态显示限量图标
    public GameObject status_limit_time;//折扣状态显示限时图标
    public GameObject status_discount_percent;//折扣状态显示百分比
    public GameObject status_discount_old_price;//折扣状态显示原价
    public GameObject status_is_new;//新品状态
    public UILabel price;//道具价格


    //当有人需要调用UIPage时会调用此方法
    public void SetDataAndInit(GoodsConfig configData)
    {
        // The increment comes before IniProp, whose decrement balances it, so each item counts
        // once toward the shared pending total.
        ShopUI.needResourceCount_Prop++;
        this.config = configData;
        start_init = true;

        IniProp();
        InitPageShow();

    }
    public GoodsConfig GetData()
    {
        return config;
    }
    void IniProp()
    {
        // The dictionary indexers throw if the goods id or the parsed icon id has no cached entry.
        PropConfig propConfig = CacheManager.propConfigMap[config.goods_id];
        label_prop_name.text = propConfig.name;
        SourceConfig sourceConfig = CacheManager.sourceConfigMap[int.Parse(propConfig.Icon)];
        UIAtlas tempAtlas = UI_2DManagerCs.SP.uiMap[sourceConfig.IconName].obj as UIAtlas;
        showed = true;
        ShopUI.needResourceCount_Prop--;
        Debug.Log("-----------bbb----------" + ShopUI.needResourceCount_Prop);
        if (ShopUI.needResourceCount_Prop <= 0)
        {
            ShopUI.is_loaded_source_Prop = true;
        }

        propFather.GetComponent<UISprite>().spriteName = sourceConfig.Icon;
        propFather.GetComponent<UISprite>().MakePixelPerfect();
    }
    void InitPageShow()
    {
        // All badges are hidden first, so only the flags of the current config turn them back on.
        status_limit_num.SetActive(false);
        status_limit_time.SetActive(false);
        status_discount_percent.SetActive(false);
        status_discount_old_price.SetActive(false);
        status_is_new.SetActive(false);
        if (config.goods_status_isDiscount.Equals((byte)1))//打折状态
        {
            status_discount_percent.SetActive(true);
            status_discount_old_price.SetActive(true);
            status_discount_old_price.GetComponent<UILabel>().text =config.price.ToString();
            // The rate is treated as tenths of the price, e.g. price 200 at rate 8 gives 160,
            // truncated toward zero and shown with group separators.
            price.text = ((int)(config.price * config.discount_rate / 10)).ToString("#,##0;-#,##0;0");
            string s1 = "0";
            string s2 = "0";
            //判断打折数字整数还是小数
            if (config.discount_rate.ToString().Contains("."))
            {
                s2 = (9 - int.Parse(config.discount_rate.ToString().Split('.')[0])).ToString();
                s1 = (10 - int.Parse(config.discount_rate.ToString().Split('.')[1])).ToString();
            }
            else
            {
                s2 = ((int)(10 - config.discount_rate)).ToString();
            }
            //折扣的数字显示
            status_discount_percent.transform.FindChild("Sprite_Num_One").GetComponent<UISprite>().spriteName = "number_05_00" + s1;
            status_discount_percent.transform.FindChild("Sprite_Num_Ten").GetComponent<UISprite>().spriteName = "number_05_00" + s2;
        }
        else
        {
            price.text = config.price.ToString("#,##0;-#,##0;0");
        }
        if (config.goods_status_isLimitNum.Equals((byte)1))
        {
            status_limit_num.SetActive(true);
        }
        if (config.goods_status_isLimitTime == 1)
        {
            status_limit_time.SetActive(true);
        }
        if (config.goods_status_isNew == 1)
        {
            status_is_new.SetActive(true);
        }

    }
}

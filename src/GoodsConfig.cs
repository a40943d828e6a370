using System;

/// <summary>
/// 商店商品配置 (storeConfig)
/// </summary>
public class GoodsConfig
{
    public int id;
    public int index;
    //k_1 战斗龙, k_2 运营龙, d 道具
    public string goods_type;
    public int goods_id;
    public double price;
    public float discount_rate;
    //语言表的键
    public string desc;
    public string first_open;
    public int goods_status_isDiscount;
    public int goods_status_isLimitNum;
    public int goods_status_isLimitTime;
    public int goods_status_isNew;
    public DateTime goods_status_vailed_date;
    //"H:M:S"
    public string limit_date;
}

/// <summary>
/// 装备配置 (equipConfig)
/// </summary>
public class EquipConfig
{
    /// <summary>
    /// Plain data row with no logic, filled from the equipConfig table. sale_gold is a float while
    /// buy_gold is an int, so sale prices can be fractional.
    /// </summary>
    public int code;
    public string name;
    public string desc;
    public int type;
    public string quality;
    public int lvl;
    public int buy_gold;
    public float sale_gold;
    //附加技能 (skillConfig), 0 = 无
    public int additional_id;
    public int property_add_1;
    public int property_add_2;
    public int property_num_1;
    public int property_num_2;
    public string resource_code;
    //套装 (equipGroupConfig)
    public int set_id;
}

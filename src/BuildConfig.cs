using System.Collections.Generic;

/// <summary>
/// 建筑配置 (bulidConfig)
/// </summary>
public class BuildConfig
{
    public int Code;
    public string Name;
    //建筑类型 1..12
    public int Type;
    //按建筑状态取资源编号 (sourceConfig)
    public List<int> Resource_code;
    //星级经验
    public float Init_exp;
    public float One_exp;
    public float Two_exp;
    public int Sale_gold;
}

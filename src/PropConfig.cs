using System.Collections;

/// <summary>
/// 道具配置 (propConfig). Material: [道具编号, 数量]; Output: [类型字母, 编号, 数量/时间/品质]
/// </summary>
public class PropConfig
{
    public int Code;
    public string name;
    public string Desc;
    //图标资源编号 (sourceConfig)
    public string Icon;
    //0 材料, 1 图鉴
    public int Type;
    public int Sale_gold;
    public ArrayList Material1;
    public ArrayList Material2;
    public ArrayList Material3;
    public ArrayList Output1;
    public ArrayList Output2;
    public ArrayList Output3;
    public ArrayList Output4;
    public ArrayList Output5;

    /// <summary>图鉴产出 DNA 的品质, 没有则为空串</summary>
    public string GetHandBookQuality()
    {
        if (IsDnaOutput())
        {
            return Output1[2].ToString();
        }
        return string.Empty;
    }

    /// <summary>图鉴产出 DNA 的龙类别, 没有则为 0</summary>
    public int GetHandBookProfession()
    {
        if (IsDnaOutput())
        {
            return int.Parse(CacheManager.identifyConfigMap[int.Parse(Output1[1].ToString())].dragon_type);
        }
        return 0;
    }

    bool IsDnaOutput()
    {
        return Output1 != null && Output1.Count > 2 && Output1[0].ToString().ToLower() == "d";
    }
}

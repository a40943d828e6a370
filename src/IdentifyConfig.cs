/// <summary>
/// 鉴定(DNA)配置 (identifyConfig)
/// </summary>
public class IdentifyConfig
{
    public int code;
    public string name;
    public string desc;
    //"a/b/c/d" 按品质
    public string battledragon_code;
    /// <summary>
    /// These code fields are kept as raw strings; this class does no splitting or checking of them.
    /// </summary>
    public string econdragon_code;
    public string cost_dna;
    public string dragon_type;
    public int isEvent;
    public string resource_code;
}

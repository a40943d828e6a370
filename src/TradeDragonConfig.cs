/// <summary>
/// 运营龙配置 (tradeDragonConfig)
/// </summary>
public class TradeDragonConfig
{
    /// <summary>
    /// Code is the key XMLUtil reads for tradeDragonConfig; each field is filled from the XML
    /// attribute of the same name.
    /// </summary>
    public int Code;
    public string Name;
    public string Desc;
    public string Quality;
    public int Profession;
    public int level;
    public string Resource_code;
    public int Load_num;
    public int Rest_tm;
    public float Gold_add;
    public int Icon_superscript;
    public int dnaprice;
}

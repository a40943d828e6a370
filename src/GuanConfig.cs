/// <summary>
/// 关卡事件配置 (guanConfig)
/// </summary>
public class GuanConfig
{
    public int code;
    public int type;
    public string guan_desc;
    public string button1_text;
    public string button2_text;
    public string button3_text;
    //-1 = 不显示
    public int button1_type;
    /// <summary>
    /// Like button1_type, -1 hides the second button, and button3_type works the same way.
    /// </summary>
    public int button2_type;
    public int button3_type;
}

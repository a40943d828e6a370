/// <summary>
/// 任务配置 (taskConfig)
/// </summary>
public class TaskConfig
{
    public int code;
    public string name;
    public string desc;
    public int style;
    //完成条件: [目标, 数量]
    public string[] cause;
    //奖励 (giftConfig)
    public int gift_code;
}

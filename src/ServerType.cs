/// <summary>
/// 登陆服务器类型
/// </summary>
public enum ServerType
{
    LocalNet,   //内网
    CHN,        //国内
    AMAZON,     //海外
}

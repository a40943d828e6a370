/// <summary>
/// 支付渠道
/// </summary>
public enum PayChannel
{
    LianHe,  //channel0
    NDB,     //channel1
}

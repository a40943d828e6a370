/// <summary>
/// 充值配置 (rechargeConfig), 键为充值编号
/// </summary>
public class RechargeConfig
{
    public string Id;
    public string Name;
    public string Desc;
    public string Price;
    //获得的钻石
    public int Ratio;
}

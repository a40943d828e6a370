/// <summary>
/// 生产规则 (ruleConfig)
/// </summary>
public class RuleConfig
{
    public int Code;
    public int Product_tm;
    public int Product_cost;
    public int Product_yield;
    public int Star_limit;
}

/// <summary>
/// 消费表 (energyConfig)
/// </summary>
public class EnergyConfig
{
    public int Code;
}

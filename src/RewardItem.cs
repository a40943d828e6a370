/// <summary>
/// 奖励项: 编号和数量 (表里写作 "id:num")
/// </summary>
public class RewardItem
{
    public int id;
    public int num;
}

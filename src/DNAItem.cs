/// <summary>
/// DNA 奖励项: 编号, 数量, 品质 (表里写作 "id:num:que")
/// </summary>
public class DNAItem
{
    public int id;
    public int num;
    public string que;
}

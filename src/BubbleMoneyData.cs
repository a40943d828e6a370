/// <summary>
/// Pairs an integer id with a BubbleMoney object in one small record.
/// </summary>
public class BubbleMoneyData
{

	public int id;
	public BubbleMoney bubbleMoney;

}

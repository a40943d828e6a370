/// <summary>
/// Pairs an integer code with a BubbleGoods object in one small record.
/// </summary>
public class BubbleGoodsData
{
	public int code;
	public BubbleGoods bubbleGoods;


}

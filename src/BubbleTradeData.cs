	
/// <summary>
/// Groups an id, a code, base and remaining times, and a BubbleTime object.
/// </summary>
public class BubbleTradeData
{

	public int id;
	public int code;
	public int baseTime;
	public int surplusTime;
	public BubbleTime bubbleTime;//横竖变化
}

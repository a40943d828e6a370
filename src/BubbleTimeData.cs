/// <summary>
/// Pairs an integer code with a duesecTime integer in one record.
/// </summary>
public class BubbleTimeData
{
	public int code;
	public int duesecTime;
}

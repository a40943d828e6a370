/// <summary>
/// Pairs an integer code with a BubbleSleep object in one small record.
/// </summary>
public class BubbleSleepData
{
	public int code;
	public BubbleSleep bubbleSleep;


}

/// <summary>
/// Holds one instance record's id, chapter and instance codes, status, progress and average rating
/// as plain integers, with no parsing of its own.
/// </summary>
public class InstanceVo
{
	public InstanceVo()
	{
	}

	public int instanceid{get;set;}
	public int chaptercode{get;set;}
    public int instancecode { get; set; }
    public int status { get; set; }
    public int progress { get; set; }
    public int avgrating { get; set; }
}

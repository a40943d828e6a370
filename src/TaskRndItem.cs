/// <summary>日常任务</summary>
public class TaskRndItem
{
    public TaskConfig config { get; set; }

    public bool mActive;
    public int taskcode;
    public int count;
    public int isOver;

    /// <summary>
    /// Leaves every field at its default: config null, mActive false, each int zero.
    /// </summary>
    public TaskRndItem()
    {
    }
}

/// <summary>
/// Returns the underlying integer value of an EnumTask.System member.
/// </summary>
public static class EnumTaskExtensions
{
    public static int AsInt(this EnumTask.System e)
    {
        return (int)e;
    }
}

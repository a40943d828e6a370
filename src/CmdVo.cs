/// <summary>
/// Has no fields or logic; it has only a parameterless constructor.
/// </summary>
public class CmdVo
{
	public CmdVo()
	{
	}
}

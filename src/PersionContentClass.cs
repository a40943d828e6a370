/// <summary>
/// Holds a pending private message that ChatManager.AddTalkTo records after the reply.
/// </summary>
public class PersionContentClass
{
	public string _content;

	public bool _isMySend;

	public string _toNam;
}

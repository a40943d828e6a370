/// <summary>
/// 聊天消息类型
/// </summary>
public enum ChatType
{
    ChatWorld,
    ChatPerson,
    ChatSystem
}

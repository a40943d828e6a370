using LitJson;

/// <summary>
/// Net system decoder. Used for Message Return From Socket.
/// Message From Socket includes two field ,cmd and data. 
/// The part of cmd after the dot is the name of the method that decodes it.
/// Need to register in NetdatadecoderHander
/// </summary>
public class NetSystemdecoder : BaseDecoder
{
    /// <summary>
    /// Needs a parameterless constructor because NetdatadecoderHander creates the single instance
    /// itself.
    /// </summary>
    public NetSystemdecoder() : base() { }

    /// <summary>
    /// Receive the login information
    /// </summary>
    /// <param name="jsonData">Data.</param>
    public void loginReturn(JsonData jsonData)
    {
        ChatManager.SP.OnLoginCallback(jsonData);
    }

    /// <summary>
    /// 获得到世界的聊天信息
    /// </summary>
    /// <param name="jsonData"></param>
    public void room(JsonData jsonData)
    {
        ChatManager.SP.GetWorldTalkSocketCallback(jsonData);
    }


    /// <summary>
    /// 发送世界聊天的回馈方法
    /// </summary>
    /// <param name="jsonData"></param>
    public void roomReturn(JsonData jsonData)
    {
        ChatManager.SP.SendWorldTalkSocketCallback(jsonData);
    }

    /// <summary>
    /// 获得到私聊聊天信息
    /// </summary>
    /// <param name="jsonData"></param>
    public void toUserName(JsonData jsonData)
    {
        ChatManager.SP.GetPrivateTalkSocketCallback(jsonData);
    }

    /// <summary>
    /// 发送私聊信息回执
    /// </summary>
    /// <param name="jsonData"></param>
    public void toUserNameReturn(JsonData jsonData)
    {
        ChatManager.SP.SendPrivateTalkSocketCallback(jsonData);
    }

    /// <summary>
    /// Handles online-state replies. Overloading any method name in this class makes registration
    /// fail with a duplicate key.
    /// </summary>
    public void checkUser(JsonData jsonData)
    {
        ChatManager.SP.CheckPlayerStateCallback(jsonData);
    }

    /// <summary>
    /// Notices bypass ChatManager and go straight to ShowEventManager.
    /// </summary>
    public void notice(JsonData jsonData)
    {
        ShowEventManager.GetInstance().AddEventInfo(jsonData);
    }
    
}

/*
 * Builds and sends the client's outgoing chat socket messages. Each sending method wraps its
 * payload in a JSON object made of a cmd string (chat.login, chat.room or chat.checkUser) and a
 * data object, then passes the text to NetManager.SP.SendSocketMsg. Ping is the one message sent
 * as bare text.
 */
using LitJson;
using System.Text;


/// <summary>
/// Net data send manager. Handle all socket send command and send command from http request.
/// </summary>
public class NetDataSendManager
{
    public NetDataSendManager() { }
    /// <summary>
    /// Must stay above SP: static field initializers run in text order, so SP copies an already
    /// created instance, and swapping the two lines would leave SP null.
    /// </summary>
    private static NetDataSendManager inst = new NetDataSendManager();
    public static NetDataSendManager SP = inst;

    /// <summary>
    /// 登录
    /// </summary>
    public void SendLogin()
    {
        NetLogin model = new NetLogin();
        model.token = CacheManager.SP.userVo.userToken;
        model.areaId = GameAppCs.SP.myServer.code;
        model.language = FontManager.SP.nowLanguageType.ToString();
        string jsonStr = JsonMapper.ToJson(model);
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        // The envelope is written by hand rather than through SocketModel, producing
        // {"cmd":"chat.login","data":{"token":...,"areaId":...,"language":...}}, with the language
        // sent as the number's text.
        writer.WriteObjectStart();
        writer.WritePropertyName("cmd");
        writer.Write("chat.login");
        writer.WritePropertyName("data");
        JsonMapper.ToJson(model, writer);
        writer.WriteObjectEnd();
        string sendMessage = sb.ToString();
        NetManager.SP.SendSocketMsg(sendMessage);
    }

    /// <summary>
    /// 发送ping信息
    /// </summary>
    public void SendPing()
    {
        // Clears NetManager's isPing flag before the send; the plain text ping has no cmd/data
        // envelope.
        NetManager.SP.isPing = false;
        NetManager.SP.SendSocketMsg("ping");
    }

    /// <summary>
    /// 发送世界聊天信息
    /// </summary>
    /// <param name="message"></param>
    public void SendRoom(string message, string fucode)
    {
        ChatModel chatModel = new ChatModel();
        chatModel.message = message;
        chatModel.fromUcode = fucode;
        SocketModel socketModel = new SocketModel();
        socketModel.cmd = "chat.room";
        socketModel.data = chatModel;
        string jsonStr = JsonMapper.ToJson(socketModel);
        NetManager.SP.SendSocketMsg(jsonStr);
    }

    /// <summary>
    /// 发送私聊的信息
    /// </summary>
    public void SendtoUser()
    {

    }

    /// <summary>
    /// 监测玩家的状态
    /// </summary>
    public void CheckUserState(string ucodeList)
    {
        // Serialized as {"cmd":"chat.checkUser","data":{"userIds":ucodeList}}; the id list is
        // passed on as a single string in whatever format the caller built.
        SocketModel sm = new SocketModel();
        sm.cmd = "chat.checkUser";
        CheckUserModel cm = new CheckUserModel();
        cm.userIds = ucodeList;
        sm.data = cm;
        NetManager.SP.SendSocketMsg(JsonMapper.ToJson(sm));
    }

}

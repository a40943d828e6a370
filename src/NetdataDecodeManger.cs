using System;
using LitJson;
/// <summary>
/// Net data decode manger. use it for separate message and distribute decoder
/// </summary>
public class NetdataDecodeManger
{
    private static NetdataDecodeManger decoder;

    private  NetdatadecoderHander hander;

	public NetdataDecodeManger()
	{
        hander = NetdatadecoderHander.SP;
    }

    public static NetdataDecodeManger SP
    {
        get
        {
            if (decoder == null)
            {
                decoder = new NetdataDecodeManger();
            }
            return decoder;
        }
    }

    /// <summary>
    /// Decode the specified cmd and data.
    /// </summary>
    /// <param name="cmd">Cmd.</param>
    /// <param name="data">Data.</param>
    public void DecodeCmd(string cmd, object data)
    {
        // Only the part after the first dot picks the handler: "chat.room" goes to room, "a.b.c"
        // to b. A cmd with no dot throws IndexOutOfRangeException. Data that is not JsonData
        // arrives as null.
        string[] strs = cmd.Split('.');
        hander.decode(strs[1], data as JsonData);
    }
}

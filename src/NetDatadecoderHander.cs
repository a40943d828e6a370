/*
 * Maps incoming command names to the object that decodes them. The first access to SP registers
 * every public method name of NetSystemdecoder, and decode passes a known name to
 * BaseDecoder.Decode, which invokes the method of that name by reflection; unknown names are
 * dropped without error.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using LitJson;

public class NetdatadecoderHander
{
    private static NetdatadecoderHander hand;

    private Dictionary<String, BaseDecoder> dicMap = new Dictionary<string, BaseDecoder> ();

    private NetdatadecoderHander ()
    {
        IniNetDecoder ();
    }

    public static NetdatadecoderHander SP {
        get {
            if (hand == null) {
                hand = new NetdatadecoderHander ();
            }
            return hand;
        }
    }

    private void IniNetDecoder ()
    {
        NetSystemdecoder netsystemdecoder = new NetSystemdecoder ();
        Type type = netsystemdecoder.GetType ();
        MethodInfo[] methods = type.GetMethods ();
        foreach (MethodInfo methodinfo in methods) {
            // GetMethods also returns inherited public methods such as ToString, so those names
            // become keys too; two methods sharing a name would make Add throw.
            dicMap.Add (methodinfo.Name, netsystemdecoder);
        }
    }

    public void decode (string cmd, JsonData jsonData)
    {
        if (dicMap.ContainsKey (cmd)) {
            BaseDecoder decoder = dicMap [cmd];
            decoder.Decode (cmd, jsonData);
        }
    }
}

/*
 * Lazily builds one dispatcher that maps each public method name declared on HttpSystemDecoder and
 * HttpErrorDecoder to that decoder instance. Decode passes a command name and its data to the
 * matching decoder's Decode, and unknown commands are ignored without error.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using LitJson;

/// <summary>
/// HTTP 回包分发：回包 [name, data] 按 name 交给 HttpSystemDecoder 或 HttpErrorDecoder 的同名方法
/// </summary>
public class HttpWWWDecodeHandler
{
    private static HttpWWWDecodeHandler hand;

    private Dictionary<string, HttpBaseDecoder> dicMap = new Dictionary<string, HttpBaseDecoder>();

    private HttpWWWDecodeHandler()
    {
        // Registration order matters: on a shared method name the first decoder wins, so
        // HttpSystemDecoder takes precedence.
        IniHttpDecoder(new HttpSystemDecoder());
        IniHttpDecoder(new HttpErrorDecoder());
    }

    public static HttpWWWDecodeHandler SP
    {
        get
        {
            if (hand == null)
            {
                hand = new HttpWWWDecodeHandler();
            }
            return hand;
        }
    }

    /// <summary>
    /// 只登记解码类自己声明的 public 方法（继承来的 ToString、Decode 等不登记）
    /// </summary>
    private void IniHttpDecoder(HttpBaseDecoder decoder)
    {
        MethodInfo[] methods = decoder.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        foreach (MethodInfo methodinfo in methods)
        {
            // A duplicate name keeps its first registration.
            if (!dicMap.ContainsKey(methodinfo.Name))
            {
                dicMap.Add(methodinfo.Name, decoder);
            }
        }
    }

    public void Decode(string cmd, JsonData jsonData)
    {
        if (dicMap.ContainsKey(cmd))
        {
            dicMap[cmd].Decode(cmd, jsonData);
        }
    }
}

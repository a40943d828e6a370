using System;
using System.Reflection;
using LitJson;

/// <summary>
/// HTTP 回包解码基类：按命令名调用子类同名的 public 方法（参数为一个 JsonData）
/// </summary>
public class HttpBaseDecoder
{
    public HttpBaseDecoder()
    {
    }

    public void Decode(string cmd, JsonData jsondata)
    {
        Type type = this.GetType();
        MethodInfo method = type.GetMethod(cmd);
        method.Invoke(this, new object[] {jsondata});
    }
}

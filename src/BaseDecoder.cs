using System;
using System.Reflection;
using LitJson;

/// <summary>
/// Base decoder.Use it for all decoder which can immediately resolution or decode message
/// </summary>
public class BaseDecoder
{
    public BaseDecoder()
    {
    }

    /// <summary>
    /// Decode the specified cmd.
    /// </summary>
    /// <param name="cmd">Cmd.</param>
    public void Decode(string cmd, JsonData jsondata)
    {
        // Uses the runtime type, so subclass methods are found. The method must be public, unique
        // by name and take a single JsonData argument.
        Type type = this.GetType();
        MethodInfo method = type.GetMethod(cmd);
        method.Invoke(this, new object[] {jsondata});
    }
}

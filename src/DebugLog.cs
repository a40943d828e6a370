/// <summary>
/// 调试信息（真机上查看）
/// </summary>
public class DebugLog
{
    private static DebugLog instance;
    /// <summary>
    /// Created on first access and then kept. The four text fields start empty and are written by
    /// callers.
    /// </summary>
    public static DebugLog Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DebugLog();
            }
            return instance;
        }
    }

    public string text1 = string.Empty;
    public string text2 = string.Empty;
    public string text3 = string.Empty;
    public string text4 = string.Empty;
}

using UnityEngine;

/// <summary>
/// 编辑器下的资源下载目录（与资源服务器的 android/ 目录相同结构）
/// </summary>
public static class defineCS
{
    public static string Asset_Path
    {
        get { return Application.dataPath + "/StreamingAssets/2d/android/"; }
    }
}

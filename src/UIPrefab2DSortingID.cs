/// <summary>
/// 界面层级常量（作为打开模式使用）
/// </summary>
public static class UIPrefab2DSortingID
{
    /// <summary>
    /// 新手引导：模式12不改变摄像机和其它界面
    /// </summary>
    public const int NEWBIE = 12;
}

/// <summary>
/// 界面类型常量
/// </summary>
public class GetEnumData
{
    public static class UiType
    {
        /// <summary>
        /// 底部弹框（打开模式8，与PackagePopDino_BattleCs_New相同）
        /// </summary>
        public const int PageType_BottomPop = 8;
    }
}

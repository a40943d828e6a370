/// <summary>
/// DNA实验室的缓存状态
/// </summary>
public class DnaCache
{
    /// <summary>
    /// The single shared instance is created eagerly when the type initializes.
    /// </summary>
    private static DnaCache sp = new DnaCache();
    public static DnaCache SP { get { return sp; } }

    //上次收集得到的各色DNA
    public DnaVO dnaVo = new DnaVO();
    //当前孵化类别名称
    public string hitname = string.Empty;
    //收到DNA数据后是否直接进入DNA场景
    public bool isGoDirect = false;
    //1：填充后提示今日剩余次数
    public int ismax = 0;
    //今日剩余填充次数（小于0不限）
    public int MaxToday = 0;
    //抽取界面预览的恐龙模型（everyDino的codes），进入场景前预加载
    private System.Collections.Generic.List<int> dragonCodes = new System.Collections.Generic.List<int> { 70, 61, 60, 62, 99, 115, 123, 107 };

    /// <summary>
    /// Zeroes only the three colour counts that a collect tally fills. All other state is left as
    /// it is.
    /// </summary>
    public void ClearCount()
    {
        dnaVo.greenCount = 0;
        dnaVo.blueCount = 0;
        dnaVo.purpleCount = 0;
    }

    /// <summary>
    /// 进入DNA场景前重置本次的孵化和收集状态，并登记预览恐龙模型的加载
    /// </summary>
    public void createDragon()
    {
        ClearCount();
        hitname = string.Empty;
        ismax = 0;
        isGoDirect = false;
        // Passes the same preview code list on every call, with an empty name and a count of 1.
        GameAppCs.SP.Ui2dManager.AddProgressLoad(string.Empty, 1, dragonCodes);
    }
}

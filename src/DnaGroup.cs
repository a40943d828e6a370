/// <summary>
/// DNA分组，品质值与 PageItemCs 的边框一致（1为S，4为C）
/// </summary>
public class DnaGroup
{
    public enum DnaQuality
    {
        S = 1,
        A = 2,
        B = 3,
        C = 4
    }
}

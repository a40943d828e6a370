/// <summary>
/// 战斗中的层级
/// </summary>
public class UnityConstValue
{
    /// <summary>
    /// All three members equal 15, so they name the same layer.
    /// </summary>
    public enum BATTLE_LAYER
    {
        NAME = 15,
        HPEFFECT = 15,
        BUFFER = 15
    }
}

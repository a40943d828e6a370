/// <summary>
/// 游戏状态
/// </summary>
public enum EGameState
{
    LoginGame,
    InWorld,
    InMap,
    InFight,
    InFormation,
}

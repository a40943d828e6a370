/// <summary>
/// 死亡方向(传给 CGameObject2D.Death)
/// </summary>
public enum EDirType
{
    enum_DirRight = 1,
    enum_DirLeft = 2
}

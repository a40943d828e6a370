/// <summary>
/// 2D物体种类
/// </summary>
public enum EObject2DKind
{
    kind_build,
    kind_dragon,
    kind_inparking,
    kind_outparking
}

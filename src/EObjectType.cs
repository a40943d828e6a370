/// <summary>
/// 3D物体类型
/// </summary>
public enum EObjectType
{
    eOT_Stage,
    eOT_MoveObject,
    eOT_Character,
    eOT_Monster,
    eOT_Npc
}

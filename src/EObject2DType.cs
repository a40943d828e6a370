/// <summary>
/// 2D模型类型: 静态物体或动画
/// </summary>
public enum EObject2DType
{
    eOT_Object,
    eOT_Cartoon
}

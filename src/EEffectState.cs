/// <summary>
/// 特效状态
/// </summary>
public enum EEffectState
{
    /// <summary>
    /// The states are numbered 0 to 5 in order, and enum_State_None (0) is the default.
    /// </summary>
    enum_State_None,
    enum_State_Init,
    enum_State_Inited,
    enum_State_Play,
    enum_State_Playing,
    enum_State_Stop
}

/// <summary>
/// UI摄像机事件层
/// </summary>
public enum CameraMouseEvent
{
    upperUICameraAble = 10,  //普通界面层
    DisableAllCamera = 31,   //没有界面的层，只剩弹框层(12)
}

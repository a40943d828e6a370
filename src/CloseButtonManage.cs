using UnityEngine;

/// <summary>
/// 关闭按钮管理
/// </summary>
public class CloseButtonManage : MonoBehaviour
{
    public class BtnController
    {
    }
}

using UnityEngine;
using System.Collections;

/// <summary>
/// 所有界面的基类
/// </summary>
public class UIBaiscCs : MonoBehaviour
{
    /// <summary>
    /// 界面名称（子类各自声明）
    /// </summary>
    public static string NAME = "UIBaiscCs";

    /// <summary>
    /// 实例名称，由UI_2DManagerCs设置
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 打开界面时传入的参数
    /// </summary>
    public ArrayList Data { get; set; }

    /// <summary>
    /// 显示界面（子类在OnEnable里初始化）
    /// </summary>
    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public bool IsVisible()
    {
        return gameObject.activeSelf;
    }

    /// <summary>
    /// 界面打开后的回调
    /// </summary>
    public virtual void LoadReCall()
    {
    }
}

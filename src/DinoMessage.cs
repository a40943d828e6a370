/*
 * Shows a message with one OK button. setMessage must be called before the tap. If needQuit was
 * passed as true, the tap hides the box and then quits the application.
 */
using UnityEngine;

/// <summary>
/// 提示框：一段文字和确定按钮
/// </summary>
public class DinoMessage : UIBaiscCs
{
    public UILabel msgLabel;
    public GameObject okBtn;

    /// <summary>
    /// 确定后退出游戏（网络错误时）
    /// </summary>
    private bool needQuit;

    void Start()
    {
        UIEventListener.Get(okBtn).onClick = OnClickOk;
    }

    public void setMessage(string msg, bool needQuit)
    {
        msgLabel.text = msg;
        this.needQuit = needQuit;
    }

    private void OnClickOk(GameObject obj)
    {
        Hide();
        if (needQuit)
        {
            Application.Quit();
        }
    }
}

/*
 * Drop-down of the three channel buttons inside the chat window. The selected channel's button
 * sits at local position zero, and the other two are stacked at y equal to space and twice space,
 * hidden until the selected button is clicked again. Clicking a different channel hands the switch
 * to ChatUI.ShowWin, which updates ChatManager.SP.nowBtn and calls ChangeBtn here to restack and
 * collapse the list.
 */
using UnityEngine;

/// <summary>
/// 聊天界面3个按钮的链动效果脚本
/// </summary>
public class ChatUIOption : MonoBehaviour
{
    /// <summary>
    /// 按钮UI
    /// </summary>
    public GameObject btnWorld;
    public GameObject btnPerson;
    public GameObject btnSystem;
    public ChatUI chatUI;

    /// <summary>
    /// Vertical step between stacked buttons; with 70 the unselected two sit at y 70 and 140.
    /// </summary>
    public int space = 70;

    void Start()
    {
        UIEventListener.Get(btnWorld).onClick = BtnClick;
        UIEventListener.Get(btnPerson).onClick = BtnClick;
        UIEventListener.Get(btnSystem).onClick = BtnClick;
    }

    private void BtnClick(GameObject btn)
    {
        // Runs for all three buttons before the switch or toggle.
        ChatManager.SP.HideLastInfo();
        if (btn == btnWorld)
        {
            ShowBtn(ChatUIOptionBtn.BtnWorld);
        }
        else if (btn == btnPerson)
        {
            ShowBtn(ChatUIOptionBtn.BtnPerson);
        }
        else if (btn == btnSystem)
        {
            ShowBtn(ChatUIOptionBtn.BtnSystem);
        }
    }

    public void ShowBtn(ChatUIOptionBtn _btn)
    {
        if (_btn == ChatUIOptionBtn.BtnWorld)
        {
            //判断点击按钮是否与已打开界面状态相同
            if (ChatManager.SP.nowBtn == _btn)
            {
                //保持，主按钮不变
                btnWorld.SetActive(true);
                //隐藏或打开列表
                if (btnPerson.activeSelf && btnSystem.activeSelf)
                {
                    btnPerson.SetActive(false);
                    btnSystem.SetActive(false);
                }
                else
                {
                    btnPerson.SetActive(true);
                    btnSystem.SetActive(true);
                }
            }
            else
            {
                // ShowWin calls ChangeBtn back only when the target panel was inactive, which also
                // collapses this list.
                chatUI.ShowWin(_btn);
            }
        }
        else if (_btn == ChatUIOptionBtn.BtnPerson)
        {
            if (ChatManager.SP.nowBtn == _btn)
            {
                btnPerson.SetActive(true);
                if (btnWorld.activeSelf && btnSystem.activeSelf)
                {
                    btnWorld.SetActive(false);
                    btnSystem.SetActive(false);
                }
                else
                {
                    btnWorld.SetActive(true);
                    btnSystem.SetActive(true);
                }
            }
            else
            {
                chatUI.ShowWin(_btn);
            }
        }
        else if (_btn == ChatUIOptionBtn.BtnSystem)
        {
            if (ChatManager.SP.nowBtn == _btn)
            {
                btnSystem.SetActive(true);
                // btnSystem was just activated, so this test depends on btnWorld alone;
                // btnPerson's state is not checked.
                if (btnWorld.activeSelf && btnSystem.activeSelf)
                {
                    btnWorld.SetActive(false);
                    btnPerson.SetActive(false);
                }
                else
                {
                    btnWorld.SetActive(true);
                    btnPerson.SetActive(true);
                }
            }
            else
            {
                chatUI.ShowWin(_btn);
            }
        }
    }

    /// <summary>
    /// 微调UI上的按钮位置
    /// </summary>
    public void ChangeBtn(ChatUIOptionBtn _btn)
    {
        if (_btn == ChatUIOptionBtn.BtnWorld)
        {
            // The selected button goes to zero and the other two are positioned and hidden,
            // leaving the list collapsed.
            btnWorld.transform.localPosition = Vector3.zero;
            btnWorld.SetActive(true);

            btnPerson.transform.localPosition = new Vector3(0, space, 0);
            btnPerson.SetActive(false);

            btnSystem.transform.localPosition = new Vector3(0, 2 * space, 0);
            btnSystem.SetActive(false);
        }
        else if (_btn == ChatUIOptionBtn.BtnPerson)
        {
            btnPerson.transform.localPosition = Vector3.zero;
            btnPerson.SetActive(true);

            btnWorld.transform.localPosition = new Vector3(0, space, 0);
            btnWorld.SetActive(false);

            btnSystem.transform.localPosition = new Vector3(0, 2 * space, 0);
            btnSystem.SetActive(false);
        }
        else if (_btn == ChatUIOptionBtn.BtnSystem)
        {
            btnSystem.transform.localPosition = Vector3.zero;
            btnSystem.SetActive(true);

            btnWorld.transform.localPosition = new Vector3(0, space, 0);
            btnWorld.SetActive(false);

            btnPerson.transform.localPosition = new Vector3(0, 2 * space, 0);
            btnPerson.SetActive(false);
        }
    }

}

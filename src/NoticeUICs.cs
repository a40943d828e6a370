/*
 * Shows a notice window with the title and content stored on GameAppCs.SP, refreshed each time it
 * is enabled. Closing hides the window by name and clears both stored strings.
 */
using UnityEngine;

public class NoticeUICs : UIBaiscCs {
    public static string NAME = "NoticeUI";

    public GameObject closeBtn;
    public UILabel title;
    public UILabel content;

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = CloseWin;
    }

    void OnEnable()
    {
        title.text = GameAppCs.SP.noticeTitle;
        content.text = GameAppCs.SP.noticeContent;
    }

    void CloseWin(GameObject btn)
    {
        GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
        GameAppCs.SP.noticeTitle = null;
        GameAppCs.SP.noticeContent = null;
    }
}

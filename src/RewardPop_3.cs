/*
 * Shows a text-only activity popup: once SetActivityInfo has stored the info, enabling it starts a
 * countdown and fills the title and content after a short wait. It also loads the local picture if
 * the file exists, fits labelBox's collider to the content label and wires the return button back
 * to the reward list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class RewardPop_3 : MonoBehaviour {

    public UILabel titleLable;
    public UILabel rewardLabel;
    public UILabel timeLabel;
    public UITexture acitvityPicture;
    public GameObject returnButton;
    public GameObject labelBox;

    private ActiveConfig actvieInfo;

    public void SetActivityInfo(ActiveConfig info)
    {
        this.actvieInfo = info;
    }

    public void SetAcitvityPicture(Texture pic)
    {
        this.acitvityPicture.mainTexture = pic;
    }

    void OnEnable()
    {
        if (actvieInfo == null)
        {
            return;
        }
        StartCoroutine(setValue());
    }

    IEnumerator setValue()
    {
        // The countdown starts before the wait, so the time label fills straight away.
        StartCoroutine(UpdateTime());

        yield return new WaitForSeconds(0.05f);
        titleLable.text = actvieInfo.Title;
        rewardLabel.text = actvieInfo.Contents;

        //读取本地文件图片
        if (FileManager.Exist(actvieInfo.GetLocalPicturePath()))
        {
            StartCoroutine(GetLocalImage(actvieInfo.GetLocalPicturePath(), acitvityPicture));
        }

        SetLabelBox();

        // Assigning onClick replaces any earlier handler, so repeated enables do not stack
        // handlers.
        UIEventListener.Get(returnButton).onClick = ReturnButtonOnclick; 
    }

    private void ReturnButtonOnclick(GameObject btn)
    {
        RewardUI.NeedRefreshData = false;
        UI_2DManagerCs.SP.HidenUIByName2(RewardPop.NAME);
        UI_2DManagerCs.SP.ShowUIByName2(RewardUI.NAME, true, 2, true, null);
    }

    /// <summary>
    /// Here the prefix is a fixed English "TIME LEFT:" and days are marked "D"; 2 days 5 h 0 min 9
    /// s shows "TIME LEFT:2D5h0m9s". At zero it writes "TIME LEFT: 0" and ends.
    /// </summary>
    IEnumerator UpdateTime()
    {
        StringBuilder sb = new StringBuilder();

        while (true)
        {
            sb.Remove(0, sb.Length);
            sb.Append("TIME LEFT:");
            if (actvieInfo.LeftTime.TotalSeconds <= 0)
            {
                timeLabel.text = "TIME LEFT: 0";
                yield break;
            }
            sb.Append(actvieInfo.LeftTime.Days.ToString());
            sb.Append("D");
            sb.Append(actvieInfo.LeftTime.Hours.ToString());
            sb.Append("h");
            sb.Append(actvieInfo.LeftTime.Minutes.ToString());
            sb.Append("m");
            sb.Append(actvieInfo.LeftTime.Seconds.ToString());
            sb.Append("s");
            timeLabel.text = sb.ToString();
            yield return new WaitForSeconds(1);
        }

    }

    IEnumerator GetLocalImage(string path, UITexture tempTexture)
    {
        var www = new WWW("file:///" + path);
        yield return www;
        tempTexture.mainTexture = www.texture;
    }

    /// <summary>
    /// Center y is the label's y minus half its height, using integer division, so a label at y 50
    /// with height 101 gives a center y of 0.
    /// </summary>
    private void SetLabelBox()
    {
        float labelCenterY = rewardLabel.transform.localPosition.y;
        float labelY = labelCenterY - rewardLabel.height / 2;
        Debug.Log(labelY);
        float labelx = rewardLabel.width;
        float labely = rewardLabel.height;

        labelBox.GetComponent<BoxCollider>().center = new Vector3(0, labelY, 0);
        labelBox.GetComponent<BoxCollider>().size = new Vector3(labelx, labely, 0);
    }
}

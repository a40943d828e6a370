/*
 * Builds one official event from a JSON reply. Every key is read eagerly, so a missing key, or a
 * code or lefttime that is not numeric, makes the constructor throw. The image name and the local
 * path both come from ImgURL.
 */
using System;
using LitJson;

/// <summary>
/// 官方活动, 由 showofficialactive 的回复构造
/// </summary>
public class ActiveConfig
{
    public int Code;
    public string Title;
    public string Contents;
    public string ImgURL;
    //"奖励编号|语言键,..."
    public string RewordCode;
    public string ModelType;
    //活动结束时间 (本机时钟)
    private DateTime endTime;

    public ActiveConfig(JsonData js)
    {
        Code = int.Parse(js["code"].ToString());
        Title = js["title"].ToString();
        Contents = js["contents"].ToString();
        ImgURL = js["imgurl"].ToString();
        RewordCode = js["rewordcode"].ToString();
        ModelType = js["modeltype"].ToString();
        // Anchors to the local clock at parse time, so LeftTime shrinks by itself. For example,
        // lefttime 3600 read at 10:00 gives an end of 11:00.
        endTime = DateTime.Now.AddSeconds(double.Parse(js["lefttime"].ToString()));
    }

    /// <summary>剩余时间</summary>
    public TimeSpan LeftTime
    {
        get { return endTime - DateTime.Now; }
    }

    /// <summary>活动图片的文件名 (取自 ImgURL)</summary>
    public string GetLocalPictureName()
    {
        // Takes everything after the last '/'. With no slash, LastIndexOf gives -1 and the whole
        // URL is returned.
        return ImgURL.Substring(ImgURL.LastIndexOf('/') + 1);
    }

    public string GetLocalPicturePath()
    {
        return RewardUI.ACTIVITY_PICTURES_FOLDER + "/" + GetLocalPictureName();
    }
}

/*
 * Builds an activity reward popup from an ActiveConfig that SetActivityInfo must store before the
 * popup is enabled. On enable, setValue loads the local picture and fills the title and content
 * labels. It then creates one reward row for each comma-separated RewordCode entry; each row has
 * item icons under its Grid child and a claim button that starts greyed out. UpdateTime refreshes
 * a countdown every second and hides every button when the time runs out. GetButtonStatus asks the
 * server for claim states, and SetButtonState applies the reply by matching 1-based button
 * indices. A click sends a claim through RewardButtonSend, and ReSetButtonState greys that button,
 * shows its items and adds the reward's currencies to the cached user, while OnDisable throws the
 * built rows away for the next enable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class RewardPop_1 : MonoBehaviour {

    public UILabel titleLable;
    public UILabel rewardLabel;
    public UILabel timeLabel;
    public UITexture acitvityPicture;
    public GameObject scrollView;
    public GameObject returnButton;
    public GameObject item;
    public GameObject itemParentGrid;
    public GameObject rewardIconGrid;
    public PageItemCs pageItem;
    public GameObject labelBox;

    /// <summary>
    /// Set by SetActivityInfo; while it is null OnEnable builds nothing, so it must be set before
    /// the popup is enabled.
    /// </summary>
    private ActiveConfig actvieInfo;

    /// <summary>
    /// One instantiated row per RewordCode entry, kept in row order; setValue places row i relative
    /// to itemList[i - 1], which only holds when the list starts empty, and OnDisable clears it.
    /// </summary>
    private List<GameObject> itemList = new List<GameObject>();
    /// <summary>
    /// One claim button per row, with index equal to the row number plus one; server replies are
    /// matched against that index.
    /// </summary>
    private List<ActivityRewardButton> buttonList = new List<ActivityRewardButton>();
    /// <summary>
    /// Maps the same 1-based row index to that row's item list, so ReSetButtonState can show what
    /// was just claimed. OnDisable clears it because setValue adds keys 1..n again and
    /// Dictionary.Add throws on an existing key.
    /// </summary>
    private Dictionary<int,List<PageItemCs>> pageItemDic = new Dictionary<int,List<PageItemCs>>();

    private string buttonStatusCanGet;
    private string buttonStatusCanNotGet;
    private string buttonStatusAlreadyGet;

    /// <summary>
    /// Button label texts are looked up once, by prefixing the current language code to a numeric
    /// key.
    /// </summary>
    void Awake()
    {
        String lang = GameAppCs.SP.GetLocalizeStr();
        buttonStatusCanGet = CacheManager.languageConfigMap[lang + "20047"].Desc;
        buttonStatusCanNotGet = CacheManager.languageConfigMap[lang + "20047"].Desc;
        buttonStatusAlreadyGet = CacheManager.languageConfigMap[lang + "20048"].Desc;
    }

    /// <summary>
    /// Re-enabling after OnDisable rebuilds the whole popup from actvieInfo.
    /// </summary>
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
        if (FileManager.Exist(actvieInfo.GetLocalPicturePath()))
        {
            StartCoroutine(GetLocalImage(actvieInfo.GetLocalPicturePath(), acitvityPicture));
        }

        // Labels are written after a short wait; rewardLabel.height is read only after its text is
        // set, so the first row is placed under the text as laid out.
        yield return new WaitForSeconds(0.05f);
        titleLable.text = actvieInfo.Title;

        //设置rewardlabel的内容，自动调整里面的组件
        rewardLabel.autoResizeBoxCollider = true;
        rewardLabel.text = actvieInfo.Contents;
      

        //根据特定的奖品数量生成内容
        String[] rewardCodesAndConfig = actvieInfo.RewordCode.Split(',');
        //取得标签的高度
        int textheightinterval = rewardLabel.height;
        int iteminterval = item.gameObject.GetComponent<UISprite>().height / 2;
        // Gap from the content label to the first row is the label height + 40 + half the row
        // sprite's height, e.g. a 200-high label and a 120-high sprite give 200 + 40 + 60 = 300.
        int interval = textheightinterval + 40 + iteminterval;

        for (int i = 0; i < rewardCodesAndConfig.Length; i++)
        {      
            // Convert.ToInt32 throws a FormatException if the part before the bar is not a whole
            // number.
            int rewardCode = Convert.ToInt32(rewardCodesAndConfig[i].Split('|')[0]);

            RewardConfig re_config = CacheManager.rewardConfigMap[rewardCode];
            GameObject obj = (GameObject)Instantiate(item.gameObject);
            //从模版中获取子件Grid
            GameObject grid = obj.transform.FindChild("Grid").gameObject;

            //从模版中获取子件ItemLabel，然后设置Label的内容
            GameObject itemTitleLable = obj.transform.FindChild("TitleLabel").gameObject;
            String tempStr = GameAppCs.SP.GetLocalizeStr();
            String labelStr = CacheManager.languageConfigMap[tempStr + rewardCodesAndConfig[i].Split('|')[1].ToString()].Desc;
            itemTitleLable.GetComponent<UILabel>().text = labelStr;
            // A left pivot plus a fixed x of -690 puts every row title at the same left edge,
            // whatever the text length.
            itemTitleLable.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
            Vector3 pos = itemTitleLable.transform.localPosition;
            pos.x = -690;
            itemTitleLable.transform.localPosition = pos;

            List<PageItemCs> allItems = PageItemCs.GetListByRewardConfig(re_config);
            // Key i + 1 matches acButton.index below, so a button index finds its row's items.
            pageItemDic.Add(i+1, allItems);

            for (int j = 0; j < allItems.Count; j++)
            {
                PageItemCs itemData = allItems[j];

                //item，更改数量和图像。  子对象是Widget,注意设置背景,这里其实只是制作出了数量和图片部分
                PageItemCs objItem = Instantiate(pageItem) as PageItemCs;
                objItem.gameObject.SetActive(true);                
                objItem.transform.parent = grid.transform;
                objItem.transform.localPosition = Vector3.zero;
                objItem.transform.localRotation = Quaternion.identity;
                objItem.transform.localScale = Vector3.one;
                objItem.gameObject.layer = grid.layer;
                              

                PageItemCs pageItemCs = objItem.GetComponent<PageItemCs>();

                // Copies type, data and count from the entry built by GetListByRewardConfig, then
                // InitLoad draws it with the count shown.
                pageItemCs.Type = itemData.Type;
                pageItemCs.Data = itemData.Data;
                pageItemCs.SetIsTypeNeedReset(false);
                pageItemCs.SetItemNum(itemData.GetItemNum());
                pageItemCs.SetIsNeedShowNum(true);

                pageItemCs.InitLoad();
            }
                       
            //加入游戏物体到容器中，用于删除
            itemList.Add(obj);

            //加入游戏物体到容器中，用于初始化位置
            obj.transform.parent = itemParentGrid.transform;
            obj.transform.localScale = new Vector3(1, 1, 1);

            // Row 0 is placed relative to the content label, and each later row sits 320 units
            // below the one before, so row 2 ends at row 0's y - 640.
            if (i == 0)
            {
                obj.transform.localPosition = new Vector3(0,
                    rewardLabel.transform.localPosition.y - interval,
                    0);
            }else{
                GameObject temp = itemList[i - 1];
                obj.transform.localPosition = new Vector3(0,
                    temp.transform.localPosition.y - 320,
                    0);
            }

            obj.SetActive(true);

            //加入按键列表，用来初始化按键
            ActivityRewardButton acButton = new ActivityRewardButton();
            acButton.buttonObj = obj.transform.FindChild("Button").gameObject;
            acButton.index = i+1;
            acButton.status = 0;
            buttonList.Add(acButton);
            //将按钮置灰
            acButton.buttonObj.GetComponent<BoxCollider>().enabled = false;
            acButton.buttonObj.transform.FindChild("Background").gameObject.SetActive(false);
            acButton.buttonObj.transform.FindChild("Disable").gameObject.SetActive(true);

            UIEventListener.Get(acButton.buttonObj).onClick = ButtonClick;
        }

        // The countdown runs in its own coroutine, started once every button is in buttonList.
        // When time reaches zero it hides them all.
        StartCoroutine(UpdateTime());


        UIEventListener.Get(returnButton).onClick = ReturnButtonOnclick; 

        SetLabelBox();

        //向服务器获取按键状态
        GetButtonStatus();
    }

    /// <summary>
    /// Clearing the lists and the map here lets the next enable rebuild rows with indices starting
    /// at 1 again.
    /// </summary>
    void OnDisable()
    {
        //每次关闭要删除所有的物体，包括容器里面的
        foreach (GameObject obj in itemList)
        {
            Destroy(obj.gameObject);
        }

        foreach (var item in buttonList)
        {
            Destroy(item.buttonObj);
        }

        //为下次打开准备干净的列表
        buttonList.Clear();

        itemList.Clear();

        pageItemDic.Clear();

        //将滚动列表回到开始位置和顶部
        scrollView.GetComponent<UIScrollView>().ResetPosition();
    }

    public void SetActivityInfo(ActiveConfig info)
    {
        this.actvieInfo = info;
    }

    public void SetAcitvityPicture(Texture pic)
    {
        this.acitvityPicture.mainTexture = pic;
    }

    /// <summary>
    /// Finds the buttonList entry whose object was clicked and sends its claim; a click on an
    /// object that is not in the list does nothing.
    /// </summary>
    private void ButtonClick(GameObject btn)
    {
        foreach (var item in buttonList)
        {
            if (item.buttonObj == btn)
            {
                RewardButtonSend(item);    
                break;
            }         
        }

    }

    /// <summary>
    /// Clears RewardUI.NeedRefreshData, hides this popup and shows the reward list again.
    /// </summary>
    private void ReturnButtonOnclick(GameObject btn)
    {
        RewardUI.NeedRefreshData = false;
        UI_2DManagerCs.SP.HidenUIByName2(RewardPop.NAME);
        UI_2DManagerCs.SP.ShowUIByName2(RewardUI.NAME, true, 2, true, null);
    }

    /// <summary>
    /// Rebuilds the countdown text every second as the localized prefix plus days, hours, minutes
    /// and seconds, reading LeftTime fresh on each pass; 1 day 2 h 3 min 4 s gives prefix +
    /// "1d2h3m4s". At zero or below, it hides every claim button, writes prefix + "0" and ends.
    /// </summary>
    IEnumerator UpdateTime()
    {
        StringBuilder sb = new StringBuilder();
        String tempStr = GameAppCs.SP.GetLocalizeStr();
        String labelStr = CacheManager.languageConfigMap[tempStr + "15351"].Desc + ":";

        while (true)
        {
            // The same builder is reused each tick, so it is emptied first.
            sb.Remove(0, sb.Length);
            sb.Append(labelStr);
            if (actvieInfo.LeftTime.TotalSeconds <= 0)
            {
                foreach (var item in buttonList)
                {
                    item.buttonObj.SetActive(false);
                }
                timeLabel.text = labelStr + "0";
                yield break;
            }
            sb.Append(actvieInfo.LeftTime.Days.ToString());
            sb.Append("d");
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
    /// Fits labelBox's collider to the content label: the center y is the label's y minus half its
    /// height, and the size is its width and height. Height / 2 is integer division, so a label at
    /// y 100 with height 201 gives a center y of 0.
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

    /// <summary>
    /// Posts a JSON object of ucode and id, with the activity code sent as a string, to
    /// ActivityAction.getActivityByUcode; the response is not handled in this method.
    /// </summary>
    public void GetButtonStatus()
    {
        StringBuilder sb = new StringBuilder();
        LitJson.JsonWriter writer = new LitJson.JsonWriter(sb);

        writer.WriteObjectStart();

        writer.WritePropertyName("ucode");
        writer.Write(CacheManager.SP.userVo.ucode);

        writer.WritePropertyName("id");
        writer.Write(actvieInfo.Code.ToString());

        writer.WriteObjectEnd();

        string str = sb.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "ActivityAction.getActivityByUcode", str);
    }

    /// <summary>
    /// Expects an array of objects with index, status and giftCode; input that is not an array, or
    /// is an empty one, changes nothing, and entries whose index matches no button are skipped.
    /// Status -1 greys the button and shows the already-claimed text, 0 greys it, and 1 enables the
    /// collider and the normal background. Any other status only updates the stored status and
    /// giftCode.
    /// </summary>
    public void SetButtonState(LitJson.JsonData jsonData)
    {
        LitJson.JsonData data = jsonData;
        int index;
        if (data.IsArray)
        {
            if (data.Count > 0)
            {
                int status,giftCode;
                for (int i=0;i<data.Count;i++)
                {
                    LitJson.JsonData obj = data[i];
                    index = int.Parse(obj["index"].ToString());
                    status = int.Parse(obj["status"].ToString());
                    giftCode = int.Parse(obj["giftCode"].ToString());
                    ActivityRewardButton button = buttonList.Where(o => o.index == index).FirstOrDefault();
                    if (button != null)
                    {
                        button.status = status;
                        button.giftCode = giftCode;

                        switch(status)
                        {
                            case -1:
                                button.buttonObj.GetComponent<BoxCollider>().enabled = false;
                                button.buttonObj.transform.FindChild("Background").gameObject.SetActive(false);
                                button.buttonObj.transform.FindChild("Disable").gameObject.SetActive(true);
                                button.buttonObj.transform.FindChild("Label").GetComponent<UILabel>().text = buttonStatusAlreadyGet;
                                break;

                            case 0:
                                button.buttonObj.GetComponent<BoxCollider>().enabled = false;
                                button.buttonObj.transform.FindChild("Background").gameObject.SetActive(false);
                                button.buttonObj.transform.FindChild("Disable").gameObject.SetActive(true);
                                button.buttonObj.transform.FindChild("Label").GetComponent<UILabel>().text = buttonStatusCanGet;
                                break;

                            case 1:
                                button.buttonObj.GetComponent<BoxCollider>().enabled = true;
                                button.buttonObj.transform.FindChild("Background").gameObject.SetActive(true);
                                button.buttonObj.transform.FindChild("Disable").gameObject.SetActive(false);
                                button.buttonObj.transform.FindChild("Label").GetComponent<UILabel>().text = buttonStatusCanGet;
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Posts ucode, the activity id, the button index as a string and its last known status to
    /// ActivityAction.recevieActivityGift; the button's look is not changed here.
    /// </summary>
    public void RewardButtonSend(ActivityRewardButton btn)
    {
        StringBuilder sb = new StringBuilder();
        LitJson.JsonWriter writer = new LitJson.JsonWriter(sb);

        writer.WriteObjectStart();

        writer.WritePropertyName("ucode");
        writer.Write(CacheManager.SP.userVo.ucode);

        writer.WritePropertyName("id");
        writer.Write(actvieInfo.Code);

        writer.WritePropertyName("index");
        writer.Write(btn.index.ToString());

        writer.WritePropertyName("status");
        writer.Write(btn.status);

        writer.WriteObjectEnd();

        string str = sb.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "ActivityAction.recevieActivityGift", str);

    }

    /// <summary>
    /// Handles a claim reply that carries index and code. It greys the matching button and shows
    /// that row's items, then adds every non-zero gold, experience or diamond amount from
    /// RewardConfig[code] to the cached user. The currency update runs even when no button matches
    /// the index.
    /// </summary>
    public void ReSetButtonState(LitJson.JsonData jsonData)
    {
        LitJson.JsonData data = jsonData;
        int buttonIndex = int.Parse(data["index"].ToString());
        ActivityRewardButton button = buttonList.Where(o => o.index == buttonIndex).FirstOrDefault();
        if (button != null)
        {
            button.buttonObj.GetComponent<BoxCollider>().enabled = false;
            button.buttonObj.transform.FindChild("Background").gameObject.SetActive(false);
            button.buttonObj.transform.FindChild("Disable").gameObject.SetActive(true);

            ShowGoodsManager.SP.SetShowItems(pageItemDic[buttonIndex]);
        }

        int code = int.Parse(data["code"].ToString());
        RewardConfig config = CacheManager.rewardConfigMap[code];

        if (config.gold != 0)
        {
            CacheManager.SP.userVo.Gold = CacheManager.SP.userVo.Gold + config.gold;
        }

        if (config.pvp_exp != 0)
        {
            CacheManager.SP.userVo.Pvpexp = CacheManager.SP.userVo.Pvpexp + config.pvp_exp;
        }

        if (config.pve_exp != 0)
        {
            CacheManager.SP.userVo.Pveexp = CacheManager.SP.userVo.Pveexp + config.pve_exp;
        }

        if (config.Diamond != 0)
        {
            CacheManager.SP.userVo.Diamond = CacheManager.SP.userVo.Diamond + config.Diamond;
        }

        if (config.UnDiamond != 0)
        {
            CacheManager.SP.userVo.Diamond_Ustable = CacheManager.SP.userVo.Diamond_Ustable + config.UnDiamond;
        }
    }

}

/// <summary>
/// State of one row's claim button: index is the 1-based row number used as the server key, status
/// is the last server value, and giftCode comes from the status reply.
/// </summary>
public class ActivityRewardButton
{
    public GameObject buttonObj;
    public int index;
    public int status;
    public int giftCode;
}

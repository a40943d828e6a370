/*
 * Shows an activity popup whose RewordCode holds two reward codes: the first reward's first item
 * is shown as a single prop with its icon and name, and the second reward's items are laid out in
 * a grid. Once SetActivityInfo has supplied the info, enabling the popup starts the countdown,
 * fills the labels and the local picture after a short wait, and fits the content label's
 * collider. The shop button opens the store and the back button returns to the reward list.
 * OnDisable destroys the grid's children so the next build starts empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class RewardPop_2 : MonoBehaviour {

    public UILabel activityTitle;
    public UILabel activityTime;
    public GameObject btn_shop;
    public GameObject btn_back;
    public UITexture acitvityPicture;
    public UILabel activityContent;
    public GameObject propInfoObj;
    public GameObject labelBox;

    public UISprite propPicture;
    public UILabel propName;
    public GameObject grid;

    public PageItemCs pageItem;

    private ActiveConfig _info;

	#region MonoBehaviour START
	/// <summary>
	/// Both buttons share OnBtnClick, which tells them apart by comparing the clicked object.
	/// </summary>
	void Awake () 
    {
		UIEventListener.Get(btn_shop.gameObject).onClick = OnBtnClick;
		UIEventListener.Get(btn_back.gameObject).onClick = OnBtnClick;
	}

    void OnEnable()
    {
        if (_info == null)
        {
            return;
        }

        StartCoroutine(setValue());
    }

    IEnumerator setValue()
    {
        // The countdown starts before the wait, so the time label fills straight away.
        StartCoroutine(UpdateShowTime());

        yield return new WaitForSeconds(0.05f);

        activityTitle.text = _info.Title;
        
        //读取本地文件图片
        if (FileManager.Exist(_info.GetLocalPicturePath()))
        {
            StartCoroutine(GetLocalImage(_info.GetLocalPicturePath(), acitvityPicture));
        }

		activityContent.text = _info.Contents;    

        //调整位置，游戏物体，向下移动活动文字的高度
        propInfoObj.transform.localPosition = new Vector3(propInfoObj.transform.localPosition.x, -70.66f, propInfoObj.transform.localPosition.z);
        propInfoObj.transform.localPosition -= new Vector3(0, activityContent.height, 0);          

        #region 取得信息添加到物品图片

        // Only the first two comma-separated entries are read, and each must be a plain integer
        // with no |key part. With fewer than two entries, indexing the split array throws.
        int rewardCode_1 = Convert.ToInt32(_info.RewordCode.Split(',')[0]);
        int rewardCode_2 = Convert.ToInt32(_info.RewordCode.Split(',')[1]);

        RewardConfig re_config_1 = CacheManager.rewardConfigMap[rewardCode_1];
        RewardItem item_info = (RewardItem)re_config_1.items[0];

        /**********************************************************24-7活动特殊处理代码开始**********************************************************/
        PropConfig propConfig = CacheManager.propConfigMap[item_info.id];
        // The prop's Icon text is parsed as an integer key into sourceConfigMap, whose entry names
        // both the atlas (IconName, looked up in the UI map) and the sprite.
        SourceConfig sourceConfig = CacheManager.sourceConfigMap[int.Parse(propConfig.Icon)];

		propPicture.atlas = UI_2DManagerCs.SP.uiMap[sourceConfig.IconName].obj as UIAtlas;
        propPicture.spriteName = sourceConfig.Icon;
		propPicture.MakePixelPerfect ();

        propName.text = propConfig.name;

        RewardConfig re_config_2 = CacheManager.rewardConfigMap[rewardCode_2];

        List<PageItemCs> allItems = PageItemCs.GetListByRewardConfig(re_config_2);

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

            pageItemCs.Type = itemData.Type;
            pageItemCs.Data = itemData.Data;
            pageItemCs.SetIsTypeNeedReset(false);
            pageItemCs.SetItemNum(itemData.GetItemNum());
            pageItemCs.SetIsNeedShowNum(true);

            pageItemCs.InitLoad();
        }
        // The grid is enabled and repositioned only after all items are added, so they are laid
        // out in one pass.
        grid.GetComponent<UIGrid>().enabled = true;
        grid.GetComponent<UIGrid>().Reposition();

        /**********************************************************24-7活动特殊处理代码结束**********************************************************/

        #endregion

        SetLabelBox();

    }

    void OnDisable()
    {
        //每次关闭要删除所有的物体，包括容器里面的
		foreach(Transform tr in grid.transform)
		{
			// Destroy takes effect after the current frame, so the children can be iterated while
			// they are being destroyed.
			Destroy(tr.gameObject);
		}
    }
	#endregion


	private void OnBtnClick(GameObject go)
	{
        if (go == btn_shop)
        {
            GameAppCs.SP.GotoStore();
        }
        else if (go == btn_back)
        {
            RewardUI.NeedRefreshData = false;
            UI_2DManagerCs.SP.HidenUIByName2(RewardPop.NAME);
            UI_2DManagerCs.SP.ShowUIByName2(RewardUI.NAME, true, 2, true, null);
        }
	}

	public void SetActivityInfo(ActiveConfig info)
	{
		_info = info;
	}

	public void SetAcitvityPicture(Texture pic)
	{
        this.acitvityPicture.mainTexture = pic;
	}

	/// <summary>
	/// Writes the localized prefix plus a days, hours, minutes and seconds countdown once a second;
	/// at zero it writes prefix + "0" and stops.
	/// </summary>
	private IEnumerator UpdateShowTime()
	{
   		var sb = new StringBuilder();
   		String tempStr = GameAppCs.SP.GetLocalizeStr();
   		String labelStr = CacheManager.languageConfigMap[tempStr + "15351"].Desc + ":";
   		while (true)
   		{
   			sb.Remove(0, sb.Length);
   			sb.Append(labelStr);
   			if(_info.LeftTime.TotalSeconds <= 0){
                activityTime.text = labelStr + "0";
           		yield break;
            	   }
   			sb.Append(_info.LeftTime.Days.ToString());
   			sb.Append("d");
   			sb.Append(_info.LeftTime.Hours.ToString());
   			sb.Append("h");
   			sb.Append(_info.LeftTime.Minutes.ToString());
   			sb.Append("m");
   			sb.Append(_info.LeftTime.Seconds.ToString());
   			sb.Append("s");
           
            activityTime.text = sb.ToString();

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
    /// Fits labelBox's collider to the content label, with the center y at the label's y minus half
    /// its height (integer division) and the size equal to the label's width and height.
    /// </summary>
    private void SetLabelBox()
    {
        float labelCenterY = activityContent.transform.localPosition.y;
        float labelY = labelCenterY - activityContent.height / 2;
        Debug.Log(labelY);
        float labelx = activityContent.width;
        float labely = activityContent.height;

        labelBox.GetComponent<BoxCollider>().center = new Vector3(0, labelY, 0);
        labelBox.GetComponent<BoxCollider>().size = new Vector3(labelx, labely, 0);
    }
}

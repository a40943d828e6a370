/*
 * Shows one inventory item in a popup with its icon, count, sale price, name and description, and
 * lets the player use or sell one unit or close the popup. SetShowData stores the item and a
 * display type in static fields before the popup is enabled. OnEnable reads them to fill the view,
 * and OnDisable blanks the text labels. Using an item, or selling one below A or S handbook
 * quality, sends a JSON request through GameAppCs and closes the popup. A and S items go to the
 * popForForma popup instead. During newbie guide steps 9 and 2, the Use button is highlighted
 * after a short delay.
 */
using System;
using System.Text;
using LitJson;
using UnityEngine;
using System.Collections;

///<summary>
///背包--道具
///</summary>
public class PackagePopPropOtherCs : UIBaiscCs
{
    /// <summary>
    /// Key passed to HidenUIByName2 whenever this popup closes itself.
    /// </summary>
    public static string NAME = "PackagePopPropOtherCs";

    public GameObject btn_Close;
    public GameObject btn_Sell;
    public GameObject btn_Use;
    public GameObject prop_Icon;
    public GameObject prop_Info;

    public UILabel label_sell_gold;
    public UILabel label_item_num;
    public UILabel label_desc;
    public UILabel label_name;

    
	/// <summary>
	/// Static and shared by all instances. SetShowData must set it before the popup is enabled,
	/// because OnEnable and the click handlers read it.
	/// </summary>
	private static PropVo m_prop_data;
    private static int m_type;
    GameObject iconItem;

    public static bool isUseHandbook = false;
	void Awake()
    {	
        UIEventListener.Get(btn_Close.gameObject).onClick = OnCloseClick;
        UIEventListener.Get(btn_Sell.gameObject).onClick = OnSellClick;
        UIEventListener.Get(btn_Use.gameObject).onClick = OnUseClick;
        //增加道具icon
        UnityEngine.Object iconItemObj = UI_2DManagerCs.SP.uiMap[PageItemCs.NAME].obj;
        GameObject goPrefab = iconItemObj as GameObject; 
        // The icon is created once here and reloaded with new data on each OnEnable.
        iconItem = NGUITools.AddChild(prop_Icon.gameObject, goPrefab.gameObject);
        iconItem.transform.localPosition = new Vector3(0, 0, iconItem.transform.localPosition.z); 
    }

	void OnEnable()
	{
        // Items whose config Code is 173 or 174 get a Use button with its collider off and the
        // disabled background shown. Every other item turns both back on, because the button keeps
        // its last state between openings.
        if (m_prop_data.Config.Code == 173 || m_prop_data.Config.Code == 174)
        {
            btn_Use.gameObject.GetComponent<BoxCollider>().enabled = false;
            btn_Use.gameObject.transform.FindChild("Background_Disable").gameObject.SetActive(true);
            btn_Use.gameObject.transform.FindChild("Background").gameObject.SetActive(false);
        }
        else
        {
            btn_Use.gameObject.GetComponent<BoxCollider>().enabled = true;
            btn_Use.gameObject.transform.FindChild("Background_Disable").gameObject.SetActive(false);
            btn_Use.gameObject.transform.FindChild("Background").gameObject.SetActive(true);
        }

        if (m_prop_data == null)
        {
            Debug.LogError("背包---道具---无数据！");
        }
        PageItemCs pageItemCs = iconItem.GetComponent<PageItemCs>();

        pageItemCs.Data = m_prop_data;
        // The type stored by SetShowData goes straight to PageItemCs.
        pageItemCs.Type = m_type;
        pageItemCs.isShowDesc = false;
        pageItemCs.InitLoad();

        label_sell_gold.text = m_prop_data.Config.Sale_gold.ToString();
        // For example, num = 5 shows "* 5".
        label_item_num.text = "* " + m_prop_data.num.ToString();
        label_name.text = m_prop_data.Config.name;
        label_desc.text = m_prop_data.Config.Desc;
        // The same name and description are also written to prop_Info's children, which are found
        // by the names Label_Name and Label_Desc.
        prop_Info.transform.FindChild("Label_Name").GetComponent<UILabel>().text = m_prop_data.Config.name;
        prop_Info.transform.FindChild("Label_Desc").GetComponent<UILabel>().text = m_prop_data.Config.Desc;



        // Guide steps 9 and 2 start the same coroutine. Other steps, or no active guide, skip it.
        if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 9)
        {
            StartCoroutine(WaitForOnenable());
        }
        else if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 2)
        {
            StartCoroutine(WaitForOnenable());
        }
    }

    IEnumerator WaitForOnenable()
    {
        // Waits 0.1 seconds of scaled time before the button is located and highlighted.
        yield return new WaitForSeconds(0.1f);


		NewbieGuideManager.Instance.HideMask ();

        Transform ui = this.transform.FindChild("Btns/Btn_Use");
        if (NewbieGuideManager.Instance.newbieGuideID == 9)
        {
            // Only step 9 sets clickNo to 4 on the current guide.
            NewbieGuideManager.Instance.nowGuide.clickNo = 4;
        }
        // Opens a 198 by 94 touch area at the Btns/Btn_Use position.
        NewbieGuideManager.Instance.SetTouchArea(ui.position, new Vector2(198, 94), NewbieGuideManager.PostionType.UIPosition, true);
    }

    void OnDisable()
    {
        // Only the text labels are cleared; the icon keeps its last item until the next OnEnable.
        label_sell_gold.text = string.Empty;
        label_item_num.text = string.Empty;
        label_name.text = string.Empty;
        label_desc.text = string.Empty;
    }

    /// <summary>
    /// Only stores the values. They take effect at the next OnEnable.
    /// </summary>
    public static void SetShowData(PropVo data, int type)
    {
        m_prop_data = data;
        m_type = type;
    }
	
	void OnUseClick(GameObject go)
    {   	
        // Sends {"ucode":…, "propid":"…", "count":"1"} to PropAction.useProp, so each click uses
        // one unit, then hides the popup.
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        string str = string.Empty;
        writer.WriteObjectStart();
        writer.WritePropertyName("ucode");
        writer.Write(CacheManager.SP.userVo.ucode);
        writer.WritePropertyName("propid");
        writer.Write(m_prop_data.id.ToString());
        writer.WritePropertyName("count");
        writer.Write("1");
        writer.WriteObjectEnd();
        str = sb.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "PropAction.useProp", str, true, false, string.Empty);
        GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);

        // During a guide, the next touch area is placed at the close button of the PackageCs_New
        // window.
        if (NewbieGuideManager.Instance.isGuide)
        {
            Transform ui = GameAppCs.SP.Ui2dManager.getUICs(PackageCs_New.NAME).gameObject.transform.FindChild("Windows/Top_Right/Btn_Close");
            NewbieGuideManager.Instance.SetTouchArea(ui.position, new Vector2(108, 108), NewbieGuideManager.PostionType.UIPosition, true);
			NewbieGuideManager.Instance.HideMask();
        }
    }
    
	void OnSellClick(GameObject go)
	{
        // Quality comes from GetHandBookQuality and is compared case-insensitively. Only "a" and
        // "s" go through popForForma.
        if (m_prop_data.Config.GetHandBookQuality().ToLower() == "a" || m_prop_data.Config.GetHandBookQuality().ToLower() == "s")
        {
            string localizeStr = GameAppCs.SP.GetLocalizeStr();
            string sellMsg = CacheManager.languageConfigMap[localizeStr + "15301"].Desc;

            // Same argument layout as the equipment sale, with the item id as a string, a
            // different localized key in the fifth position and the tag "Prop_Sell".
            ArrayList al = new ArrayList();
            al.Add("d");
            al.Add(CacheManager.SP.userVo.ucode);
            al.Add(m_prop_data.id.ToString());
            al.Add(sellMsg);
            al.Add(CacheManager.languageConfigMap[localizeStr + "15041"].Desc);
            al.Add(CacheManager.languageConfigMap[localizeStr + "15038"].Desc);
            al.Add("Prop_Sell");
            GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, 7, true, al);
        }
        else
        {
            // Sends the same JSON shape as the use request, with count "1", to
            // PropAction.sellProp, then hides the popup.
            StringBuilder sb = new StringBuilder();
            JsonWriter writer = new JsonWriter(sb);
            string str = string.Empty;
            writer.WriteObjectStart();
            writer.WritePropertyName("ucode");
            writer.Write(CacheManager.SP.userVo.ucode);
            writer.WritePropertyName("propid");
            writer.Write(m_prop_data.id.ToString());
            writer.WritePropertyName("count");
            writer.Write("1");
            writer.WriteObjectEnd();
            str = sb.ToString();
            GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "PropAction.sellProp", str, true, false, string.Empty);
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
        }
		
    }

    void OnCloseClick(GameObject go)
    {
        GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
    }

    /// <summary>
    /// 检测道具对应的手鞠碧玺是否已点亮
    /// </summary>
    /// <param name="handbookCode"></param>
    /// <param name="quality"></param>
    /// <returns></returns>
    public static bool IsDinoUnLock(string handbookCode, string quality)
    { 
        // bookStates holds four entries per handbook code, starting at code 1 and ordered c, b, a,
        // s. For example, code "3" with quality "a" reads index (3 - 1) * 4 + 2 = 10. Any other
        // quality uses offset 0, the same as c. Convert.ToInt32 throws on a non-numeric code.
        int handCode = Convert.ToInt32(handbookCode) - 1;
        int condition = 0;
        switch (quality.ToLower())
        {
            case "c": 
                break;
            case "b": 
                condition += 1;
                break;
            case "a": 
                condition += 2;
                break;
            case "s": 
                condition += 3;
                break;
        }

        // The entry counts as unlocked when it is greater than zero.
        if (CacheManager.SP.bookStates[handCode * 4 + condition] > 0)
        {
            return true;
        }

        return false;
    }

}

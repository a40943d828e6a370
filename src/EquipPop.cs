/*
 * Shows one piece of equipment in a popup and lets the player buy it. The equipment to show is
 * kept in static fields that SetShowData or SetData fill before the panel is enabled. OnEnable
 * then runs InitData, which fills the icon, labels, quality colors and the set-bonus rows in
 * leftinfo_grid; it also wires the buttons, re-enables the buy button and, during newbie guide 6,
 * starts a delayed highlight of the buy button. OnDisable blanks the labels and destroys the added
 * rows. Buying deducts gold, sends the purchase through WeaponOpe, notifies the EquipBuy panel and
 * disables the buy button until the popup is enabled again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EquipPop : UIBaiscCs
{
    /// <summary>
    /// Name under which the UI manager knows this popup; OnClose hides it by this name and
    /// EveryIcons shows it by this name.
    /// </summary>
    public static string NAME = "EquipPop";

    public GameObject btn_buy;//购买按钮
    public GameObject btn_Close;//关闭按钮
    /// <summary>
    /// Shown only when the equipment belongs to a set; InitData places it just to the right of
    /// suit_name.
    /// </summary>
    public GameObject armyOtherSprite;//套装集合sprite
    public GameObject icon_equip_father;

    public UILabel equip_name;//装备名
    public UILabel sell_gold;//价格
    //===== left info =====
    public GameObject Left_Bar_1;//标题
    public GameObject Left_Bar_2;//信息
    public UILabel suit_name;//套装名字
    public UIGrid leftinfo_grid;//左侧显示
    public UILabel equip_lv;//装备等级
    public UILabel equip_type;//装备类型
    public UILabel equip_skill_name;//技能名称
    public UILabel equip_skill_desc;//技能描述
    public UILabel left_Enhance_info_1_name;//增幅属性1 名字
    public UILabel left_Enhance_info_1_value;//增幅属性1 数值
    public UILabel left_Enhance_info_2_name;//增幅属性2 名字
    public UILabel left_Enhance_info_2_value;//增幅属性2 数值
    //===== left info end =====

    public UILabel player_lv;

    /// <summary>
    /// When false, the price label shows the equipment type name instead of the gold price; only
    /// SetData changes it.
    /// </summary>
    private bool _isShowSellGold=true;//是否显示金币价格

    public UISprite back_name;
    public UISprite back_gold;
    public UISprite back_left;
    public UISprite back_right;
    public UISprite back_left_1;
    public UISprite back_left_2;
    public UISprite back_left_3;
    public UISprite back_right_1;
    public UISprite back_lv;

    /// <summary>
    /// Static, so SetShowData can store the equipment before any instance is enabled; every
    /// instance reads the same value, and it stays set after the popup closes.
    /// </summary>
    private static EquipVo equipVo;
    /// <summary>
    /// Passed to WeaponOpe.BuyWeapon on purchase; only SetShowData writes it, so SetData leaves the
    /// previous value in place.
    /// </summary>
    private static int equipIndex;

    private GameObject iconItem;
    /// <summary>
    /// Holds every row added to leftinfo_grid so the rows can be sorted, colored and later
    /// destroyed.
    /// </summary>
    private List<GameObject> addedLeftBarList;//左侧显示list

    /// <summary>
    /// Lets UpdateData skip InitData until Awake has created iconItem, which InitData depends on.
    /// </summary>
    private bool _isAwake=false;



    void Awake()
    {
        // ===== get icon item =====
        GameObject iconResource = (GameObject)UI_2DManagerCs.SP.uiMap[PageItemCs.NAME].obj;

        // Instantiates the shared item prefab from the UI manager's map under icon_equip_father;
        // InitData reconfigures this single instance for each equipment shown.
        iconItem = NGUITools.AddChild(icon_equip_father.gameObject, iconResource.gameObject);

        // Centres the icon in its parent while keeping the prefab's own z.
        iconItem.transform.localPosition = new Vector3(0f, 0f, iconItem.transform.localPosition.z);



        addedLeftBarList = new List<GameObject>();



        _isAwake = true;
        

    }


    void setListen()
    {
        // Assigning onClick replaces any earlier handler instead of adding one, so calling
        // setListen on every enable does not stack handlers.
        UIEventListener.Get(btn_buy.gameObject).onClick = OnClickBuy;
        UIEventListener.Get(btn_Close.gameObject).onClick = OnClose;

        UIEventListener.Get(equip_skill_desc.gameObject).onClick=OnClickDesc;

    }

    void OnEnable()
    {
        // Unity runs Awake before the first OnEnable, so iconItem exists when InitData uses it;
        // setSprite(true) undoes the disabled button left by an earlier purchase.
        this.InitData();
        this.setListen();

        setSprite(true);

        StartCoroutine(GuidPop());
    }
    IEnumerator GuidPop()
    {
        // The guide reads btn_buy's position 0.2 s after enabling. In guide 6 this is click step
        // 4, followed by 5 in OnClickBuy and 6 in OnClose.
        yield return new WaitForSeconds(0.2f);

        if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 6)
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 4;
            NewbieGuideManager.Instance.SetTouchArea(btn_buy.transform.position, new Vector2(390, 102), NewbieGuideManager.PostionType.UIPosition, true);

        }

    }

    void OnDisable()
    {
        this.ClearShowData();
    }

    private void ClearShowData()
    {


        equip_lv.text = string.Empty;
        equip_skill_name.text = string.Empty;
        equip_skill_desc.text = string.Empty;
        left_Enhance_info_1_name.text = string.Empty;
        left_Enhance_info_1_value.text = string.Empty;
        left_Enhance_info_2_name.text = string.Empty;
        left_Enhance_info_2_value.text = string.Empty;

        armyOtherSprite.SetActive(false);
        foreach (GameObject left in addedLeftBarList)
        {
            // Destroy only takes effect at the end of the frame; InitData separately removes any
            // grid children still present when it runs next.
            GameObject.Destroy(left);
        }
        addedLeftBarList.Clear();
    }

    void InitData()
    {
        if (equipVo== null)
        {
            // With no equipment, every label is blanked, the icon markers are hidden and all
            // backgrounds go white, and the method returns before touching the icon's component.
            Debug.Log("背包--武器--数据为空");

            player_lv.text = string.Empty;
            equip_name.text = string.Empty;
            sell_gold.text = string.Empty;
            equip_lv.text = string.Empty;
            equip_type.text = string.Empty;
            equip_skill_name.text = string.Empty;
            equip_skill_desc.text = string.Empty;
            left_Enhance_info_1_name.text = string.Empty;
            left_Enhance_info_1_value.text = string.Empty;
            left_Enhance_info_2_name.text = string.Empty;
            left_Enhance_info_2_value.text = string.Empty;

            suit_name.text = string.Empty;

            // k_1 to k_5 are children of the icon prefab; all are hidden here, while the filled
            // path below only re-shows k_5.
            iconItem.transform.FindChild("k_1").gameObject.SetActive(false);
            iconItem.transform.FindChild("k_2").gameObject.SetActive(false);
            iconItem.transform.FindChild("k_3").gameObject.SetActive(false);
            iconItem.transform.FindChild("k_4").gameObject.SetActive(false);
            iconItem.transform.FindChild("k_5").gameObject.SetActive(false);

            back_name.color = Color.white;
            back_gold.color = Color.white;
            back_left.color = Color.white;
            back_right.color = Color.white;
            back_left_1.color = Color.white;
            back_left_2.color = Color.white;
            back_left_3.color = Color.white;
            back_right_1.color = Color.white;
            back_lv.color = Color.white;

            armyOtherSprite.SetActive(false);

            foreach (GameObject left in addedLeftBarList)
            {
                GameObject.Destroy(left);
            }
            addedLeftBarList.Clear();

            return;
        }
        iconItem.transform.FindChild("k_5").gameObject.SetActive(true);

        //destroy last added param bar
        for (int i = leftinfo_grid.transform.childCount - 1; i >= 0; i--)
        {
            // DestroyImmediate removes the old rows at once, so the Reposition at the end lays out
            // only the rows added in this call; a deferred Destroy would leave them as children
            // until the frame ends.
            GameObject.DestroyImmediate(leftinfo_grid.transform.GetChild(i).gameObject);
        }
        addedLeftBarList.Clear();

        //add icon and set quality
        PageItemCs pb = iconItem.GetComponent<PageItemCs>();

        // Data, Type 3 and isShowDesc false are all set on the icon component before InitLoad is
        // called.
        pb.Data = equipVo;

        pb.Type = 3;
        pb.isShowDesc = false;
        pb.InitLoad();

        EquipConfig equipConfig=equipVo.Config;

        //===== set background color =====
        Color titleColor=Color.white;
        Color descColor=Color.white;
        // ToUpper lets lowercase grades match, e.g. "b" picks the B pair; any other grade leaves
        // both colors white.
        switch(equipConfig.quality.ToUpper())
        {
            case "C":
                titleColor=new Color32(76,193,60,255);
                descColor=new Color32(76,232,82,255);
                break;
            case "B":
                titleColor = new Color32(0, 210, 255, 255);
                descColor = new Color32(0, 162, 255, 255);
                break;
            case "A":
                titleColor = new Color32(208, 49, 255, 255);
                descColor = new Color32(192, 75, 255, 255);
                break;
            case "S":
                titleColor = new Color32(140, 64, 0, 255);
                descColor = new Color32(255, 64, 0, 255);
                break;
            default:
                break;

        }

        // The title color goes to the header backgrounds and the level background; the desc color
        // goes to the detail panels and later to the set title rows.
        back_name.color = titleColor;
        back_gold.color = titleColor;
        back_left.color = titleColor;
        back_right.color = titleColor;

        back_left_1.color = descColor;
        back_left_2.color = descColor;
        back_left_3.color = descColor;
        back_right_1.color = descColor;

        back_lv.color = titleColor;
        //===== set background color end =====




        player_lv.text = equipConfig.lvl.ToString();
        equip_name.text = equipConfig.name;

        if(_isShowSellGold)
        {


            // With this format, 12345 shows as 12,345 using the current culture's group separator,
            // a negative price keeps its minus sign, and 0 shows as 0.
            sell_gold.text = equipConfig.buy_gold.ToString("#,##0;-#,##0;0");
        }
        else
        {
            sell_gold.text = GetEquipTypeName(equipConfig.type);
        }

        
        equip_lv.text = equipConfig.lvl.ToString();
        equip_type.text = GetEquipTypeName(equipConfig.type);

        // An additional_id of 0 means no skill. The skill labels are then cleared.
        if (equipConfig.additional_id != 0)
        {
            SkillConfig equipSkillConfig = CacheManager.skillConfigMap[equipConfig.additional_id];

            equip_skill_name.text = equipSkillConfig.Name;
            equip_skill_desc.text = equipSkillConfig.Desc;
        }
        else
        {
            equip_skill_name.text = string.Empty;
            equip_skill_desc.text = string.Empty;
        }

        left_Enhance_info_1_name.text = GetEquipPropertyName(equipConfig.property_add_1);
        // An empty name (code 0 or any code outside 1 to 10) hides the row's parent, and the value
        // label keeps its old text. For example, property_add_1 = 3 with property_num_1 = 25 shows
        // that property's name and "+25".
        if (left_Enhance_info_1_name.text!=string.Empty)
        {
            left_Enhance_info_1_name.gameObject.transform.parent.gameObject.SetActive(true);

            left_Enhance_info_1_value.text = "+" + equipConfig.property_num_1;
        }
        else
        {
            left_Enhance_info_1_name.gameObject.transform.parent.gameObject.SetActive(false);
        }

        left_Enhance_info_2_name.text = GetEquipPropertyName(equipConfig.property_add_2);
        if (left_Enhance_info_2_name.text != string.Empty)
        {
            left_Enhance_info_2_name.gameObject.transform.parent.gameObject.SetActive(true);
            left_Enhance_info_2_value.text = "+" + equipConfig.property_num_2;
        }
        else
        {
            left_Enhance_info_2_name.gameObject.transform.parent.gameObject.SetActive(false);
        }





        // set_id is the lookup key; an id with no entry takes the else branch, which hides the set
        // display.
        if (CacheManager.equipGroupConfigMap.ContainsKey(equipVo.Config.set_id))//有套装
        {
            EquipGroupConfig m = CacheManager.equipGroupConfigMap[equipVo.Config.set_id];

            suit_name.text = m.name;
            // Collects up to six bonus lists, one for each non-empty data field; each list is read
            // as group key equip[0], property code equip[1] and value equip[2].
            List<List<int>> equipArray = new List<List<int>>();

            if (!string.IsNullOrEmpty(m.data_one))
            {
                equipArray.Add(m.oneArr);
            }
            if (!string.IsNullOrEmpty(m.data_two))
            {
                equipArray.Add(m.twoArr);
            }
            if (!string.IsNullOrEmpty(m.data_three))
            {
                equipArray.Add(m.threeArr);
            }
            if (!string.IsNullOrEmpty(m.data_four))
            {
                equipArray.Add(m.fourArr);
            }
            if (!string.IsNullOrEmpty(m.data_five))
            {
                equipArray.Add(m.fiveArr);
            }
            if (!string.IsNullOrEmpty(m.data_six))
            {
                equipArray.Add(m.sixArr);
            }

            // Places the set marker 30 units past suit_name's x plus its width, at the same y and
            // z.
            armyOtherSprite.transform.localPosition = new Vector3(suit_name.transform.localPosition.x + suit_name.width+30f, suit_name.transform.localPosition.y, suit_name.transform.localPosition.z); 
            armyOtherSprite.SetActive(true);


            List<int> idArray = new List<int>();
            int pos = 0;
            foreach (List<int> equip in equipArray)
            {
                // A title row is added the first time a group key appears. Later lists with the
                // same key only add info rows, and pos restarts at 0 for each new key.
                if (!idArray.Contains(equip[0]))
                {
                    //个数加入列表
                    GameObject propertyResource = NGUITools.AddChild(leftinfo_grid.gameObject, Left_Bar_1.gameObject);
                    // Names drive the later sort. Key 2 gives "002_0_title_bar", then
                    // "002_1_0_info_bar" and "002_1_1_info_bar", so each title sorts ahead of its
                    // own info rows, and keys of up to three digits sort numerically.
                    propertyResource.name = equip[0].ToString().PadLeft(3, '0') + "_0_title_bar";


                    propertyResource.SetActive(true);
                    PackagePopEquipmentBar property = propertyResource.GetComponent<PackagePopEquipmentBar>();

                    property.SetName(equip[0].ToString());
                    propertyResource.GetComponent<UISprite>().color = descColor;

                    idArray.Add(equip[0]);
                    addedLeftBarList.Add(propertyResource);//add to list
                    pos = 0;
                }

                //属性名加入列表

                GameObject propertyResource1 = NGUITools.AddChild(leftinfo_grid.gameObject, Left_Bar_2.gameObject);
                propertyResource1.name = equip[0].ToString().PadLeft(3, '0') + "_1_" + pos + "_info_bar";

                propertyResource1.SetActive(true);
                PackagePopEquipmentBar_2 property1 = propertyResource1.GetComponent<PackagePopEquipmentBar_2>();

                property1.SetData(GetEquipPropertyName(equip[1]), equip[2].ToString());

                addedLeftBarList.Add(propertyResource1);

                // Info rows alternate backgrounds: pos 0, 2 and 4 have the sprite disabled, while
                // pos 1 and 3 keep it.
                if (pos % 2 == 0)
                {
                    propertyResource1.GetComponent<UISprite>().enabled = false;
                }

                pos++;


            } // end foreach

            // Sorting by name puts each title before its rows and orders the groups by key; the
            // coloring loop below depends on this order.
            addedLeftBarList.Sort(SortAddedLeftGridData);
            List<string> colorStr=new List<string>();
            colorStr.Add("[2582EA]");
            colorStr.Add("[CA27E9]");
            colorStr.Add("[FAA52A]");
            foreach(GameObject info in addedLeftBarList)
            {
                // The three color tags go to the first three title rows in sorted order, one tag
                // each; a fourth title keeps its default color.
                if(info.name.Contains("title")&&colorStr.Count>0)
                {
                    PackagePopEquipmentBar infoBar=info.gameObject.GetComponent<PackagePopEquipmentBar>();

                    infoBar.SetColor(colorStr[0]);
                    colorStr.Remove(colorStr[0]);
                }

                // Each row's y is set to 0 before leftinfo_grid.Reposition lays the children out.
                info.gameObject.transform.localPosition=new Vector3(info.gameObject.transform.localPosition.x,0,info.gameObject.transform.localPosition.z);
            }

            leftinfo_grid.Reposition();


        }
        else
        {
            suit_name.text = string.Empty;
            armyOtherSprite.SetActive(false);
        }

    }


    //return property name
    string GetEquipPropertyName(int i)
    {
        // Codes 1 to 10 map to consecutive language keys, the localize prefix plus 15046 to 15055;
        // e.g. code 3 reads prefix + "15048". A code of 0 or any other value returns an empty
        // string, and callers use that to hide rows.
        string locaInfo=GameAppCs.SP.GetLocalizeStr();
        string str = string.Empty;

        //no need to show
        if (i == 0)
        {
            str = string.Empty;
        }
            //物攻
        else if (i == 1)
        {
            str =CacheManager.languageConfigMap[locaInfo+"15046"].Desc;
        }
            //魔攻
        else if (i == 2)
        {
            str = CacheManager.languageConfigMap[locaInfo + "15047"].Desc;
        }
            //物防
        else if (i == 3)
        {
            str = CacheManager.languageConfigMap[locaInfo + "15048"].Desc;
        }
            //魔防
        else if (i == 4)
        {
            str = CacheManager.languageConfigMap[locaInfo + "15049"].Desc;
        }
            //敏捷
        else if (i == 5)
        {
            str = CacheManager.languageConfigMap[locaInfo + "15050"].Desc;
        }
            //命中
        else if (i == 6)
        {
            str = CacheManager.languageConfigMap[locaInfo + "15051"].Desc;
        }
            //闪避
        else if (i == 7)
        {
            str = CacheManager.languageConfigMap[locaInfo + "15052"].Desc;
        }
            //暴击
        else if (i == 8)
        {
            str = CacheManager.languageConfigMap[locaInfo + "15053"].Desc;
        }
            //最大HP
        else if (i == 9)
        {
            str = CacheManager.languageConfigMap[locaInfo + "15054"].Desc;
        }
            //每回合恢复HP
        else if (i == 10)
        {
            str = CacheManager.languageConfigMap[locaInfo + "15055"].Desc;
        }

        return str;

    }
    string GetEquipTypeName(int i)
    {
        string locaInfo = GameAppCs.SP.GetLocalizeStr();
        string str = string.Empty;

         // Only 1 and 2 have their own keys; every other value, including 0, falls through to the
         // key ending in 15058.
         if (i == 1)
        {
            str = CacheManager.languageConfigMap[locaInfo + "15056"].Desc;
        }
        else if (i == 2)
        {
            str = CacheManager.languageConfigMap[locaInfo + "15057"].Desc;
        }
        else
        {
            str = CacheManager.languageConfigMap[locaInfo + "15058"].Desc;
        }
        return str;
    }



    int SortAddedLeftGridData(GameObject a, GameObject b)
    {

        // string.CompareTo is culture-aware; the zero-padded keys in the names keep the groups in
        // numeric order.
        return a.name.CompareTo(b.name);
    }


	//设置装备展示数据
	public static void SetShowData(int index,EquipVo vo)
	{
		// Static entry point used before the popup is shown, e.g. by EveryIcons; the next InitData
		// and OnClickBuy read both values.
		equipIndex=index;
		equipVo=vo;

	}

    public void SetData(EquipVo vo,bool isShowSellGold=true)
    {
        // Unlike SetShowData, this leaves equipIndex unchanged and does not redraw; call
        // UpdateData to refresh a popup that is already open.
        equipVo = vo;
        _isShowSellGold = isShowSellGold;
        
    }


    public void UpdateData()
    {

        //除第一次启动窗口外其余每次显示页面窗口时调用
        if(_isAwake)
        {
            // Before Awake has run, InitData is skipped here, and OnEnable draws the data on first
            // show.
            this.InitData();
        }

    }


    void OnClose(GameObject go)
    {

        // In guide 6, closing moves the guide to click step 6 and points it at the EquipBuy
        // panel's close button, so that panel must be known to the UI manager.
        if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 6)
        {
            EquipBuy Equip = (GameAppCs.SP.Ui2dManager.getUICs(EquipBuy.NAME) as EquipBuy);
            Transform btn_close = Equip.closeBtn.transform;

            NewbieGuideManager.Instance.nowGuide.clickNo = 6;
            NewbieGuideManager.Instance.SetTouchArea(btn_close.position, new Vector2(108, 108), NewbieGuideManager.PostionType.UIPosition, true);

        }
        GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);

    }

    void OnClickBuy(GameObject go)
    {

        if (equipVo == null)
        {
            return;
        }
        // The config is read again from equipConfigMap by code instead of being taken from
        // equipVo.
        EquipConfig vo = CacheManager.equipConfigMap[equipVo.Config.code];


        // Buys only when stored gold covers buy_gold. With 1,200 gold and a price of 1,000, 200
        // remains locally before WeaponOpe sends the purchase for equipIndex.
        if (vo != null && vo.buy_gold <= CacheManager.SP.userVo.Gold)
        {
            CacheManager.SP.userVo.Gold = CacheManager.SP.userVo.Gold - (int)vo.buy_gold;

            WeaponOpe opeComponent = new WeaponOpe();

            opeComponent.BuyWeapon(equipIndex, equipVo.Config.code);


            if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 6)
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 5;
                NewbieGuideManager.Instance.SetTouchArea(btn_Close.transform.position, new Vector2(108, 108), NewbieGuideManager.PostionType.UIPosition, true);

            }
        }


        (GameAppCs.SP.Ui2dManager.getUICs(EquipBuy.NAME) as EquipBuy).setBuy();
        // The button stays disabled until setSprite(true) runs again in OnEnable.
        setSprite(false);
    }
    void setSprite(bool en)
    {
        // Both background sprites are swapped together, and toggling the BoxCollider is what stops
        // the button from receiving clicks.
        UISprite color_icon = btn_buy.transform.FindChild("Background").GetComponent<UISprite>();
        UISprite disSprite = btn_buy.transform.FindChild("Background_1").GetComponent<UISprite>();
        if (en)
        {
            color_icon.spriteName = "public_01_011";
            disSprite.spriteName = "public_01_011";
            btn_buy.GetComponent<BoxCollider>().enabled = true;
            
        }
        else
        {
            color_icon.spriteName = "HY_01_004";
            disSprite.spriteName = "HY_01_004";
             btn_buy.GetComponent<BoxCollider>().enabled = false;

        }
    }

    void OnClickDesc(GameObject go)
    {
        // Shows the skill's name and description in the shared info box; an additional_id of 0
        // does nothing.
        if(equipVo.Config.additional_id!=0)
        {
            SkillConfig equipSkillConfig = CacheManager.skillConfigMap[equipVo.Config.additional_id];

            GameAppCs.SP.showInfo.ShowInfo(equipSkillConfig.Name, equipSkillConfig.Desc);

        }

    }

    void GoStore()
    {

        UI_2DManagerCs.SP.ShowUIByName2(ChargeUI_Item.NAME, false, 1);
        UI_2DManagerCs.SP.ShowUIByName2(ChargeUI.NAME, true,3,true);
    }
}

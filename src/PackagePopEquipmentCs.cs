/*
 * Shows one equipment item in a popup: its icon, name, level, type, sell price or type name, extra
 * skill, up to two stat bonuses and, when the item belongs to a set, a generated list of set bonus
 * rows. The item is stored in a static field by SetShowData or SetData. OnEnable then calls
 * InitData to fill the view, and OnDisable calls ClearShowData to blank labels and destroy the
 * generated rows. Awake must run before InitData or ClearShowData, because it creates the icon
 * child and the row list that both of them use. Button callbacks send equip or sell requests as
 * JSON through GameAppCs, or open the popForForma popup when selling A or S quality items.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

///<summary>
///背包--装备
///</summary> 
public class PackagePopEquipmentCs:UIBaiscCs
{
    /// <summary>
    /// Key passed to HidenUIByName2 when the close button is pressed.
    /// </summary>
    public static string NAME = "PackagePopEquipmentCs";

    //关闭按钮
    public UIButton btn_close;

    public GameObject btn_sell;
    /// <summary>
    /// Shown and wired only when the loaded scene is "Army"; hidden in every other scene.
    /// </summary>
    public UIButton btn_Equip;

    //编队里面提示
    public GameObject armyOtherSprite;

    /// <summary>
    /// Parent under which Awake instantiates the PageItemCs icon prefab.
    /// </summary>
    public GameObject icon_equip_father;
    //装备名称
    public UILabel equip_name;
    //出售金钱
    public UILabel sell_gold;

    #region 左侧部分
    
    /// <summary>
    /// 各种Bara的预设 
    /// </summary>
    public GameObject Left_Bar_1;
    /// <summary>
    /// Row templates: InitData clones Left_Bar_1 once per set group as a title row, and clones
    /// Left_Bar_2 once per bonus entry.
    /// </summary>
    public GameObject Left_Bar_2;

    /// <summary>
    /// Holds the set name; its position and width also decide where armyOtherSprite is placed.
    /// </summary>
    public UILabel suit_name;
    /// <summary>
    /// Container for the generated set rows; InitData destroys all of its children before it adds
    /// new ones.
    /// </summary>
    public UIGrid leftinfo_grid;


    public UILabel equip_lv;
    public UILabel equip_type;
    public UILabel equip_skill_name;
    public UILabel equip_skill_desc;
    /// <summary>
    /// When the property id maps to an empty name, InitData hides this label's parent object
    /// instead of filling the pair.
    /// </summary>
    public UILabel left_Enhance_info_1_name;
    public UILabel left_Enhance_info_1_value;

    public UILabel left_Enhance_info_2_name;
    public UILabel left_Enhance_info_2_value;
    #endregion


   /// <summary>
   /// Shows the user's Battlelevel, not the item's level.
   /// </summary>
   public UILabel player_lv;


    /// <summary>
    /// This background and the eight sprites below are recoloured by InitData according to the
    /// item's quality letter.
    /// </summary>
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
	/// Static, so it is shared by every instance. SetShowData and SetData write it; InitData and
	/// the click callbacks read it.
	/// </summary>
	static EquipVo equipVo;
    /// <summary>
    /// Snapshot cloned by InitData; OnClickDesc reads this rather than equipVo.
    /// </summary>
    private EquipVo equipVo_copy;
    /// <summary>
    /// PageItemCs instance created in Awake; InitData reloads it for each item instead of
    /// recreating it.
    /// </summary>
    GameObject iconItem;

    /// <summary>
    /// Every row generated for the set section, sorted by name in InitData and destroyed by
    /// ClearShowData or by the null-data path.
    /// </summary>
    List<GameObject> addedLeftBarList;
    /// <summary>
    /// Becomes true at the end of Awake; it guards UpdateData against running before iconItem and
    /// addedLeftBarList exist.
    /// </summary>
    private bool _isAwake = false;

    /// <summary>
    /// Only stores the item. It appears at the next OnEnable or UpdateData call.
    /// </summary>
    public static void SetShowData(EquipVo vo)
    {
        equipVo = vo;
    }

    /// <summary>
    /// Passing false for isShowSellGold makes sell_gold show the equipment type name instead of the
    /// price. The flag keeps that value until SetData is called again.
    /// </summary>
    public void SetData(EquipVo vo, bool isShowSellGold = true)
    {
        equipVo = vo;
        _isShowSellGold = isShowSellGold;
    }

    /// <summary>
    /// Re-renders an already visible popup. Before Awake it does nothing, and OnEnable will render
    /// later.
    /// </summary>
    public void UpdateData()
    {
        if (_isAwake)
        {
            InitData();
        }
    }

	// Use this for initialization
	private void Awake()
	{
		if (btn_close != null)
		{
            UIEventListener.Get(btn_close.gameObject).onClick = OnClickClose;
		}

        if (btn_sell != null)
        {
            UIEventListener.Get(btn_sell.gameObject).onClick = OnClickSell;
        }

        // This label has no null check, so equip_skill_desc must be assigned on every object using
        // this component.
        UIEventListener.Get(equip_skill_desc.gameObject).onClick = OnClickDesc;

		// Equipping is only offered inside the "Army" scene, where OnClickEquip can find ArmyCs.
		if(Application.loadedLevelName.Equals("Army"))
		{
			if(btn_Equip != null)
			{
				btn_Equip.gameObject.SetActive(true);
				UIEventListener.Get(btn_Equip.gameObject).onClick = OnClickEquip;
			}
		}
		else if (btn_Equip != null)
		{
			btn_Equip.gameObject.SetActive(false);
		}

        //增加装备icon
        UnityEngine.Object iconItemObj = UI_2DManagerCs.SP.uiMap[PageItemCs.NAME].obj;
        // The `as` cast gives null if the uiMap entry for PageItemCs is not a GameObject.
        GameObject goPrefab = iconItemObj as GameObject;
        iconItem = NGUITools.AddChild(icon_equip_father.gameObject, goPrefab.gameObject);
        // Centres the icon on its parent in x and y, keeping the instantiated z.
        iconItem.transform.localPosition = new Vector3(0, 0, iconItem.transform.localPosition.z);

        // Created here and not lazily, so ClearShowData can iterate it on the first disable.
        addedLeftBarList = new List<GameObject>();
        _isAwake = true;

        
	}



    /// <summary>
    /// Renders on every activation, so data set while the popup was hidden shows up when it opens.
    /// </summary>
    private void OnEnable()
    {
        InitData();
        
    }

    private void OnDisable()
    {
        ClearShowData();
        
    }

    /// <summary>
    /// Resets only the level, skill, bonus labels and generated rows. Name, price, type, suit name,
    /// player level and colours stay until the next InitData overwrites them.
    /// </summary>
    void ClearShowData()
    { 
        equip_lv.text = string.Empty;
        equip_skill_name.text = string.Empty;
        equip_skill_desc.text = string.Empty;
        left_Enhance_info_1_name.text = string.Empty;
        left_Enhance_info_1_value.text = string.Empty;
        left_Enhance_info_2_name.text = string.Empty;
        left_Enhance_info_2_value.text = string.Empty;
        armyOtherSprite.SetActive(false);

        foreach (GameObject go in addedLeftBarList)
        {
            GameObject.Destroy(go);
        }
        addedLeftBarList.Clear();
    }

	/// <summary>
	/// Has two paths. Null data blanks the whole view and returns early. Otherwise it rebuilds the
	/// icon, the colours, the labels and, if a set config exists, the set rows.
	/// </summary>
	void InitData () {

        // The null path also turns off icon frames k_1 to k_5, resets PageItemCs, whites out every
        // background and destroys generated rows.
        if (equipVo == null)
        {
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

            //清楚上一个icon
            iconItem.transform.FindChild("k_1").gameObject.SetActive(false);
            iconItem.transform.FindChild("k_2").gameObject.SetActive(false);
            iconItem.transform.FindChild("k_3").gameObject.SetActive(false);
            iconItem.transform.FindChild("k_4").gameObject.SetActive(false);
            iconItem.transform.FindChild("k_5").gameObject.SetActive(false);
            PageItemCs pageItemCs0 = iconItem.GetComponent<PageItemCs>();
            pageItemCs0.ResetItem();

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
           

            foreach (GameObject go in addedLeftBarList)
            {
                GameObject.Destroy(go);
            }
            addedLeftBarList.Clear();
            return;
        }
        // Taken before anything else so that OnClickDesc works on the item shown here even if
        // equipVo changes later.
        equipVo_copy = EquipVo.Clone(equipVo);
        iconItem.transform.FindChild("k_5").gameObject.SetActive(true);
        // Runs from the last child down, because DestroyImmediate removes the child at once and
        // childCount shrinks with each pass.
        for (int i = leftinfo_grid.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(leftinfo_grid.transform.GetChild(i).gameObject);
        }
        // Those rows are already destroyed by the loop above, so only the references are dropped.
        addedLeftBarList.Clear();
        //清楚上一个icon
        PageItemCs pageItemCs = iconItem.GetComponent<PageItemCs>();
        pageItemCs.Data = equipVo;
        pageItemCs.Type = 3;
        pageItemCs.isShowDesc = false;
        pageItemCs.InitLoad();
        //数据更新
        EquipConfig vo = equipVo.Config; 

        // ToUpper lets lowercase letters match. Any letter other than C, B, A or S falls to white.
        // The four inner sprites take a second shade, and set title rows later copy back_left_1's
        // colour.
        switch (vo.quality.ToUpper())
        { 
            case "C":
                back_name.color = new Color32(76,193,60,255);
                back_gold.color = new Color32(76,193,60,255);
                back_left.color = new Color32(76,193,60,255);
                back_right.color = new Color32(76,193,60,255);
                back_left_1.color = new Color32(76,232,82,255);
                back_left_2.color = new Color32(76,232,82,255);
                back_left_3.color = new Color32(76,232,82,255);
                back_right_1.color = new Color32(76,232,82,255);
                back_lv.color = new Color32(76,193,60,255);
                break;
            case "B":
                back_name.color = new Color32(0,210,255,255);
                back_gold.color = new Color32(0,210,255,255);
                back_left.color = new Color32(0,210,255,255);
                back_right.color = new Color32(0,210,255,255);
                back_left_1.color = new Color32(0,162,255,255);
                back_left_2.color = new Color32(0,162,255,255);
                back_left_3.color = new Color32(0,162,255,255);
                back_right_1.color = new Color32(0,162,255,255);
                back_lv.color = new Color32(0,210,255,255);
                break;
            case "A":
                back_name.color = new Color32(208,49,255,255);
                back_gold.color = new Color32(208,49,255,255);
                back_left.color = new Color32(208,49,255,255);
                back_right.color = new Color32(208,49,255,255);
                back_left_1.color = new Color32(192,75,255,255);
                back_left_2.color = new Color32(192,75,255,255);
                back_left_3.color = new Color32(192,75,255,255);
                back_right_1.color = new Color32(192,75,255,255);
                back_lv.color = new Color32(208,49,255,255);
                break;
            case "S":
                back_name.color = new Color32(140, 64, 0, 255);
                back_gold.color = new Color32(140, 64, 0, 255);
                back_left.color = new Color32(140, 64, 0, 255);
                back_right.color = new Color32(140, 64, 0, 255);
                back_left_1.color = new Color32(255, 64, 0, 255);
                back_left_2.color = new Color32(255, 64, 0, 255);
                back_left_3.color = new Color32(255, 64, 0, 255);
                back_right_1.color = new Color32(255, 64, 0, 255);
                back_lv.color = new Color32(140, 64, 0, 255);
                break;
            default:
                back_name.color = Color.white;
                back_gold.color = Color.white;
                back_left.color = Color.white;
                back_right.color = Color.white;
                back_left_1.color = Color.white;
                back_left_2.color = Color.white;
                back_left_3.color = Color.white;
                back_right_1.color = Color.white;
                back_lv.color = Color.white;
                break;
        }

        player_lv.text = CacheManager.SP.userVo.Battlelevel.ToString();
        equip_name.text = vo.name;

        if (_isShowSellGold)
        {
            // The format adds group separators and keeps the minus sign, e.g. 12345 gives
            // "12,345", -500 gives "-500" and 0 gives "0".
            sell_gold.text = vo.sale_gold.ToString("#,##0;-#,##0;0");
        }
        else
        {
            // Without the price, this label repeats the same type name that is written to
            // equip_type.
            sell_gold.text = GetEquipTypeName(vo.type);
        }

        equip_lv.text = vo.lvl.ToString();
        equip_type.text = GetEquipTypeName(vo.type); 

        // An id of 0 means no extra skill, and the skill labels are cleared. Any other id
        // must exist in skillConfigMap.
        if (vo.additional_id != 0)
        {
            SkillConfig skillConfig = CacheManager.skillConfigMap[vo.additional_id];
            equip_skill_name.text = skillConfig.Name;
            equip_skill_desc.text = skillConfig.Desc;
        }
        else
        {
            equip_skill_name.text = string.Empty;
            equip_skill_desc.text = string.Empty;
        }


        // GetEquipPropertyName returns empty for 0 and for any id outside 1 to 10, so such a bonus
        // row is hidden and its value label is left as it was.
        left_Enhance_info_1_name.text = GetEquipPropertyName(vo.property_add_1);
        if (left_Enhance_info_1_name.text != string.Empty)
        {
            left_Enhance_info_1_name.gameObject.transform.parent.gameObject.SetActive(true);
            // For example, property_num_1 = 25 gives "+25".
            left_Enhance_info_1_value.text = "+" + vo.property_num_1;
        }
        else
        {
            left_Enhance_info_1_name.gameObject.transform.parent.gameObject.SetActive(false);
        }

        // The second bonus follows the same rules as the first.
        left_Enhance_info_2_name.text = GetEquipPropertyName(vo.property_add_2);
        if (left_Enhance_info_2_name.text != string.Empty)
        {
            left_Enhance_info_2_name.gameObject.transform.parent.gameObject.SetActive(true);
            left_Enhance_info_2_value.text = "+" + vo.property_num_2;
        }
        else
        {
            left_Enhance_info_2_name.gameObject.transform.parent.gameObject.SetActive(false);
        }

        //套装信息
        suit_name.text = string.Empty;
        // Hidden by default, and shown only when the item's set_id has an entry below.
        armyOtherSprite.SetActive(false);
        // Without a matching set entry, no rows are built and the suit name stays empty.
        if (CacheManager.equipGroupConfigMap.ContainsKey(equipVo.Config.set_id))
        {
            EquipGroupConfig equipGroupConfig = CacheManager.equipGroupConfigMap[equipVo.Config.set_id];
            suit_name.text = equipGroupConfig.name;


            // Each slot whose data string is non-empty adds its parsed array, in slot order one to
            // six. Each array is read as [group key, property id, value].
            List<List<int>> equipGroupConfigList = new List<List<int>>();
            //具体加成 
            if (!string.IsNullOrEmpty(equipGroupConfig.data_one))
            {
                equipGroupConfigList.Add(equipGroupConfig.oneArr);
            }
            if (!string.IsNullOrEmpty(equipGroupConfig.data_two))
            {
                equipGroupConfigList.Add(equipGroupConfig.twoArr);
            }
            if (!string.IsNullOrEmpty(equipGroupConfig.data_three))
            {
                equipGroupConfigList.Add(equipGroupConfig.threeArr);
            }
            if (!string.IsNullOrEmpty(equipGroupConfig.data_four))
            {
                equipGroupConfigList.Add(equipGroupConfig.fourArr);
            }
            if (!string.IsNullOrEmpty(equipGroupConfig.data_five))
            {
                equipGroupConfigList.Add(equipGroupConfig.fiveArr);
            }
            if (!string.IsNullOrEmpty(equipGroupConfig.data_six))
            {
                equipGroupConfigList.Add(equipGroupConfig.sixArr);
            }



            // Puts the sprite 30 units past the suit label's width from its x position. For
            // example, x = 100 and width = 80 give x = 210, at the same y and z.
            armyOtherSprite.transform.localPosition = new Vector3(suit_name.transform.localPosition.x + suit_name.width + 30, suit_name.transform.localPosition.y, suit_name.transform.localPosition.z);
            armyOtherSprite.SetActive(true);

            // addedBarPartList records the group keys that already have a title row. tempIndex
            // counts the info rows since the last title was created.
            List<int> addedBarPartList = new List<int>();
            int tempIndex = 0;
            foreach (List<int> dataArr in equipGroupConfigList)
            {
                // A title row is created only for the first entry with a given group key.
                if (!addedBarPartList.Contains(dataArr[0]))
                {
                    GameObject go = NGUITools.AddChild(leftinfo_grid.gameObject, Left_Bar_1.gameObject);
                    // Names encode the sort order: group 2 gives "002_0_title_bar", and its info
                    // rows are "002_1_0_info_bar", "002_1_1_info_bar" and so on, so the title
                    // sorts before its rows.
                    go.name = dataArr[0].ToString().PadLeft(3, '0') + "_0_title_bar";
                    go.SetActive(true);
                    PackagePopEquipmentBar pepb = go.GetComponent<PackagePopEquipmentBar>();
                    pepb.SetName(dataArr[0].ToString());

                    go.GetComponent<UISprite>().color = back_left_1.color;
                    addedBarPartList.Add(dataArr[0]);
                    addedLeftBarList.Add(go);
                    tempIndex = 0;
                }

                GameObject go_2 = NGUITools.AddChild(leftinfo_grid.gameObject, Left_Bar_2.gameObject);
                go_2.name = dataArr[0].ToString().PadLeft(3, '0') + "_1_" + tempIndex + "_info_bar"; ;
                go_2.SetActive(true);
                PackagePopEquipmentBar_2 pepb2 = go_2.GetComponent<PackagePopEquipmentBar_2>();
                pepb2.SetData(GetEquipPropertyName(dataArr[1]), dataArr[2].ToString());
                addedLeftBarList.Add(go_2);
                // Rows at even positions within a group have their sprite switched off, so row
                // backgrounds alternate: rows 0 and 2 are plain, rows 1 and 3 are drawn.
                if (tempIndex % 2 == 0)
                {
                    go_2.GetComponent<UISprite>().enabled = false;
                }
                tempIndex++;
            }

            // After sorting by name, the list runs group by group, each title first, whatever
            // order the config slots gave.
            addedLeftBarList.Sort(SortAddedLeftGridData);

            // Title rows take these colour tags in sorted order. A fourth or later title keeps its
            // default colour.
            List<string> colorList = new List<string>();
            colorList.Add("[2582EA]");
            colorList.Add("[CA27E9]");
            colorList.Add("[FAA52A]");

            foreach (GameObject go in addedLeftBarList)
            {
                if (go.name.Contains("title"))
                {
                    if (colorList.Count > 0)
                    {
                        PackagePopEquipmentBar pepb = go.gameObject.GetComponent<PackagePopEquipmentBar>();
                        pepb.SetColor(colorList[0]);
                        colorList.Remove(colorList[0]);
                    }
                }

                // y is set to 0 on every row before Reposition lays the grid's children out.
                go.gameObject.transform.localPosition = new Vector3(go.gameObject.transform.localPosition.x, 0, go.gameObject.transform.localPosition.z);
            }

            leftinfo_grid.Reposition();


        }



        
	}

    /// <summary>
    /// 获取装备属性名称
    /// 1力量 2智力 3体力 4精神力 5攻击力 6魔攻力 7生命 8防御 9魔御 10暴击
    /// </summary>
    /// <param name="i"></param>
    private string GetEquipPropertyName(int i)
    {
        // Ids 1 to 10 map to consecutive language keys under the locale prefix. For example, i = 3
        // reads localizeStr + "15048". Id 0 and any other value return an empty string.
        string localizeStr = GameAppCs.SP.GetLocalizeStr();
        string str = string.Empty; 
        if (i == 0)
        {
            str = string.Empty;
        }
        else if (i == 1)
        {
            str = CacheManager.languageConfigMap[localizeStr + "15046"].Desc;
        }
        else if (i == 2)
        {
            str = CacheManager.languageConfigMap[localizeStr + "15047"].Desc;
        }
        else if (i == 3)
        {
            str = CacheManager.languageConfigMap[localizeStr + "15048"].Desc;
        }
        else if (i == 4)
        {
            str = CacheManager.languageConfigMap[localizeStr + "15049"].Desc;
        }
        else if (i == 5)
        {
            str = CacheManager.languageConfigMap[localizeStr + "15050"].Desc;
        }
        else if (i == 6)
        {
            str = CacheManager.languageConfigMap[localizeStr + "15051"].Desc;
        }
        else if (i == 7)
        {
            str = CacheManager.languageConfigMap[localizeStr + "15052"].Desc;
        }
        else if (i == 8)
        {
            str = CacheManager.languageConfigMap[localizeStr + "15053"].Desc;
        }
        else if (i == 9)
        {
            str = CacheManager.languageConfigMap[localizeStr + "15054"].Desc;
        }
        else if (i == 10)
        {
            str = CacheManager.languageConfigMap[localizeStr + "15055"].Desc;
        }

        return str;
    }

    /// <summary>
    /// 装备类型名称
    /// </summary>
    /// <param name="i"></param>
    private string GetEquipTypeName(int i)
    {
        // Only 1 and 2 have their own keys. Any other value, including 0, reads the third key.
        string localizeStr = GameAppCs.SP.GetLocalizeStr();
        string str = string.Empty;

        if (i == 1)
        {
            str = CacheManager.languageConfigMap[localizeStr + "15056"].Desc;
        }
        else if (i == 2)
        {
            str = CacheManager.languageConfigMap[localizeStr + "15057"].Desc;
        }
        else
        {
            str = CacheManager.languageConfigMap[localizeStr + "15058"].Desc;
        }

        return str;
    }

    /// <summary>
    /// Uses culture-sensitive string.CompareTo on the object names built in InitData.
    /// </summary>
    int SortAddedLeftGridData(GameObject a, GameObject b)
    {

        return a.name.CompareTo(b.name);
    }

	/// <summary>
	/// ArmyCs.CheckEqp decides the slot from the item's type. A result of 0 means the item is not
	/// bound, and any other value is sent as slot_order.
	/// </summary>
	void OnClickEquip(GameObject go)
	{
		ArmyCs cs = UI_2DManagerCs.SP.getUICs(ArmyCs.NAME) as ArmyCs;
		int index = cs.CheckEqp(equipVo.Config.type);
		if(index != 0)
		{
			// Builds {"ucode":…, "battledragonid":"…", "equiparr":[{"isbind":"1", "equipid":"…",
			// "slot_order":"…"}]}. The "" + concatenation writes each id as a JSON string.
			StringBuilder sb = new StringBuilder();  
			JsonWriter writer = new JsonWriter(sb);
			writer.WriteObjectStart();
			{
				writer.WritePropertyName("ucode");
				writer.Write(CacheManager.SP.userVo.ucode);
				writer.WritePropertyName("battledragonid");
				writer.Write("" + cs.vo.battledragonid);
				writer.WritePropertyName("equiparr");
				writer.WriteArrayStart();
                {
					writer.WriteObjectStart();
                    {
						writer.WritePropertyName("isbind");
						writer.Write("1");
						writer.WritePropertyName("equipid");
						writer.Write("" + equipVo.equipid);
						writer.WritePropertyName("slot_order");
						writer.Write("" + index);
                    }
					writer.WriteObjectEnd();
                }
				writer.WriteArrayEnd();	
            }
			writer.WriteObjectEnd();	
			string sb2 = sb.ToString();
			GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EquipAction.bindequip", sb2, true, false, string.Empty);
		}
		else
		{
			Debug.Log("相同型号的装备");
			// On a zero slot, no request is sent, and ArmyCs's right equipment panel is hidden.
			NGUITools.SetActive(cs.rightEqp, false);
		}
	}
    //关闭按钮回调
	void OnClickClose(GameObject go)
	{
        // Hides this popup first. In the Army scene it then calls ShowDrag on ArmyCs.
        GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME); 
		
		if(Application.loadedLevelName.Equals("Army"))
		{
			ArmyCs cs = UI_2DManagerCs.SP.getUICs(ArmyCs.NAME) as ArmyCs;
			cs.ShowDrag();
		}
	}
    //出售按钮回调
	void OnClickSell(GameObject go)
	{
        // Quality is compared case-insensitively. Only "a" and "s" items go through popForForma,
        // and every other quality is sent for sale straight away.
        if (equipVo.Config.quality.ToLower() == "a" || equipVo.Config.quality.ToLower() == "s")
        {
            string localizeStr = GameAppCs.SP.GetLocalizeStr();
            string sellMsg = CacheManager.languageConfigMap[localizeStr + "15301"].Desc;

            // Arguments for popForForma in this order: "d", user code, equipment id, the sell
            // message, two more localized texts and the tag "Eqp_Sell".
            ArrayList al = new ArrayList();
            al.Add("d");
            al.Add(CacheManager.SP.userVo.ucode);
            al.Add(equipVo.equipid);
            al.Add(sellMsg);
            al.Add(CacheManager.languageConfigMap[localizeStr + "15037"].Desc);
            al.Add(CacheManager.languageConfigMap[localizeStr + "15038"].Desc);
            al.Add("Eqp_Sell");
            GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, 7, true, al);
        }
        else
        {
            // Sends {"ucode":…, "equipid":"…"} to EquipAction.saleequip.
            StringBuilder sb = new StringBuilder();
            JsonWriter writer = new JsonWriter(sb);
            writer.WriteObjectStart();
            writer.WritePropertyName("ucode");
            writer.Write(CacheManager.SP.userVo.ucode);
            writer.WritePropertyName("equipid");
            writer.Write("" + equipVo.equipid);
            writer.WriteObjectEnd();
            string json = sb.ToString();
            GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EquipAction.saleequip", json, true, false, string.Empty);
        }
	}

    /// <summary>
    /// 装备特性
    /// </summary>
    /// <param name="go"></param>
    void OnClickDesc(GameObject go)
    {
        // Reads the snapshot from InitData. An additional_id of 0 shows nothing.
        if (equipVo_copy.Config.additional_id != 0)
        {
            SkillConfig skillConfig = CacheManager.skillConfigMap[equipVo_copy.Config.additional_id];
            GameAppCs.SP.showInfo.ShowInfo(skillConfig.Name, skillConfig.Desc);
        }
    }


    /// <summary>
    /// Starts as true, so the price is shown unless SetData passed false.
    /// </summary>
    private bool _isShowSellGold = true;
}

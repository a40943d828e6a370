/*
 * Drives one slot of an NGUI item grid: child sprites frame, tint and picture the item held in
 * Data, and Type says how Data is read. Awake caches the children through Ini and wires the click,
 * which shows the name and description that InitLoad gathers. Callers set Data, Type and
 * optionally the count, then call InitLoad. InitLoad switches on one frame per quality, fills the
 * labels and leaves icon holding a source id. Update later resolves that id against the atlases on
 * tempObj, and ResetItem returns the slot to a gray placeholder. GetListByRewardConfig turns a
 * reward config into instances created with new that carry only Data, Type and count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using LitJson;

public class PageItemCs : MonoBehaviour
{
	public static string NAME = "PageItemCs";

	private int count;
	/// <summary>
	/// Starts true so Update does nothing before the first InitLoad; InitLoad clears it and Update
	/// sets it again once k_5 has been given its atlas sprite.
	/// </summary>
	private bool showPic = true;

	/// <summary>
	/// 显示物品描述
	/// </summary>
	[HideInInspector] public bool isShowDesc = true;

	/// <summary>
	/// While true, Start overwrites Type with -1, so a caller that sets Type before Start must call
	/// SetIsTypeNeedReset(false) first to keep it.
	/// </summary>
	private bool isTypeNeedReset = true;
	/// <summary>
	/// Gates the "*n" count label that InitLoad shows when the count is above one.
	/// </summary>
	private bool isNeedShowNum = true;

	/// <summary>
	/// icon
	/// </summary>
	public string icon;

	/// <summary>
	/// group 0:类型;1:品质
	/// </summary>
	public int[] group;

	/// <summary>
	/// 物品数据，按 Type 对应
	/// 0:家族龙  1:战龙  2:DNA  3:装备  4、5:道具
	/// </summary>
	public object Data { get; set; }

	public bool State { get; set; }

	/// <summary>
	/// InitLoad switches on one of k_1 to k_4 per quality (C to k_1, B to k_2, A to k_3, S to k_4),
	/// and k_5 carries the item picture; an unknown quality leaves the four frames as they were.
	/// </summary>
	private UISprite k_5;
	private UISprite k_4;
	private UISprite k_3;
	private UISprite k_2;
	private UISprite k_1;
	/// <summary>
	/// Holds one or more UISprite components whose atlases form the lookup pool: Update and the
	/// Type 8 branch pick an atlas from them by its name.
	/// </summary>
	public UISprite tempObj;
	/// <summary>
	/// Atlas of k_1 and a fixed sprite name, both captured in Ini; ResetItem puts them back on k_5
	/// as the empty-slot picture.
	/// </summary>
	private UIAtlas defAls;
	private string defName;
	private UILabel item_num_label;
	private UILabel item_level_label;
	private UISprite item_level_label_back;
	/// <summary>
	/// World-space size of k_1's bounds, measured once in Ini; ResetItem reapplies it to k_5
	/// through Convert.ToInt32, which rounds half to even, so 79.5 becomes 80 and 80.5 also becomes
	/// 80.
	/// </summary>
	private float icon_width;
	private float icon_height;
	/// <summary>
	/// Starts at 0; ResetItem sets it to 1 and the reward list sets it from each entry's amount.
	/// </summary>
	private int item_num;

	/// <summary>
	/// 0 until Ini has cached the children; Update also waits for it, so nothing is drawn into k_5
	/// before the references exist.
	/// </summary>
	private int iniFlag = 0;

	/// <summary>
	/// 记录物体名字
	/// </summary>
	[HideInInspector] public string objName;

	[HideInInspector] public int itemType;

	/// <summary>
	/// Filled per type by InitLoad; DNA (Type 2) sets both to null, which disables the click popup,
	/// and Types 6 to 8 leave them as they were.
	/// </summary>
	private string _infoName;
	private string _infoContent;

	/// <summary>
	/// 0 means Update fits k_5's height to k_1's; any other value is applied as a uniform
	/// localScale instead.
	/// </summary>
	private float icon_scale = 0;

	/// <summary>
	/// When set, the itemType 3 "new" marker stays off in both ShowIsNew and SetPageItemType.
	/// </summary>
	[HideInInspector]
	public bool isLock;

	// 是否显示 new 标志
	[HideInInspector]
	public bool isShowNew;

	/// <summary>
	/// InitLoad reads Data as EcondragonVo for 0, BattledragonVo for 1, int[] for 2, EquipVo for 3,
	/// and PropVo or PropConfig for 4 and 5; 6 to 8 need no Data.
	/// </summary>
	public int Type { get; set; }

	public void SetIsTypeNeedReset(bool value)
	{
		isTypeNeedReset = value;
	}

	public void SetIsNeedShowNum(bool value)
	{
		isNeedShowNum = value;
	}

	public void SetIconScale(float scale)
	{
		icon_scale = scale;
	}

	// Use this for initialization
	void Start()
	{
		// Start runs after Awake, so a Type assigned while Awake ran is lost here unless the reset
		// was turned off.
		if (isTypeNeedReset)
		{
			Type = -1;
		}
		// Removes a UIPanel component that sits on this same object.
		var uipanel = this.GetComponent<UIPanel>();
		Destroy(uipanel);
	}

	void Awake()
	{
		// Caches the children early so InitLoad works right after instantiation; the later Ini
		// call inside InitLoad is a no-op because of iniFlag.
		Ini();
		// Assignment replaces any click handler already set on this object's listener.
		UIEventListener.Get(this.gameObject).onClick = OnItemClick;
	}

	private void OnItemClick(GameObject go)
	{
		// The popup needs Data, both texts and isShowDesc, so DNA, currency and reward entries
		// without Data never open it.
		if (Data == null || _infoName == null || _infoContent == null || !isShowDesc) return;
		GameAppCs.SP.showInfo.ShowInfo(_infoName, _infoContent);
	}

	public void ShowIsNew()
	{
		if (isShowNew)
		{
			// For an equipment slot in the two listed scenes, the marker shows when the slot is
			// loaded (State true) and fresh is 0, and hides when State is false; with State true
			// and a nonzero fresh it is left as it was.
			if (itemType == 0 && Type == 3)
			{
				if (Application.loadedLevel == SceneManager.ARMY || Application.loadedLevel == SceneManager.PackageScene)
				{
					if (Data != null && State)
					{
						EquipVo _eqV = Data as EquipVo;
						if (_eqV.fresh == 0)
						{
							Transform newSprite = this.transform.Find("Icon");
							if (newSprite != null)
							{
								newSprite.gameObject.SetActive(true);
							}
						}
					}
					else
					{
						Transform newSprite = this.transform.Find("Icon");
						if (newSprite != null)
						{
							newSprite.gameObject.SetActive(false);
						}
					}
				}
			}
			// For itemType 1 to 3, the marker reflects the whole cache: it shows if any weaponsGet
			// entry has Config.type equal to itemType, fresh 0 and isbind 0. Other itemType values
			// leave it untouched.
			if (itemType != 0)
			{
				Transform newSprite = this.transform.Find("Icon");
				if (newSprite != null)
				{
					switch (itemType)
					{
						case 1:
							if (CacheManager.SP.worldVo.weaponsGet.Where(p => p.Config.type == 1 && p.fresh == 0 && p.isbind == 0).FirstOrDefault() != null)
							{
								newSprite.gameObject.SetActive(true);
							}
							else
							{
								newSprite.gameObject.SetActive(false);
							}
							break;
						case 2:
							if (CacheManager.SP.worldVo.weaponsGet.Where(p => p.Config.type == 2 && p.fresh == 0 && p.isbind == 0).FirstOrDefault() != null)
							{
								newSprite.gameObject.SetActive(true);
							}
							else
							{
								newSprite.gameObject.SetActive(false);
							}
							break;
						case 3:
							if (!isLock && CacheManager.SP.worldVo.weaponsGet.Where(p => p.Config.type == 3 && p.fresh == 0 && p.isbind == 0).FirstOrDefault() != null)
							{
								newSprite.gameObject.SetActive(true);
							}
							else
							{
								newSprite.gameObject.SetActive(false);
							}
							break;
					}
				}
			}
		}
		else
		{
			// With isShowNew off, the marker is always hidden.
			Transform newSprite = this.transform.Find("Icon");
			if (newSprite != null)
			{
				newSprite.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Records itemType and may switch the marker on. Unlike ShowIsNew, this test ignores isbind
	/// and never switches the marker off.
	/// </summary>
	public void SetPageItemType(int _type)
	{
		itemType = _type;
		if (itemType != 0)
		{
			switch (itemType)
			{
				case 1:
					if (CacheManager.SP.worldVo.weaponsGet.Where(p => p.Config.type == 1 && p.fresh == 0).FirstOrDefault() != null)
					{
						Transform newSprite = this.transform.Find("Icon");
						if (newSprite != null)
						{
							newSprite.gameObject.SetActive(true);
						}
					}
					break;
				case 2:
					if (CacheManager.SP.worldVo.weaponsGet.Where(p => p.Config.type == 2 && p.fresh == 0).FirstOrDefault() != null)
					{
						Transform newSprite = this.transform.Find("Icon");
						if (newSprite != null)
						{
							newSprite.gameObject.SetActive(true);
						}
					}
					break;
				case 3:
					if (!isLock && CacheManager.SP.worldVo.weaponsGet.Where(p => p.Config.type == 3 && p.fresh == 0).FirstOrDefault() != null)
					{
						Transform newSprite = this.transform.Find("Icon");
						if (newSprite != null)
						{
							newSprite.gameObject.SetActive(true);
						}
					}
					break;
			}
		}
	}

	public void SendEquipFresh()
	{
		// Data must be an EquipVo. The request body is a one-field JSON object, e.g. equipid 57
		// gives {"equipid":57}.
		int _equipId = (Data as EquipVo).equipid;
		StringBuilder _sb = new StringBuilder();
		JsonWriter _writer = new JsonWriter(_sb);
		_writer.WriteObjectStart();
		_writer.WritePropertyName("equipid");
		_writer.Write(_equipId);
		_writer.WriteObjectEnd();
		string _reqStr = _sb.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EquipAction.updateEquipFresh", _reqStr, true, false, string.Empty);
		// The marker hides right after the request is sent, without waiting for a reply; the local
		// fresh value is not changed here.
		Transform newSprite = this.transform.Find("Icon");
		if (newSprite != null)
		{
			newSprite.gameObject.SetActive(false);
		}
	}

	private void Ini()
	{
		// Children k_1 to k_5 and Label_Num are looked up unconditionally, while Label_Level and
		// LevelBack are optional and stay null when absent.
		if (iniFlag == 0)
		{
			string url = name + "/k_1";
			if (k_1 == null)
			{
				k_1 = transform.FindChild("k_1").GetComponent<UISprite>();
				icon_width = NGUIMath.CalculateAbsoluteWidgetBounds(k_1.transform).size.x;
				icon_height = NGUIMath.CalculateAbsoluteWidgetBounds(k_1.transform).size.y;
			}
			url = name + "/k_2";
			if (k_2 == null)
				k_2 = transform.FindChild("k_2").GetComponent<UISprite>();
			url = name + "/k_3";
			if (k_3 == null)
				k_3 = transform.FindChild("k_3").GetComponent<UISprite>();
			url = name + "/k_4";
			if (k_4 == null)
				k_4 = transform.FindChild("k_4").GetComponent<UISprite>();
			url = name + "/k_5";
			if (k_5 == null)
				k_5 = transform.FindChild("k_5").GetComponent<UISprite>();
			item_num_label = transform.FindChild("Label_Num").GetComponent<UILabel>();
			if (transform.FindChild("Label_Level") != null)
			{
				item_level_label = transform.FindChild("Label_Level").GetComponent<UILabel>();
			}
			if (transform.FindChild("LevelBack") != null)
			{
				item_level_label_back = transform.FindChild("LevelBack").GetComponent<UISprite>();
			}
			defAls = k_1.atlas;
			defName = "ICON_01__0000_wuqi_01_0000s__0024_gray";
			iniFlag = 1;
		}
	}

	/// <summary>
	/// The k_5 check stands for "Ini has run". The slot then shows only the k_5 placeholder,
	/// resized to the measured frame size.
	/// </summary>
	public void ResetItem()
	{
		if (k_5 != null)
		{
			k_1.gameObject.SetActive(false);
			k_2.gameObject.SetActive(false);
			k_3.gameObject.SetActive(false);
			k_4.gameObject.SetActive(false);
			k_5.gameObject.SetActive(true);
			k_5.atlas = defAls;
			// 设置 非龙类 的大小
			k_5.spriteName = defName;
			k_5.width = Convert.ToInt32(icon_width);
			k_5.height = Convert.ToInt32(icon_height);
		}
		// State false makes the following ShowIsNew hide the equipment marker.
		State = false;
		item_num = 1;
		if (item_num_label != null)
		{
			item_num_label.gameObject.SetActive(false);
		}
		if (item_level_label != null)
			item_level_label.GetComponent<UILabel>().text = string.Empty;
		if (item_level_label_back != null)
		{
			item_level_label_back.gameObject.SetActive(false);
		}
		ShowIsNew();
	}

	public int GetItemNum()
	{
		return item_num;
	}

	public void SetItemNum(int num)
	{
		item_num = num;
	}

	/// <summary>
	/// Dragons (Type 0 or 1) get a picture shrunk to 0.8 and shifted 12 units right; every other
	/// type is reset to unit scale at the origin.
	/// </summary>
	void set_k_5_Scale()
	{
		if (k_5 == null)
		{
			k_5 = transform.FindChild("k_5").GetComponent<UISprite>();
		}
		if (Type == 0 || Type == 1)
		{
			k_5.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
			k_5.transform.localPosition = new Vector3(12f, 0f, 0f);
		}
		else
		{
			k_5.transform.localScale = new Vector3(1f, 1f, 1f);
			k_5.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
	}

	public void InitLoad()
	{
		Ini();
		// Clearing showPic hands the icon id over to Update, which loads the sprite on a later
		// frame; State true marks the slot as holding an item.
		showPic = false;
		State = true;
		count = 0;
		// The quality letter picks the frame and the level-back tint. The level number is written
		// only in PackageScene, but the backing is shown in every scene.
		if (Type == 0)
		{
			icon = (Data as EcondragonVo).Config.Resource_code;
			if ((Data as EcondragonVo).Config.Quality == "C")
			{
				k_1.gameObject.SetActive(true);
				k_2.gameObject.SetActive(false);
				k_3.gameObject.SetActive(false);
				k_4.gameObject.SetActive(false);
				if (item_level_label_back != null)
				{
					item_level_label_back.color = new Color32(0x4c, 0xc1, 0x3c, 0xff);
				}
			}
			else if ((Data as EcondragonVo).Config.Quality == "B")
			{
				k_1.gameObject.SetActive(false);
				k_2.gameObject.SetActive(true);
				k_3.gameObject.SetActive(false);
				k_4.gameObject.SetActive(false);
				if (item_level_label_back != null)
				{
					item_level_label_back.color = new Color32(0x00, 0xd2, 0xff, 0xff);
				}
			}
			else if ((Data as EcondragonVo).Config.Quality == "A")
			{
				k_1.gameObject.SetActive(false);
				k_2.gameObject.SetActive(false);
				k_3.gameObject.SetActive(true);
				k_4.gameObject.SetActive(false);
				if (item_level_label_back != null)
				{
					item_level_label_back.color = new Color32(0xd0, 0x31, 0xff, 0xff);
				}
			}
			else if ((Data as EcondragonVo).Config.Quality == "S")
			{
				k_1.gameObject.SetActive(false);
				k_2.gameObject.SetActive(false);
				k_3.gameObject.SetActive(false);
				k_4.gameObject.SetActive(true);
				if (item_level_label_back != null)
				{
					item_level_label_back.color = new Color32(0x8C, 0x40, 0x00, 0xff);
				}
			}
			objName = (Data as EcondragonVo).Config.Name;
			_infoName = (Data as EcondragonVo).Config.Name;
			_infoContent = (Data as EcondragonVo).Config.Desc;
			if (item_level_label != null && Application.loadedLevel == SceneManager.PackageScene)
			{
				item_level_label.GetComponent<UILabel>().text = (Data as EcondragonVo).Config.level.ToString();
			}
			if (item_level_label_back != null)
			{
				item_level_label_back.gameObject.SetActive(true);
			}
		}
		else if (Type == 1)
		{
			// If Data is not a BattledragonVo, nothing here changes, and icon keeps its previous
			// value for Update to load again.
			BattledragonVo _dragonVo = Data as BattledragonVo;
			if (_dragonVo != null)
			{
				icon = _dragonVo.Config.Resource_code.ToString();
				if (_dragonVo.Config.quality == "C")
				{
					k_1.gameObject.SetActive(true);
					k_2.gameObject.SetActive(false);
					k_3.gameObject.SetActive(false);
					k_4.gameObject.SetActive(false);
					if (item_level_label_back != null)
					{
						item_level_label_back.color = new Color32(0x4c, 0xc1, 0x3c, 0xff);
					}
				}
				else if (_dragonVo.Config.quality == "B")
				{
					k_1.gameObject.SetActive(false);
					k_2.gameObject.SetActive(true);
					k_3.gameObject.SetActive(false);
					k_4.gameObject.SetActive(false);
					if (item_level_label_back != null)
					{
						item_level_label_back.color = new Color32(0x00, 0xd2, 0xff, 0xff);
					}
				}
				else if (_dragonVo.Config.quality == "A")
				{
					k_1.gameObject.SetActive(false);
					k_2.gameObject.SetActive(false);
					k_3.gameObject.SetActive(true);
					k_4.gameObject.SetActive(false);
					if (item_level_label_back != null)
					{
						item_level_label_back.color = new Color32(0xd0, 0x31, 0xff, 0xff);
					}
				}
				else if (_dragonVo.Config.quality == "S")
				{
					k_1.gameObject.SetActive(false);
					k_2.gameObject.SetActive(false);
					k_3.gameObject.SetActive(false);
					k_4.gameObject.SetActive(true);
					if (item_level_label_back != null)
					{
						item_level_label_back.color = new Color32(0x8C, 0x40, 0x00, 0xff);
					}
				}
				if (item_level_label != null && Application.loadedLevel == SceneManager.PackageScene)
				{
					// A battle level of 0 falls back to the config level: config level 5 with
					// battledragonlevel 0 shows "5", and battledragonlevel 12 shows "12".
					if (_dragonVo.battledragonlevel == 0)
					{
						item_level_label.GetComponent<UILabel>().text = _dragonVo.Config.level.ToString();
					}
					else
					{
						item_level_label.GetComponent<UILabel>().text = _dragonVo.battledragonlevel.ToString();
					}
				}
				if (item_level_label_back != null)
				{
					item_level_label_back.gameObject.SetActive(true);
				}
				objName = _dragonVo.Config.dragon_name;
				_infoName = _dragonVo.Config.dragon_name;
				_infoContent = _dragonVo.Config.desc;
			}
		}
		else if (Type == 2)
		{
			string _local = GameAppCs.SP.GetLocalizeStr();
			// Data is {kind, rank}. Kinds 0 to 8 map to a fixed icon id and a localized name key
			// prefixed by the locale string; any other kind leaves icon unchanged.
			group = (int[])Data;
			switch (group[0])
			{
				case 0:
					icon = "3505";
					objName = CacheManager.languageConfigMap [_local + "5393"].Desc;
					break;
				case 1:
					icon = "3500";
					objName = CacheManager.languageConfigMap [_local + "1600"].Desc;
					break;
				case 2:
					icon = "3506";
					objName = CacheManager.languageConfigMap [_local + "1601"].Desc;
					break;
				case 3:
					icon = "3501";
					objName = CacheManager.languageConfigMap [_local + "1602"].Desc;
					break;
				case 4:
					icon = "3504";
					objName = CacheManager.languageConfigMap [_local + "1603"].Desc;
					break;
				case 5:
					icon = "3507";
					objName = CacheManager.languageConfigMap [_local + "1604"].Desc;
					break;
				case 6:
					icon = "3502";
					objName = CacheManager.languageConfigMap [_local + "1605"].Desc;
					break;
				case 7:
					icon = "3508";
					objName = CacheManager.languageConfigMap [_local + "1606"].Desc;
					break;
				case 8:
					objName = CacheManager.languageConfigMap [_local + "1607"].Desc;
					icon = "3503";
					break;
			}
			// Rank runs the other way from the frames: 1 selects k_4 and 4 selects k_1, matching
			// GetListByRewardConfig, where "a" becomes 2 and so selects k_3, as quality "A" does
			// elsewhere.
			if (group[1] == 4)
			{
				k_1.gameObject.SetActive(true);
				k_2.gameObject.SetActive(false);
				k_3.gameObject.SetActive(false);
				k_4.gameObject.SetActive(false);
			}
			else if (group[1] == 3)
			{
				k_1.gameObject.SetActive(false);
				k_2.gameObject.SetActive(true);
				k_3.gameObject.SetActive(false);
				k_4.gameObject.SetActive(false);
			}
			else if (group[1] == 2)
			{
				k_1.gameObject.SetActive(false);
				k_2.gameObject.SetActive(false);
				k_3.gameObject.SetActive(true);
				k_4.gameObject.SetActive(false);
			}
			else if (group[1] == 1)
			{
				k_1.gameObject.SetActive(false);
				k_2.gameObject.SetActive(false);
				k_3.gameObject.SetActive(false);
				k_4.gameObject.SetActive(true);
			}
			_infoName = null;
			_infoContent = null;
		}
		else if (Type == 3)
		{
			// resource_code must parse as an int. The four quality tests are separate ifs, but
			// their letters differ, so at most one applies.
			EquipConfig _config = (Data as EquipVo).Config;
			SourceConfig source = CacheManager.sourceConfigMap[int.Parse(_config.resource_code)];
			icon = _config.resource_code;
			if (_config.quality == "S")
			{
				k_1.gameObject.SetActive(false);
				k_2.gameObject.SetActive(false);
				k_3.gameObject.SetActive(false);
				k_4.gameObject.SetActive(true);
				if (item_level_label_back != null)
				{
					item_level_label_back.color = new Color32(0x8C, 0x40, 0x00, 0xff);
				}
			}
			if (_config.quality == "A")
			{
				k_1.gameObject.SetActive(false);
				k_2.gameObject.SetActive(false);
				k_3.gameObject.SetActive(true);
				k_4.gameObject.SetActive(false);
				if (item_level_label_back != null)
				{
					item_level_label_back.color = new Color32(0xd0, 0x31, 0xff, 0xff);
				}
			}
			if (_config.quality == "B")
			{
				k_1.gameObject.SetActive(false);
				k_2.gameObject.SetActive(true);
				k_3.gameObject.SetActive(false);
				k_4.gameObject.SetActive(false);
				if (item_level_label_back != null)
				{
					item_level_label_back.color = new Color32(0x00, 0xd2, 0xff, 0xff);
				}
			}
			if (_config.quality == "C")
			{
				k_1.gameObject.SetActive(true);
				k_2.gameObject.SetActive(false);
				k_3.gameObject.SetActive(false);
				k_4.gameObject.SetActive(false);
				if (item_level_label_back != null)
				{
					item_level_label_back.color = new Color32(0x4c, 0xc1, 0x3c, 0xff);
				}
			}
			// Unlike the dragon branches, the equipment level is written in every scene.
			if (item_level_label != null)
			{
				item_level_label.text = _config.lvl.ToString();
			}
			if (item_level_label_back != null)
			{
				item_level_label_back.gameObject.SetActive(true);
			}
			objName = _config.name;
			_infoName = _config.name;
			_infoContent = _config.desc;
			// A description spelled "null" in any case, e.g. "NULL", is treated as empty.
			if (_infoContent.ToLower() == "null")
				_infoContent = string.Empty;
		}
		else if (Type == 4 || Type == 5)
		{
			// Data may be a PropVo or a bare PropConfig; the explicit cast applies only when the
			// as-cast gave null.
			PropVo _propVo = Data as PropVo;
			PropConfig _config;
			if (_propVo == null)
			{
				_config = (PropConfig)Data;
			}
			else
			{
				_config = _propVo.Config;
			}
			icon = _config.Icon;
			// k_1 is the default frame, so an empty handbook quality keeps it; the quality is
			// uppercased before matching, so "s" behaves like "S".
			k_1.gameObject.SetActive(true);
			k_2.gameObject.SetActive(false);
			k_3.gameObject.SetActive(false);
			k_4.gameObject.SetActive(false);
			k_5.gameObject.SetActive(true);
			string Quality = _config.GetHandBookQuality().ToUpper();
			if (Quality != string.Empty)
			{
				if (Quality == "S")
				{
					k_1.gameObject.SetActive(false);
					k_2.gameObject.SetActive(false);
					k_3.gameObject.SetActive(false);
					k_4.gameObject.SetActive(true);
				}
				if (Quality == "A")
				{
					k_1.gameObject.SetActive(false);
					k_2.gameObject.SetActive(false);
					k_3.gameObject.SetActive(true);
					k_4.gameObject.SetActive(false);
				}
				if (Quality == "B")
				{
					k_1.gameObject.SetActive(false);
					k_2.gameObject.SetActive(true);
					k_3.gameObject.SetActive(false);
					k_4.gameObject.SetActive(false);
				}
				if (Quality == "C")
				{
					k_1.gameObject.SetActive(true);
					k_2.gameObject.SetActive(false);
					k_3.gameObject.SetActive(false);
					k_4.gameObject.SetActive(false);
				}
			}
			objName = _config.name;
			_infoName = _config.name;
			_infoContent = _config.Desc;
		}
		else if (Type == 6)
		{
			// Currency slots use fixed icon ids; Type 6 also puts the placeholder sprite name on
			// k_1.
			icon = "3513";
			k_1.gameObject.SetActive(true);
			k_1.spriteName = "ICON_01__0000_wuqi_01_0000s__0024_gray";
			k_2.gameObject.SetActive(false);
			k_3.gameObject.SetActive(false);
			k_4.gameObject.SetActive(false);
			k_5.gameObject.SetActive(true);
			string _local = GameAppCs.SP.GetLocalizeStr();
			objName = CacheManager.languageConfigMap[_local + "15080"].Desc;
		}
		else if (Type == 7)
		{
			icon = "3509";
			k_1.gameObject.SetActive(false);
			k_2.gameObject.SetActive(false);
			k_3.gameObject.SetActive(false);
			k_4.gameObject.SetActive(true);
			k_5.gameObject.SetActive(true);
			string _local = GameAppCs.SP.GetLocalizeStr();
			objName = CacheManager.languageConfigMap[_local + "15111"].Desc;
		}
		else if (Type == 8)
		{
			// Type 8 sets the k_5 sprite name first and then takes the atlas named "eqpAtlas" from
			// tempObj; if none matches, k_5 keeps its previous atlas.
			k_1.gameObject.SetActive(false);
			k_2.gameObject.SetActive(false);
			k_3.gameObject.SetActive(false);
			k_4.gameObject.SetActive(true);
			k_5.gameObject.SetActive(true);
			k_5.spriteName = "public_01_010";
			// This slot takes its sprite from eqpAtlas right away; its icon is cleared here, so
			// Update's lookup does not run for it.
			icon = string.Empty;
			UISprite[] _sprites = tempObj.GetComponents<UISprite>();
			foreach (var _temp in _sprites)
			{
				if (_temp.atlas.name == "eqpAtlas")
				{
					k_5.atlas = _temp.atlas;
					k_5.MakePixelPerfect();
					k_5.transform.localScale = Vector3.one * 1.6f;
				}
			}
			string _local = GameAppCs.SP.GetLocalizeStr();
			objName = CacheManager.languageConfigMap[_local + "15112"].Desc;
		}
		// The count shows with a star prefix, e.g. 3 becomes "*3". A count of 1 or less does not
		// hide a label left visible earlier; only ResetItem hides it.
		if (item_num > 1 && isNeedShowNum)
		{
			item_num_label.text = "*" + item_num;
			item_num_label.gameObject.SetActive(true);
		}
		ShowIsNew();
	}

	void Update()
	{
		// The icon is resolved only after Ini has run and InitLoad has cleared showPic; an empty
		// icon (Type 8) skips the lookup.
		if (!showPic && iniFlag != 0)
		{
			if (icon != string.Empty)
			{
				// icon must parse as an int. The tempObj sprite whose atlas name equals the
				// source's IconName supplies the atlas; if none matches, showPic stays false and
				// the search repeats every frame.
				SourceConfig r1 = CacheManager.sourceConfigMap[int.Parse(icon)];
				UISprite[] _sprites = tempObj.GetComponents<UISprite>();
				foreach (var _temp in _sprites)
				{
					if (_temp.atlas.name == r1.IconName)
					{
						k_5.atlas = _temp.atlas;
						k_5.spriteName = r1.Icon;
						k_5.MakePixelPerfect();
						if (icon_scale != 0)
						{
							k_5.transform.localScale = new Vector3(icon_scale, icon_scale, icon_scale);
						}
						else
						{
							// Without a fixed scale, a picture taller than the frame is shrunk
							// with its aspect ratio kept: k_1 height 100 and k_5 at 150x120 give
							// width round(100/120*150)=125 and height 100.
							if (k_5.height > k_1.height)
							{
								k_5.width = Mathf.RoundToInt((float)k_1.height / k_5.height * k_5.width);
								k_5.height = k_1.height;
							}
						}
						// The loop does not stop at a match, so a later sprite with the same atlas
						// name applies again.
						showPic = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// 解析一个 RewardConfig ，将一个 RewardConfig 中的内容转化为 PageItemCs的一个 List 返回。
	/// </summary>
	/// <returns>The list by reward config.</returns>
	/// <param name="config">Config.</param>
	public static List<PageItemCs> GetListByRewardConfig(RewardConfig config)
	{
		// Entries come out in a fixed order: battle dragons, trade dragons, DNA, gold, Diamond,
		// UnDiamond, equipment, items. Each entry pairs its id's cached config with its amount.
		List<PageItemCs> objList = new List<PageItemCs>();
		if (config.dragons != null && config.dragons.Count > 0)
		{
			foreach (var r1 in config.dragons)
			{
				PageItemCs _vo = new PageItemCs();
				BattledragonVo _drv = new BattledragonVo();
				_drv.Config = CacheManager.battleDragonConfigMap[r1.id];
				_vo.SetItemNum(r1.num);
				_vo.Data = _drv;
				_vo.Type = 1;
				objList.Add(_vo);
			}
		}

		if (config.edragons != null && config.edragons.Count > 0)
		{
			foreach (var r1 in config.edragons)
			{
				PageItemCs _vo = new PageItemCs();
				EcondragonVo _edv = new EcondragonVo();
				_edv.Config = CacheManager.tradeDragonConfigMap[r1.id];
				_vo.SetItemNum(r1.num);
				_vo.Data = _edv;
				_vo.Type = 0;
				objList.Add(_vo);
			}
		}

		if (config.dna != null && config.dna.Count > 0)
		{
			foreach (var r1 in config.dna)
			{
				PageItemCs _vo = new PageItemCs();
				int[] _l = new int[2];
				_l[0] = r1.id;
				// The quality letter is lowercased before mapping. An unknown letter leaves rank
				// 0, which selects no frame in InitLoad.
				switch (r1.que.ToLower())
				{
					case "s":
						_l[1] = 1;
						break;
					case "a":
						_l[1] = 2;
						break;
					case "b":
						_l[1] = 3;
						break;
					case "c":
						_l[1] = 4;
						break;
				}
				_vo.Type = 2;
				_vo.Data = _l;
				_vo.SetItemNum(r1.num);
				objList.Add(_vo);
			}
		}

		// Currency entries are added only for nonzero amounts, so negative amounts are kept too;
		// they carry no Data, so clicking them shows nothing.
		if (config.gold != 0)
		{
			PageItemCs sc = new PageItemCs();
			sc.Type = 6;
			sc.SetItemNum(config.gold);
			objList.Add(sc);
		}

		if (config.Diamond != 0)
		{
			PageItemCs sc = new PageItemCs();
			sc.Type = 7;
			sc.SetItemNum(config.Diamond);
			objList.Add(sc);
		}

		if (config.UnDiamond != 0)
		{
			PageItemCs sc = new PageItemCs();
			sc.Type = 8;
			sc.SetItemNum(config.UnDiamond);
			objList.Add(sc);
		}

		if (config.equips != null && config.equips.Count > 0)
		{
			foreach (var r1 in config.equips)
			{
				PageItemCs _vo = new PageItemCs();
				EquipVo _ev = new EquipVo();
				_ev.Config = CacheManager.equipConfigMap[r1.id];
				_vo.SetItemNum(r1.num);
				_vo.Data = _ev;
				_vo.Type = 3;
				objList.Add(_vo);
			}
		}

		// 道具部分
		if (config.items != null && config.items.Count > 0)
		{
			foreach (var r1 in config.items)
			{
				PageItemCs _vo = new PageItemCs();
				PropVo _pv = new PropVo();
				_pv.Config = CacheManager.propConfigMap[r1.id];
				_vo.SetItemNum(r1.num);
				_vo.Data = _pv;
				// Items always get Type 5, so InitLoad reads them through the shared Type 4 and 5
				// branch.
				_vo.Type = 5;
				objList.Add(_vo);
			}
		}
		return objList;
	}
}

/*
 * Shows a popup with one battle dragon's stats, quality colors and 2D model, and offers to sell
 * it. A caller stores the dragon with the static SetShowData before the panel is enabled. OnEnable
 * then fills the labels bound in Awake, tints the frame pieces by quality and asks CObjectManager
 * for the model. Update waits until that model has a main object, attaches it under dino_father
 * once and turns on the model camera. OnDisable removes the model, hides the camera and clears the
 * stored dragon, so each opening needs a new SetShowData call. Selling goes through OnSellClick,
 * which may show a dialog that calls SellDino back.
 */
using UnityEngine;
using System.Collections;

public class PackagePopDino_BattleCs_New : UIBaiscCs {
	public static string NAME = "PackagePopDino_BattleCs_New";

	public UILabel dinoLV;//龙等級
	public UISprite dinoQuality;//龙品质
	public UISprite dinoQuality_Back;//龙品质亮条背景
	public UISprite dinoLV_Back;
	public UISprite name_Back;
	public UISprite dino_Back;//龙框
	public UISprite left_Back;
	public UISprite right_Back;
	public UISprite power_Back;
	public UILabel dinoName;//龙名字
	public UILabel talent1;//龙技能1名
	public UILabel talent2;//龙技能2名
	public UILabel power;//战力
	public UILabel ori_a;//龙攻击
	public UILabel ori_d;//龙防御
	public UILabel skill_a;//龙特攻
	public UILabel skill_d;//龙特防
	public UILabel life;//龙生命
	public UILabel speed;//龙速度
	public UILabel vio;//龙进攻轮数
	public UILabel vio_r;//龙防御轮数
	public UILabel storage_cap;//龙储能

	public GameObject btn_Close;
	public GameObject btn_Sell;

	/// <summary>
	/// Groups the stat labels so OnEnable writes through one object; Awake copies the
	/// inspector-assigned labels into it.
	/// </summary>
	public class Dino_Info_Battle
	{
		public UILabel dinoLV;
		public UILabel dinoName;
		public UILabel talent1;
		public UILabel talent2;
		public UILabel power;
		public UILabel ori_a;
		public UILabel ori_d;
		public UILabel skill_a;
		public UILabel skill_d;
		public UILabel life;
		public UILabel speed;
		public UILabel vio;
		public UILabel vio_r;
		public UILabel storage_cap;
	}

	public GameObject dino_father;//龙
	public Camera camera_dino;
	private Dino_Info_Battle _dino_info;
	/// <summary>
	/// Static so SetShowData can set it before the panel is enabled; it is shared by every instance
	/// of this panel and cleared in OnDisable.
	/// </summary>
	private static BattledragonVo _dinoData;
	private CGameObject2D _dino_Obj;
	/// <summary>
	/// Set by Update once the model is attached under dino_father, and reset in OnDisable so the
	/// next opening attaches again.
	/// </summary>
	private bool _is_dion_ini_OK = false;

	// Use this for initialization
	void Awake () {
		UIEventListener.Get(btn_Close.gameObject) .onClick = OnCloseClick;
		UIEventListener.Get(btn_Sell.gameObject) .onClick = OnSellClick;

		_dino_info = new Dino_Info_Battle();
		_dino_info.dinoLV = dinoLV;
		_dino_info.power = power;
		_dino_info.dinoName = dinoName;
		_dino_info.life = life;
		_dino_info.ori_a = ori_a;
		_dino_info.ori_d = ori_d;
		_dino_info.skill_a = skill_a;
		_dino_info.skill_d = skill_d;
		_dino_info.speed = speed;
		_dino_info.storage_cap = storage_cap;
		_dino_info.talent1 = talent1;
		_dino_info.talent2 = talent2;
		_dino_info.vio = vio;
		_dino_info.vio_r = vio_r;
	}

	void OnEnable(){
		// Without data no model is created, so Update never turns the model camera on.
		if(_dinoData == null){
			Debug.Log("背包---战斗龙---无数据！");
			return;
		}

		// The format shows zero and positives with group separators, e.g. 1234567 as 1,234,567;
		// negatives use the second section "0" with no grouping.
		_dino_info.dinoLV.text = _dinoData.battledragonlevel.ToString("#,##0;0");
		_dino_info.dinoName.text = _dinoData.Config.dragon_name;
		_dino_info.life.text = _dinoData.TotalHP.ToString("#,##0;0");
		_dino_info.vio.text = _dinoData.TotalRoungAT.ToString("#,##0;0");
		_dino_info.vio_r.text = _dinoData.TotalRoungDF.ToString("#,##0;0");
		_dino_info.storage_cap.text = _dinoData.TotalStoreEnerge.ToString("#,##0;0");

		_dino_info.ori_a.text = _dinoData.TotalCommonAT.ToString("#,##0;0");
		_dino_info.ori_d.text = _dinoData.TotalCommonDF.ToString("#,##0;0");
		
		// A skill id of 0 or less blanks the label; a positive id is looked up in skillConfigMap
		// for its name.
		if(_dinoData.skill1 > 0){
			_dino_info.talent1.text = CacheManager.skillConfigMap[_dinoData.skill1].Name;
		}else{
			_dino_info.talent1.text = string.Empty;
		}
		
		if(_dinoData.skill2 > 0){
			_dino_info.talent2.text = CacheManager.skillConfigMap[_dinoData.skill2].Name;
		}else{
			_dino_info.talent2.text = string.Empty;
		}

		_dino_info.speed.text = _dinoData.TotalSpeed.ToString("#,##0;0");
		_dino_info.skill_a.text = _dinoData.TotalSpecAT.ToString("#,##0;0");
		_dino_info.skill_d.text = _dinoData.TotalSpecDF.ToString("#,##0;0");
		_dino_info.power.text = _dinoData.Strategy.ToString("#,##0;0");

		// Reset to the default frame sprite first, because only the S case swaps it and the same
		// panel may next show another grade.
		dino_Back.spriteName = "public_01_64";
        Color _color_deep;
        Color _color_light;
        // ToUpper lets "s" take the S branch; any other grade leaves both colors white and keeps
        // dinoQuality's previous sprite.
        switch (_dinoData.Config.quality.ToUpper())
        {
            case "C":
                {
                    _color_deep = new Color32(76, 193, 60, 255);
                    _color_light = new Color32(76, 232, 82, 255);
                    dinoQuality.spriteName = "ZX_01_004";
                }
                break;
            case "B":
                {
                    _color_deep = new Color32(0, 210, 255, 255);
                    _color_light = new Color32(0, 162, 255, 255);
                    dinoQuality.spriteName = "ZX_01_002";
                }
                break;
            case "A":
                {
                    _color_deep = new Color32(208, 49, 255, 255);
                    _color_light = new Color32(192, 75, 255, 255);
                    dinoQuality.spriteName = "ZX_01_003";
                }
                break;
            case "S":
                {
                    dino_Back.spriteName = "JD_01_032";
                    _color_deep = new Color32(140, 64, 0, 255);
                    _color_light = new Color32(255, 64, 0, 255);
                    dinoQuality.spriteName = "ZX_01_001";
                }
                break;

            default:
                _color_deep = Color.white;
                _color_light = Color.white;
                break;
        }    

        // The deep color goes to the name, quality bar and side pieces; the light color goes to
        // the level and power backgrounds.
        name_Back.color = _color_deep;
        dinoLV_Back.color = _color_light;
        dinoQuality_Back.color = _color_deep;

        // For S the frame stays white over its S sprite; every other grade tints it with the light
        // color.
        if (_dinoData.Config.quality.ToUpper() == "S")
            dino_Back.color = Color.white;
        else
            dino_Back.color = _color_light;

        left_Back.color = _color_deep;
        right_Back.color = _color_deep;
        power_Back.color = _color_light;

		int mid = 0;

		// dino_father is scaled to 140 here; Update later attaches the model under it at zero
		// offset.
		dino_father.transform.localScale = new Vector3(140, 140, 140);
		mid = _dinoData.Config.Resource_code;
		int nextID = CObjectManager.SP.GetNextID();
		// The model is created at dino_father's world position from the config's Resource_code;
		// the object it returns is what OnDisable removes.
		_dino_Obj = CObjectManager.SP.CreateObject2D(0, nextID, mid, dino_father.transform.position, new Vector3(1, 1, 1), 19, true, 0, true, EObject2DKind.kind_dragon, true, "r", true, -1, true);
	}

	void OnDisable(){
		if(_dino_Obj != null){
			CObjectManager.SP.RemoveObject2D(_dino_Obj.CGameObjID);
			_is_dion_ini_OK = false;
		}

		camera_dino.gameObject.SetActive(false);

		_dinoData = null;
	}

	/// <summary>
	/// Must be called before the panel is shown, since OnEnable reads the stored dragon at once and
	/// OnDisable clears it.
	/// </summary>
	public static void SetShowData(BattledragonVo data){
		_dinoData = data;
	}

	void OnSellClick(GameObject go){
		//判断是否是主龙
		if (_dinoData.isweave != 0) {
			if(CacheManager.SP.worldVo.dragonDataMap.Values.Count <= 1){
				//只能拥有一只龙
				string local = GameAppCs.SP.GetLocalizeStr();
				// Text keys are the locale prefix followed by a numeric text id.
				PackageInfoDialogCs.SetData (CacheManager.languageConfigMap[local + "15059"].Desc, PackageInfoDialogCs.DialogType.OnlyOK, null);
				GameAppCs.SP.Ui2dManager.ShowUIByName2(PackageInfoDialogCs.NAME, true, 8, true, null);
			}else{
				//是主龙确认提示
				string local = GameAppCs.SP.GetLocalizeStr();
				PackageInfoDialogCs.SetData (CacheManager.languageConfigMap[local + "15060"].Desc, PackageInfoDialogCs.DialogType.OK_Cancel, SellDino);
				GameAppCs.SP.Ui2dManager.ShowUIByName2(PackageInfoDialogCs.NAME, true, 8, true, null);
			}
		} else {
			SellDino();
		}
	}

	void SellDino(){
		string local = GameAppCs.SP.GetLocalizeStr();
		// With equipment, popForForma is shown with a seven-item positional ArrayList holding
		// texts 15336 and 15038; without, the dragon and text 15042 go to the sell confirm panel.
		if(_dinoData.HasEquip()){//有装备
			ArrayList arr = new ArrayList();
			arr.Add("s");arr.Add(null);arr.Add(null);
			arr.Add(CacheManager.languageConfigMap[local + "15336"].Desc);
			arr.Add(CacheManager.languageConfigMap[local + "15038"].Desc);
			arr.Add(null);arr.Add(null);
			GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, 8, true, arr);
		}else{
			PackagePopSellConfirmCs.SetBattleDinoData(_dinoData, CacheManager.languageConfigMap[local + "15042"].Desc);
			GameAppCs.SP.Ui2dManager.ShowUIByName2(PackagePopSellConfirmCs.NAME, true, 8, true, null);
		}
	}
	
	void OnCloseClick(GameObject go){
		GameAppCs.SP.Ui2dManager.HidenUIByName2 (NAME);
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Polls each frame until the created object has its main object, then attaches it and
		// shows the camera; the flag stops a second attach.
		if(_dino_Obj != null && _dino_Obj.m_MainObject != null && !_is_dion_ini_OK){
			_dino_Obj.AttachObject2 (dino_father.gameObject, new Vector3(0, 0, 0), 0);
			_dino_Obj.SetSpriteRender(2, true);
			
			_is_dion_ini_OK = true;
			
			camera_dino.gameObject.SetActive(true);
		}
	}
}

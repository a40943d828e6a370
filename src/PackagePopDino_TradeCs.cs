/*
 * Shows a trade dragon's level, load, rest time and trade bonus with a quality-tinted frame and a
 * 2D model, and opens the sell confirmation. SetShowData stores the dragon statically before the
 * panel is enabled. OnEnable reads its Config into the labels bound in Awake and requests the
 * model from CObjectManager. Update attaches the model under dino_father once its main object
 * exists, then shows the model camera. OnDisable removes the model, hides the camera, clears the
 * data and blanks most labels.
 */
using UnityEngine;

public class PackagePopDino_TradeCs : UIBaiscCs {
	public static string NAME = "PackagePopDino_TradeCs";

	public GameObject btn_Close;
	public GameObject btn_Sell;

	public GameObject dino_father;//龙
	public UISprite dinoQuality;
	public UISprite dinoQuality_Back;//龙品质亮条背景
	public UISprite name_Back;
	public UISprite right_Back;
	public UISprite attr_Back;
	public UISprite dino_Back;
	public UILabel level;//等級
	public UILabel load;//负重
	public UILabel rest_time;//每次休息时间
	public UILabel trade_plus;//交易增幅
	public UILabel dino_name;//龙名字
	public Camera camera_dino;

	/// <summary>
	/// Static, set by SetShowData and cleared in OnDisable, so each opening needs a new call.
	/// </summary>
	private static EcondragonVo _dinoData;

	/// <summary>
	/// Static, so it holds the labels of whichever instance ran Awake most recently.
	/// </summary>
	private static Dino_Info_Trade _dino_info;

	private class Dino_Info_Trade
	{
		public UILabel dino_name;
		public UILabel load;
		public UILabel rest;
		public UILabel trade;
		public UILabel lv;

		/// <summary>
		/// Blanks name, load, rest and level; the trade label keeps its text until OnEnable
		/// overwrites it.
		/// </summary>
		public void InitIconShow(){
			dino_name.text = string.Empty;
			load.text = string.Empty;
			rest.text = string.Empty;
			lv.text = string.Empty;
		}
	}


	private CGameObject2D _dino_Obj;
	private bool _is_dion_ini_OK = false;

	// Use this for initialization
	void Awake () {
		_dino_info = new Dino_Info_Trade();
		_dino_info.dino_name = dino_name;
		_dino_info.load = load;
		_dino_info.lv = level;
		_dino_info.rest = rest_time;
		_dino_info.trade = trade_plus;

		UIEventListener.Get(btn_Close.gameObject) .onClick = OnCloseClick;
		UIEventListener.Get(btn_Sell.gameObject) .onClick = OnSellClick;
	}

	void OnEnable(){
		// Without data nothing is filled and no model is created, so Update never shows the
		// camera.
		if(_dinoData == null){
			Debug.LogError("无数据！");
			return;
		}

		string local = GameAppCs.SP.GetLocalizeStr();
		TradeDragonConfig tdc = _dinoData.Config;
		_dino_info.lv.text = tdc.level.ToString("#,##0;0");
		_dino_info.dino_name.text = tdc.Name;
		_dino_info.load.text = tdc.Load_num.ToString("#,##0;0");
		// Rest_tm is divided by 60 and followed by localized text 15096, so 3600 shows as 60 plus
		// that text.
		_dino_info.rest.text = (tdc.Rest_tm / 60).ToString("#,##0;0") + CacheManager.languageConfigMap[local + "15096"].Desc;
		// Gold_add is multiplied by 100 and given a percent sign, so 0.25 shows as 25%.
		_dino_info.trade.text = (tdc.Gold_add * 100) + "%";

		// Reset first, since only the S case swaps the frame sprite.
		dino_Back.spriteName = "public_01_64";
        Color _color_deep;
        Color _color_light;
        // Uses the same grade mapping as the battle popup; unknown grades give white colors and
        // keep dinoQuality's previous sprite.
        switch (tdc.Quality.ToUpper())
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

        dinoQuality_Back.color = _color_deep;
        name_Back.color = _color_deep;
        right_Back.color = _color_deep;
        attr_Back.color = _color_light;

        if (tdc.Quality.ToUpper() == "S")
            dino_Back.color = Color.white;
        else
            dino_Back.color = _color_light;

		int mid = 0;

		// Only y changes, to -177, with x and z kept; then the scale is set to 120 before the
		// model is created.
		dino_father.transform.localPosition = new Vector3(dino_father.transform.localPosition.x, -177, dino_father.transform.localPosition.z);
		dino_father.transform.localScale = new Vector3(120, 120, 120);
		// Resource_code is a string here; int.Parse throws FormatException if it is not a plain
		// integer.
		mid = int.Parse(tdc.Resource_code);
		int nextID = CObjectManager.SP.GetNextID();
		_dino_Obj = CObjectManager.SP.CreateObject2D(0, nextID, mid, dino_father.transform.position, new Vector3(1, 1, 1), 19, true, 0, true, EObject2DKind.kind_dragon, true, "r", true, -1, true);
	}

	void OnDisable(){
		if(_dino_Obj != null){
			CObjectManager.SP.RemoveObject2D(_dino_Obj.CGameObjID);
			_is_dion_ini_OK = false;
		}

		camera_dino.gameObject.SetActive(false);

		_dinoData = null;
		
		// After this, an opening with no data shows blank labels rather than this dragon's values.
		_dino_info.InitIconShow();
	}

	void OnCloseClick(GameObject go){
		GameAppCs.SP.Ui2dManager.HidenUIByName2 (NAME);
	}

	/// <summary>
	/// Goes straight to the sell confirmation with the stored dragon and text 15042, with no
	/// equipment or main-dragon check.
	/// </summary>
	void OnSellClick(GameObject go){
		string local = GameAppCs.SP.GetLocalizeStr();
		PackagePopSellConfirmCs.SetTradeDinoData(_dinoData, CacheManager.languageConfigMap[local + "15042"].Desc);
		GameAppCs.SP.Ui2dManager.ShowUIByName2(PackagePopSellConfirmCs.NAME, true, 8, true, null);
	}

	/// <summary>
	/// Only shows the close button; nothing in this class hides it.
	/// </summary>
	public void ShowCloseBtn(){
		btn_Close.gameObject.SetActive(true);
	}

	public static void SetShowData(EcondragonVo data){
		_dinoData = data;
	}

	// Update is called once per frame
	void Update () {
		// Attaches once the main object exists; the flag stops a second attach until OnDisable
		// resets it.
		if(_dino_Obj != null && _dino_Obj.m_MainObject != null && !_is_dion_ini_OK){
			_dino_Obj.AttachObject2 (dino_father.gameObject, new Vector3(0, 0, 0), 0);
			_dino_Obj.SetSpriteRender(2, true);

			_is_dion_ini_OK = true;

			camera_dino.gameObject.SetActive(true);
		}
	}
}

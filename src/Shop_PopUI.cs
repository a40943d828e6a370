/*
 * Drives the shop purchase pop-up for one goods entry held in a static config. Awake binds the
 * click, press and select handlers and sets the item name. OnEnable picks the dino or prop display
 * and resets the page through IniPageShow. Update then finishes three asynchronous steps:
 * attaching the dino model, loading the prop icon, and acting on the server time reply.
 * IniPageShow locks Buy and the quantity input, and unlocks them at once only for goods with
 * neither a quantity limit nor a time limit. Two coroutines run the sale countdown and the
 * held-button quantity stepping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 商店购买相关弹出界面.
/// </summary>
public class Shop_PopUI : UIBaiscCs
{
	/// <summary>
	/// Key passed to the UI manager's hide call when Close or Buy is clicked.
	/// </summary>
	public static string NAME = "Shop_PopUI" ;

	/// <summary>
	/// Status badges; IniPageShow hides all of them on each opening, then shows only those whose
	/// flag in the config equals 1.
	/// </summary>
	public GameObject status_limit_num ;
	public GameObject status_limit_num_label_value ;
	public GameObject status_limit_num_label_1 ;
	public GameObject status_limit_num_label_2 ;
	public GameObject status_limit_time_label ;
	public GameObject status_limit_time ;
	public GameObject status_discount_percent ;
	public GameObject status_discount_old_price ;
	public GameObject status_is_new ;

	public UILabel price ;
	public UILabel input_num ;
	public UILabel item_name ;
	public UISprite item_background ;
	public UILabel item_desc ;
	/// <summary>
	/// Parent of input_num, which holds the UIInput and the collider that DisableInput and
	/// EnableInput toggle; set in Awake.
	/// </summary>
	private GameObject input_obj ;

	/// <summary>
	/// Tinted by quality; its collider is turned on in OnEnable only for dino goods, where a click
	/// opens the detail panel.
	/// </summary>
	public UISprite 	dino_background ;
	public UISprite		dino_lv_background ;		// 背景颜色.
	public GameObject	dino_lv_obj ;				// 恐龙背景下面的处理.
	public UILabel 		dino_lv ;
	public UISprite dinoQuality ;
	public UISprite dinoQuality_Background ;

	/// <summary>
	/// Handlers are bound per GameObject, and OnButtonClick dispatches on the object's name, so
	/// renaming these scene objects breaks the switch.
	/// </summary>
	public UIButton btn_close ;
	public GameObject btn_buy ;
	public UIButton btn_add_num ;
	public UIButton btn_reduce_num ;


	/// <summary>
	/// The loaded dino model is attached under this; its scale is set by goods type, 130 for k_1
	/// and 120 for k_2.
	/// </summary>
	public Transform dinoFather ;
	/// <summary>
	/// Carries the UISprite that shows the prop icon; OnDisable clears its atlas and sprite.
	/// </summary>
	public Transform propFather ;
	/// <summary>
	/// Kept off in OnEnable and turned on by Update only after the model is attached.
	/// </summary>
	public Camera camera_pop_dino ;

	/// <summary>
	/// Exactly one of these two is active at a time, swapped together with the Buy button's
	/// collider.
	/// </summary>
	public UISprite sprite_btn_buy_disable ;
	public UISprite sprite_btn_buy_enable ;

	// battle恐龙.
	public GameObject battle_detial ;
	public UISprite detial_battle_background ;
	public UISprite detial_battle_background_2 ;
	public UISprite detial_battle_head ;
	public UILabel pow_value ;
	public UILabel talent1_value ;
	public UILabel talent2_value ;
	public UILabel commonAT_value ;
	public UILabel commonDF_value ;
	public UILabel spectAT_value ;
	public UILabel spectDF_value ;
	public UILabel HP_value ;
	public UILabel speed_value ;
	public UILabel roughAT_value ;
	public UILabel roughDF_value ;
	public UILabel cap_value ;
	public UILabel talent1_name ;
	public UILabel talent2_name ;
	public UILabel commonAT_name ;
	public UILabel commonDF_name ;
	public UILabel spectAT_name ;
	public UILabel spectDF_name ;
	public UILabel HP_name ;
	public UILabel speed_name ;
	public UILabel roughAT_name ;
	public UILabel roughDF_name ;
	public UILabel cap_name ;

	// trade恐龙
	public GameObject trade_detial ;
	public UISprite detial_trade_background ;
	public UISprite detial_trade_background_2 ;
	public UILabel load_value_trade ;
	public UILabel restTime_value_trade ;
	public UILabel goldPlus_value_trade ;
	public UILabel load_name_trade ;
	public UILabel restTime_name_trade ;
	public UILabel goldPlus_name_trade ;

	/// <summary>
	/// 显示的数据.
	/// </summary>
	static GoodsConfig data_Config ;

	/// <summary>
	/// 显示数据.
	/// 1.initShow各种状态下的首次显示.
	/// </summary>
	void Awake( )
	{
		// 1.对象的绑定.
		if ( data_Config == null ) 
		{
			// Without data nothing is bound here, and Awake runs only once per object, so the
			// handlers stay unbound for its lifetime; the config must be set before the first
			// activation.
			return ;
		}
		// The input field is the label's parent; its collider and UIInput are what get toggled and
		// reset.
		input_obj =  input_num.transform.parent.gameObject ;
		
		UIEventListener.Get( btn_close.gameObject ).onClick 		= this.OnButtonClick ;
		UIEventListener.Get( btn_buy.gameObject ).onClick 			= this.OnButtonClick ;
		UIEventListener.Get( btn_add_num.gameObject ).onClick 		= this.OnButtonClick ;
		UIEventListener.Get( btn_reduce_num.gameObject ).onClick 	= this.OnButtonClick ;
		UIEventListener.Get( dino_background.gameObject ).onClick 	= this.OnButtonClick ;

		// Selecting or deselecting the field re-checks the typed quantity and locks or unlocks
		// Buy.
		UIEventListener.Get( input_obj).onSelect = OnSelectClick ;
		// Press and release on the +/- buttons drive the hold-to-repeat stepping through
		// OnButtonPress.
		UIEventListener.Get( btn_add_num.gameObject ).onPress 	= this.OnButtonPress ;
		UIEventListener.Get( btn_reduce_num.gameObject ).onPress 	= this.OnButtonPress ;

		// Countdown labels are found by child name; a missing child makes FindChild return null
		// and the GetComponent call throw.
		this.limit_time_day = status_limit_time.transform.FindChild ( "Label_days" ).GetComponent<UILabel>() ;
		this.limit_time_hour = status_limit_time.transform.FindChild ( "Label_hours" ).GetComponent<UILabel>() ;
		this.limit_time_minute = status_limit_time.transform.FindChild ( "Label_min" ).GetComponent<UILabel>() ;
		this.limit_time_second = status_limit_time.transform.FindChild ( "Label_seconds" ).GetComponent<UILabel>() ;

		// k_1 goods read the battle dragon table, k_2 the trade dragon table, and anything else
		// the prop table; the same branching appears in SetShowData and InitShowDino.
		if ( data_Config.goods_type.Equals ( "k_1" ) )
		{
			dinoFather.localScale = new Vector3 ( 130f , 130f , 130f ) ;
			BattleDragonConfig tempData = CacheManager.battleDragonConfigMap[ data_Config.goods_id ] ;
			this.item_name.text = tempData.dragon_name ;
		}
		else if ( data_Config.goods_type.Equals ( "k_2" ) )
		{
			dinoFather.localScale = new Vector3 ( 120f , 120f , 120f ) ;
			TradeDragonConfig tempData = CacheManager.tradeDragonConfigMap[data_Config.goods_id] ;
			this.item_name.text = tempData.Name ;
		}
		else
		{
			PropConfig tempData = CacheManager.propConfigMap[data_Config.goods_id] ;
			this.item_name.text = tempData.name ;
		}
	}

	/// <summary>
	/// Runs on every opening: hides the dino camera until the new model is attached, sets up the
	/// dino or prop branch, then resets and fills the page through IniPageShow.
	/// </summary>
	void OnEnable( )
	{
		camera_pop_dino.gameObject.SetActive ( false ) ;
		if ( data_Config == null )
		{
			return ;
		}
		// Only dino goods get the clickable background, the level badge and the quality icons.
		if ( data_Config.goods_type.Equals ( "k_1" ) || data_Config.goods_type.Equals ( "k_2" ) )
		{
			this.dino_background.GetComponent<BoxCollider>().enabled = true ;
			dino_lv_obj.SetActive ( true ) ;
			dinoQuality.gameObject.SetActive ( true ) ;
			dinoQuality_Background.gameObject.SetActive ( true ) ;
			InitShowDino ( ) ;
		}
		else
		{
			this.dino_background.GetComponent<BoxCollider>().enabled = false ;
			dinoQuality.gameObject.SetActive ( false ) ;
			dinoQuality_Background.gameObject.SetActive ( false ) ;
			dino_lv_obj.SetActive ( false ) ;
			// Props defer the icon to Update, which retries InitShowProp each frame until the
			// atlas is found.
			this.start_init_prop = true ;
		}
		IniPageShow ( ) ;
	}

	/// <summary>
	/// Polls three asynchronous results each frame: the dino model, the prop icon atlas, and the
	/// server time reply requested by IniPageShow.
	/// </summary>
	void Update( )
	{
		// m_MainObject is checked before attaching, and is_dion_ini_OK makes the attach happen
		// only once per opening.
		if ( dino_Obj != null && dino_Obj.m_MainObject != null && this.is_dion_ini_OK == false ) 
		{
			this.dino_Obj.AttachObject2 (  dinoFather.gameObject  , new Vector3( 0f , 0f , 0f ) , 0 ) ;
			this.dino_Obj.SetSpriteRender ( 2 , true ) ;
			this.is_dion_ini_OK = true ;
			// The camera is switched on only after the model sits under dinoFather.
			camera_pop_dino.gameObject.SetActive ( true ) ;
		}

		if ( this.start_init_prop == true && this.is_prop_showed == false )
		{
			this.InitShowProp ( ) ;
		}

		// 判断商店的限时.
		if ( TimeIni.SP.isRequestOver ) 
		{
			// Reset here so that one raised flag is handled once.
			TimeIni.SP.isRequestOver = false ;
			DateTime currentData = TimeIni.SP.GetServerTime ( ) ;
			// Because && binds tighter than ||, this reads as (not expired and time-limited) or
			// not time-limited; with limitDate one hour after server time and the flag at 1 it
			// passes, while one hour before it fails and Buy stays locked.
			if ( ( limitDate - currentData ).TotalSeconds > 0 && data_Config.goods_status_isLimitTime == 1 || data_Config.goods_status_isLimitTime == 0 )
			{
				// For quantity-limited goods the remaining count in the label must be above 0; the
				// label holds 0 from IniPageShow until SetLimitNum writes a count.
				if ( data_Config.goods_status_isLimitNum != 1 || int.Parse ( this.status_limit_num_label_value.GetComponent<UILabel>().text ) > 0 )
				{
					EnableBuyButton() ;
					EnableInput ( ) ;
				}
				StartCoroutine ( UpdateLabelNum ( ) ) ;
				// The countdown starts only here, after the reply, so it measures from TimeIni's
				// server time.
				StartCoroutine ( UpdateLimitTime ( ) ) ;
			}
		}
	}

	/// <summary>
	/// 设置显示数据.
	/// </summary>
	/// <param name="dataConfig">Data config.</param>
	public static void SetShowDataStatic( GoodsConfig dataConfig )
	{
		// Only stores the config, touching no UI, so it works with no instance at hand; Awake and
		// OnEnable build the view from it later.
		data_Config = dataConfig ;
	}

	/// <summary>
	/// 设置显示数据.
	/// </summary>
	/// <param name="dataConfig">Data config.</param>
	public void SetShowData( GoodsConfig dataConfig )
	{
		// Refreshes only the item name and the model or icon scale on this instance; the rest of
		// the page is rebuilt by OnEnable.
		data_Config = dataConfig ;
		if ( data_Config.goods_type.Equals ( "k_1" ) )
		{
			dinoFather.localScale = new Vector3 ( 130f , 130f , 130f ) ;
			BattleDragonConfig tempData = CacheManager.battleDragonConfigMap[ data_Config.goods_id ] ;
			this.item_name.text = tempData.dragon_name ;
		}
		else if ( data_Config.goods_type.Equals ( "k_2" ) )
		{
			dinoFather.localScale = new Vector3 ( 120f , 120f , 120f ) ;
			TradeDragonConfig tempData = CacheManager.tradeDragonConfigMap[data_Config.goods_id] ;
			this.item_name.text = tempData.Name ;
		}
		else
		{
			// Props set their icon scale here as well; Awake does not, and InitShowProp sets the
			// same 2x scale once the icon loads.
			propFather.localScale = new Vector3 ( 2f , 2f , 2f ) ;
			PropConfig tempData = CacheManager.propConfigMap[data_Config.goods_id] ;
			this.item_name.text = tempData.name ;
		}
	}
	
	/// <summary>
	/// 初始化显示恐龙.
	/// </summary>
	void InitShowDino( )
	{
		int resID = 0 ;
		string quality = string.Empty ;
		// Reserves a fresh object ID for the model created at the end of this method.
		int objId = CObjectManager.SP.GetNextID () ;
		// Locale prefix that is joined to the numeric keys to pick localized text.
		string localyStr = GameAppCs.SP.GetLocalizeStr( ) ;

		if ( data_Config.goods_type.Equals ( "k_1" ) )
		{
			BattleDragonConfig tempData = CacheManager.battleDragonConfigMap[ data_Config.goods_id ] ;
			resID = tempData.Resource_code ;
			quality = tempData.quality ;
			// The format #,##0;0 groups thousands, so 12345 shows as 12,345 with the culture's
			// separator; a negative value falls to the second section and prints without sign or
			// grouping.
			dino_lv.text = tempData.level.ToString( "#,##0;0" ) ;
			
			// Stat captions come from the language table under the locale prefix plus a fixed key.
			talent1_name.text 	= CacheManager.languageConfigMap[ localyStr + "20004" ].Desc ;
			talent2_name.text 	= CacheManager.languageConfigMap[ localyStr + "20005" ].Desc ;
			commonAT_name.text 	= CacheManager.languageConfigMap[ localyStr + "15047" ].Desc ;
			commonDF_name.text 	= CacheManager.languageConfigMap[ localyStr + "15048" ].Desc ;
			spectAT_name.text 	= CacheManager.languageConfigMap[ localyStr + "15049" ].Desc ;
			spectDF_name.text 	= CacheManager.languageConfigMap[ localyStr + "15050" ].Desc ;
			HP_name.text 		= CacheManager.languageConfigMap[ localyStr + "15046" ].Desc ;
			speed_name.text 	= CacheManager.languageConfigMap[ localyStr + "15054" ].Desc ;
			roughAT_name.text 	= CacheManager.languageConfigMap[ localyStr + "15051" ].Desc ;
			roughDF_name.text 	= CacheManager.languageConfigMap[ localyStr + "15052" ].Desc ;
			cap_name.text 		= CacheManager.languageConfigMap[ localyStr + "15055" ].Desc ;

			// Talents and power are not read from the config and show a literal ?.
			talent1_value.text 		= "?" ;
			talent2_value.text 		= "?" ;
			pow_value.text 			= "?" ;
			commonAT_value.text 	= tempData.commoms_fight.ToString( "#,##0;0" ) ;
			commonDF_value.text 	= tempData.commoms_defense.ToString( "#,##0;0" ) ;
			spectAT_value.text 		= tempData.fierce_fight.ToString( "#,##0;0" ) ;
			spectDF_value.text 		= tempData.fierce_defense.ToString( "#,##0;0" ) ;
			HP_value.text 			= tempData.life.ToString( "#,##0;0" ) ;
			speed_value.text 		= tempData.speed.ToString( "#,##0;0" ) ;
			roughAT_value.text 		= tempData.rough_work.ToString( "#,##0;0" ) ;
			roughDF_value.text 		= tempData.rough_defense.ToString( "#,##0;0" ) ;
			cap_value.text 			= tempData.wait_energy.ToString( "#,##0;0" ) ;
		}
		else if ( data_Config.goods_type.Equals ( "k_2" ) )
		{
			TradeDragonConfig tempData = CacheManager.tradeDragonConfigMap[ data_Config.goods_id ] ;
			// The trade resource code is stored as text and parsed; non-numeric text throws
			// FormatException.
			resID = int.Parse ( tempData.Resource_code ) ;
			quality = tempData.Quality ;
			dino_lv.text = tempData.level.ToString( "#,##0;0" ) ;

			load_name_trade.text 		= CacheManager.languageConfigMap[ localyStr + "15025" ].Desc ;
			restTime_name_trade.text 	= CacheManager.languageConfigMap[ localyStr + "15026" ].Desc ;
			goldPlus_name_trade.text 	= CacheManager.languageConfigMap[ localyStr + "15027" ].Desc ;

			load_value_trade.text 		= tempData.Load_num.ToString ( "#,##0;0" ) ;
			// Rest_tm is divided by 60 and followed by a localized unit, so 7200 shows as 120 plus
			// that unit.
			restTime_value_trade.text 	= ( tempData.Rest_tm / 60 ).ToString ( "#,##0;0" ) + CacheManager.languageConfigMap[ localyStr + "15096" ].Desc ;
			// Gold_add is shown as a percentage: 0.25 becomes 25%.
			goldPlus_value_trade.text 	= ( tempData.Gold_add * 100 ).ToString ( ) + "%" ;
		}
		// Default quality frame; only grade S replaces it below.
		dinoQuality_Background.spriteName = "public_01_64" ;
		Color back ;
		Color pro ;
		// The grade picks two tints: pro colours the backgrounds and detail panels, and back
		// colours only the quality frame; unknown grades fall back to white and leave
		// dinoQuality's sprite unchanged.
		switch ( quality.ToUpper() )
		{
		case "C":
			back = new Color32 ( 76, 193, 60, 255 ) ;
			pro = new Color32 ( 76, 232, 82, 255 ) ;
			dinoQuality.spriteName = "ZX_01_004" ;
			break ;
		case "B":
			back = new Color32 ( 0,  210 , 255, 255 ) ;
			pro = new Color32 ( 0,  162 , 255, 255 ) ;
			dinoQuality.spriteName = "ZX_01_002" ;
			break ;
		case "A":
			back = new Color32 ( 208,  49 , 255, 255 ) ;
			pro = new Color32 ( 192,  75 , 255, 255 ) ;
			dinoQuality.spriteName = "ZX_01_003" ;
			break ;

		case "S":
			this.dinoQuality_Background.spriteName = "JD_01_032" ;
			back = new Color32 ( 140,  64 , 0, 255 ) ;
			pro = new Color32 ( 255,  64 , 0, 255 ) ;
			dinoQuality.spriteName = "ZX_01_001" ;
			break ;
		default:
			back = Color.white ;
			pro = Color.white ;
			break ;
		}
		
		dino_background.color 				= pro ;
		detial_battle_background.color 		= pro ;
		detial_battle_background_2.color 	= pro ;
		detial_battle_head.color 			= pro ;
		detial_trade_background.color 		= pro ;
		detial_trade_background_2.color 	= pro ;

		dino_lv_background.color 			= pro ;

		// Grade S keeps its own frame sprite untinted instead of applying the back colour.
		if ( quality.ToUpper() == "S" )
		{
			this.dinoQuality_Background.color 	= Color.white ;
		}
		else
		{
			this.dinoQuality_Background.color 	= back ;
		}

		item_background.color = pro ;

		// 创建恐龙.
		this.dino_Obj = CObjectManager.SP.CreateObject2D( 0 , 						// 唯一ID,
		                                                  objId , 					// 初始ID.
		                                                  resID , 					// 置入该对象的资源的ID（DUpdateFileInfo中）
		                                                  dinoFather.position , 	// 显示位置.
		                                                  new Vector3( 1 , 1 , 1 ) , 
		                                                  19 ,						// layer值.
		                                                  true , 					// 是否受光.
		                                                  0 , 						// 播放速度.
		                                                  true , 					// 循环.
		                                                  EObject2DKind.kind_dragon , 
		                                                  true , 
		                                                  "r" , 
		                                                  true , 
		                                                  -1 , 
		                                                  true ) ;
	}

	/// <summary>
	/// Created in InitShowDino and removed from the object manager in OnDisable.
	/// </summary>
	CGameObject2D dino_Obj ;
	/// <summary>
	/// True once the model is attached for the current opening; reset in OnDisable so the next
	/// model gets attached.
	/// </summary>
	bool is_dion_ini_OK ;

	/// <summary>
	/// 显示道具.
	/// </summary>
	GameObject prop_Obj ;
	/// <summary>
	/// Tints the backgrounds by the prop's handbook quality and loads its icon; Update calls it
	/// repeatedly until is_prop_showed turns true.
	/// </summary>
	void InitShowProp( )
	{
		PropConfig tempData = CacheManager.propConfigMap[data_Config.goods_id] ;
		string quality = tempData.GetHandBookQuality () ;

		Color back ;
		Color32 back32 ; 
		// Uses the same four grade colours as the dino pro tints, with no separate frame tint.
		switch ( quality.ToUpper() )
		{
		case "C":
			back32 = new Color32 ( 76, 232, 82, 255 ) ;
			break ;
		case "B":
			back32 = new Color32 ( 0,  162 , 255, 255 ) ;
			break ;
		case "A":
			back32 = new Color32 ( 192,  75 , 255, 255 ) ;
			break ;
		case "S":
			back32 = new Color32 ( 255,  64 , 0, 255 ) ;
			break ;
		default:
			back32 = Color.white ;
			break ;
		}

		// The implicit Color32-to-Color conversion divides each channel by 255.
		back = back32 ;

		dino_background.color = back ;
		item_background.color = back ;

		// 设置icon.
		SourceConfig sourceConfig = CacheManager.sourceConfigMap[ int.Parse ( tempData.Icon ) ] ;
		UIAtlas atlasTemp = UI_2DManagerCs.SP.uiMap[ sourceConfig.IconName ].obj as UIAtlas ;
		// If the map entry's object is null or not a UIAtlas, is_prop_showed stays false and
		// Update calls this again next frame.
		if ( atlasTemp != null )
		{
			is_prop_showed = true ;
			propFather.GetComponent<UISprite>().atlas = atlasTemp ;
			propFather.GetComponent<UISprite>().spriteName = sourceConfig.Icon ;
			propFather.GetComponent<UISprite>().MakePixelPerfect ( ) ;
			propFather.localScale = new Vector3 ( 2f , 2f , 2f ) ;
		}
	}

	/// <summary>
	/// Set in OnEnable for prop goods; tells Update to keep calling InitShowProp.
	/// </summary>
	bool start_init_prop ;
	/// <summary>
	/// Set once the icon is applied; both flags are reset in OnDisable.
	/// </summary>
	bool is_prop_showed ;

	/// <summary>
	/// 打开界面时显示数据.
	/// </summary>
	void IniPageShow( )
	{
		if ( data_Config == null )
		{
			return ;
		}
		// 不可以购买和输入数量.
		this.DisableInput ( ) ;
		this.DisableBuyButton ( ) ;

		// Every badge is hidden first so that state from an earlier opening does not carry over.
		status_limit_num.SetActive ( false ) ;
		status_limit_num_label_value.SetActive ( false ) ;
		status_limit_time.SetActive ( false ) ;
		status_discount_percent.SetActive ( false ) ;
		status_discount_old_price.SetActive ( false ) ;
		status_is_new.SetActive ( false ) ;
		this.status_limit_time_label.gameObject.SetActive ( false ) ;
		this.status_limit_num_label_1.gameObject.SetActive ( false ) ;
		this.status_limit_num_label_2.gameObject.SetActive ( false ) ;

		string localStr = GameAppCs.SP.GetLocalizeStr ( ) ;
		// desc is a language key joined to the locale prefix.
		this.item_desc.text = CacheManager.languageConfigMap[ localStr + data_Config.desc ].Desc ;

		// Stays true only for goods that are neither quantity-limited nor time-limited.
		bool isCanBuy = true ;
		// 是否为打折.
		if ( data_Config.goods_status_isDiscount == 1 )
		{
			this.status_discount_percent.SetActive ( true ) ;
			this.status_discount_old_price.SetActive ( true ) ;
			// The old price is shown unformatted next to the discounted one.
			status_discount_old_price.GetComponent<UILabel>().text = data_Config.price.ToString() ;
			// discount_rate is in tenths: price 200 at rate 8 gives 160, and the int cast
			// truncates, so 199 at rate 7.5 gives 149.25, shown as 149.
			this.price.text = ( ( int ) ( data_Config.price * data_Config.discount_rate / 10 ) ).ToString( "#,##0;-#,##0;0" ) ;
			
			// 计算打折.
			string strTen = "0" ;
			string strOne = "0" ;
			// The two digits show the percentage off, 100 minus ten times the rate: rate 8 gives 2
			// and 0; rate 7.5 gives 2 and 5. A rate written in a culture using a comma does not
			// split as expected.
			if ( data_Config.discount_rate.ToString().Contains ( "." ) )
			{
				int off = 100 - Mathf.RoundToInt ( data_Config.discount_rate * 10f ) ;
				strTen = ( off / 10 ).ToString ( ) ;
				strOne = ( off % 10 ).ToString ( ) ;
			}
			else
			{
				strTen = ( ( int ) (10 - data_Config.discount_rate ) ).ToString ( ) ;
			}
			// Each digit selects a sprite by a suffix on a fixed prefix; rate 8 sets the tens
			// sprite to 2 and the ones sprite to 0.
			this.status_discount_percent.transform.FindChild ( "Sprite_Num_One" ).GetComponent<UISprite>().spriteName = "number_05_00" + strOne ;
			this.status_discount_percent.transform.FindChild ( "Sprite_Num_Ten" ).GetComponent<UISprite>().spriteName = "number_05_00" + strTen ;
		}
		else
		{
			this.price.text = data_Config.price.ToString( "#,##0;-#,##0;0" ) ;
		}
		
		// 是否为限量.
		if ( data_Config.goods_status_isLimitNum == 1 )
		{
			this.status_limit_num.SetActive ( true ) ;
			this.status_limit_num_label_1.gameObject.SetActive ( true ) ;
			this.status_limit_num_label_2.gameObject.SetActive ( true ) ;
			this.status_limit_num_label_value.SetActive ( true ) ;
			// Placeholder 0 until SetLimitNum writes a count.
			this.status_limit_num_label_value.GetComponent<UILabel>().text = "0" ;

			// 请求网络.
			ShopManager.SP.GetGoodsNowNumByGoodsID( data_Config.id , CacheManager.SP.userVo.ucode ) ;

			isCanBuy = false ;
		}

		// 是否为新增.
		if ( data_Config.goods_status_isNew == 1 )
		{
			status_is_new.SetActive ( true ) ;
		}
		// 是否为限时.
		if ( data_Config.goods_status_isLimitTime == 1 )
		{
			// 根据网络时间，判断这个产品是否时间过期.
			this.status_limit_time_label.gameObject.SetActive ( true ) ;
			status_limit_time.SetActive ( true ) ;
			// limit_date is parsed as H:M:S and added to goods_status_vailed_date, so 10:00 plus
			// 48:30:00 gives 10:30 two days later; fewer than three parts or non-numeric parts
			// throw.
			this.limitDate = data_Config.goods_status_vailed_date.AddHours ( double.Parse ( data_Config.limit_date.Split ( ':' )[0] ) ).AddMinutes ( double.Parse ( data_Config.limit_date.Split ( ':' )[1] ) ).AddSeconds ( double.Parse ( data_Config.limit_date.Split ( ':' )[2] ) ) ;
			
			isCanBuy = false ;
			// Cleared before the request so that a flag left over from earlier is not taken as
			// this reply in Update.
			TimeIni.SP.isRequestOver = false ;
			// Asks for the current time; Update finishes the check once isRequestOver turns true.
			GameAppCs.SP.SendHttpMsg( GameAppCs.SP.registerHttpServicePath ,  "BehaviorAction.getCurrentSec" , string.Empty , false , false , string.Empty  ) ;
		}

		if ( isCanBuy ) 
		{
			EnableBuyButton() ;
			// Time-limited goods start this coroutine from Update instead.
			StartCoroutine ( UpdateLabelNum ( ) ) ;
			EnableInput ( ) ;
		}
	}

	/// <summary>
	/// Shows the given count in the limit label; a count above 0 unlocks Buy and the input, while 0
	/// or less leaves them as they are.
	/// </summary>
	public void SetLimitNum( int num )
	{
		this.status_limit_num_label_value.GetComponent<UILabel>().text = num.ToString() ;
		if ( num > 0 )
		{
			this.EnableBuyButton ( ) ;
			this.EnableInput ( ) ;
		}
	}

	/// <summary>
	/// End of the sale window, computed in IniPageShow and compared against server time.
	/// </summary>
	private DateTime limitDate ;

	UILabel limit_time_day ;
	UILabel limit_time_hour ;
	UILabel limit_time_minute ;
	UILabel limit_time_second ;

	/// <summary>
	/// Reads the server time once, then counts the remaining span down by one second per second
	/// without re-reading the clock; at zero it sets the quantity to 0 and locks Buy and the input.
	/// </summary>
	IEnumerator UpdateLimitTime( )
	{
		// 打开时买进时，检查时间.
		DateTime serverTime = TimeIni.SP.GetServerTime ( ) ;

		TimeSpan dis = limitDate  - serverTime ;

		while ( true )
		{
			// Reaching zero ends the coroutine; only a later server time reply in Update starts a
			// new one.
			if ( dis.TotalSeconds <= 0 )
			{
				input_num.text = "0" ;
				input_obj.GetComponent<UIInput>().value = "0" ;
				this.DisableBuyButton ( ) ;
				this.DisableInput ( ) ;
				yield break ;
			}

			// For a span of 1 day 2:03:04 the labels show 1, 2, 3 and 4.
			this.limit_time_day.text = dis.Days.ToString() ;
			this.limit_time_hour.text = dis.Hours.ToString() ;
			this.limit_time_minute.text = dis.Minutes.ToString() ;
			this.limit_time_second.text = dis.Seconds.ToString() ;

			dis = dis.Subtract ( new TimeSpan ( 0 , 0 , 0, 1 ) ) ;

			yield return new WaitForSeconds( 1f ) ;
		}
	}
	
	/// <summary>
	/// Set only after a +/- button has been held for 1.5 s (StartPressCount); cleared on release.
	/// </summary>
	bool is_Btn_Left_Press ;
	bool is_Btn_Right_Press ;

	/// <summary>
	/// 1检测输入的是否正确的数字.
	/// </summary>
	/// <returns>The label number.</returns>
	IEnumerator UpdateLabelNum( )
	{
		while ( true )
		{
			// While a button is held, steps the quantity by one every 0.1 s, about 10 steps a
			// second, kept within 0..99.
			yield return new WaitForSeconds ( 0.1f ) ;
			
			// Reduce num 的按下状态.
			if ( is_Btn_Left_Press )
			{
				// int.Parse throws if the field holds non-numeric typed text, and the exception
				// ends this coroutine.
				int nowNum = int.Parse ( input_num.text ) ;
				if ( nowNum > 0 )
				{
					nowNum -- ;
				}
				input_num.text = nowNum.ToString () ;
				input_obj.GetComponent<UIInput>().value = input_num.text ;
				if ( nowNum <= 0 ) 
				{
					this.DisableBuyButton ( ) ;
				}
				else
				{
					this.EnableBuyButton ( ) ;
				}
			}
			else if ( is_Btn_Right_Press )
			{
				int nowNum = int.Parse ( input_num.text ) ;
				// The upper bound 99 matches the click handler; a typed value above 99 is kept but
				// never increased.
				if ( nowNum < 99 )
				{
					nowNum ++ ;
				}
				input_num.text = nowNum.ToString () ;
				input_obj.GetComponent<UIInput>().value = input_num.text ;
				if ( nowNum <= 0 ) 
				{
					this.DisableBuyButton ( ) ;
				}
				else
				{
					this.EnableBuyButton ( ) ;
				}
			}
		}
	}

	#region 按钮点击.
	
	/// <summary>
	/// True while the detail panel is open, so OnDetialClick closes it only once per opening.
	/// </summary>
	bool isAlreadyClick ;
	/// <summary>
	/// On button click.
	/// </summary>
	/// <param name="go">Go.</param>
	void OnButtonClick( GameObject go )
	{
		Debug.Log ( "---------------cccccccccccccc----------------" ) ;
		switch ( go.gameObject.name )
		{
		case "Btn_Close_Pop":
			GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME) ;
			break ;

		case "Btn_Buy":
			// 购买.
			ShopManager.SP.BuyGoods( CacheManager.SP.userVo.ucode , data_Config.id , int.Parse ( input_num.text ) ) ;
			GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME) ;
			break ;
			
		// A single click steps by one within 0..99, the same rule as the held-button loop.
		case "Btn_Num_Left":
			int temp = 0 ;
			temp = int.Parse ( input_num.text ) ;
			if ( temp > 0 )
			{
				temp -- ;
			}
			if ( temp <= 0 ) 
			{
				DisableBuyButton( ) ;
			}
			else
			{
				this.EnableBuyButton ( ) ;
			}
			input_num.text = temp.ToString () ;
			input_obj.GetComponent<UIInput>().value = input_num.text ;
			break ;
			
		case "Btn_Num_Right":
			int temp1 = 0 ;
			temp1 = int.Parse ( input_num.text ) ;
			if ( temp1 < 99 )
			{
				temp1 ++ ;
			}
			if ( temp1 <= 0 ) 
			{
				DisableBuyButton( ) ;
			}
			else
			{
				this.EnableBuyButton ( ) ;
			}
			input_num.text = temp1.ToString () ;
			input_obj.GetComponent<UIInput>().value = input_num.text ;
			break ;

		// Opens the battle panel for k_1 goods and the trade panel for any other goods; OnEnable
		// enables this collider only for dino goods.
		case "Dino_Background" :
			isAlreadyClick = true ;
			if ( data_Config.goods_type.Equals ( "k_1" ) ) 
			{
				battle_detial.SetActive ( true ) ;
				TweenAlpha tweenAlpha = battle_detial.GetComponent<TweenAlpha>() ;
				tweenAlpha.from = 0f ;
				tweenAlpha.to = 1f ;
				tweenAlpha.ResetToBeginning() ;
				tweenAlpha.PlayForward() ;

				TweenPosition tweenPosision = battle_detial.GetComponent<TweenPosition>() ;
				tweenPosision.from = new Vector3( -20 , 0 , 0 ) ;
				tweenPosision.to = new Vector3( 0 , 0 , 0 ) ;
				// Removing HideDetial keeps the opening slide from hiding the panel when it
				// finishes; the closing path sets it again.
				tweenPosision.RemoveOnFinished ( new EventDelegate ( HideDetial ) ) ;
				// ResetToBeginning before PlayForward restarts the tween from the new from value
				// even if it has played before.
				tweenPosision.ResetToBeginning() ;
				tweenPosision.PlayForward() ;

				// A click on the panel background closes it through OnDetialClick.
				UIEventListener.Get ( battle_detial.transform.FindChild ( "Background" ).gameObject ).onClick = this.OnDetialClick ;
			} 
			else
			{
				trade_detial.SetActive ( true ) ;
				TweenAlpha tweenAlpha = trade_detial.GetComponent<TweenAlpha>() ;
				tweenAlpha.from = 0f ;
				tweenAlpha.to = 1f ;
				tweenAlpha.ResetToBeginning() ;
				tweenAlpha.PlayForward() ;
				
				TweenPosition tweenPosision = trade_detial.GetComponent<TweenPosition>() ;
				tweenPosision.from = new Vector3( -20 , 0 , 0 ) ;
				tweenPosision.to = new Vector3( 0 , 0 , 0 ) ;
				tweenPosision.RemoveOnFinished ( new EventDelegate ( HideDetial ) ) ;
				tweenPosision.ResetToBeginning() ;
				tweenPosision.PlayForward() ;

				UIEventListener.Get ( trade_detial.transform.FindChild ( "Background" ).gameObject ).onClick = this.OnDetialClick ;
			}
			break ;

		default:
			break ;
		}
	}

	/// <summary>
	/// Buttons the press.
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="state">If set to <c>true</c> state.</param>
	void OnButtonPress( GameObject go , bool state )
	{
		// Press starts a named coroutine that arms the repeat after 1.5 s; release clears the flag
		// and stops the coroutine, so a tap shorter than 1.5 s never repeats.
		switch ( go.name )
		{
			// 按下超过1.5秒，开始计数.
		case "Btn_Num_Left":
			if ( state )
			{
				StartCoroutine ( "StartPressCount" , "Btn_Num_Left" ) ;
			}
			else
			{
				is_Btn_Left_Press = false ;
				// Stopping by name stops every running StartPressCount on this object, including
				// one started by the other button.
				StopCoroutine ( "StartPressCount" ) ;
			}
			break ;
			
		case "Btn_Num_Right":
			if ( state )
			{
				StartCoroutine ( "StartPressCount" , "Btn_Num_Right" ) ;
			}
			else
			{
				is_Btn_Right_Press = false ;
				StopCoroutine ( "StartPressCount" ) ;
			}
			break ;
		}
	}

	/// <summary>
	/// 开始计数.
	/// </summary>
	/// <returns>The press count.</returns>
	/// <param name="buttonType">Button type.</param>
	IEnumerator StartPressCount( string buttonType )
	{
		// If the button is released before this wait ends, OnButtonPress stops the coroutine and
		// no flag is set.
		yield return new WaitForSeconds ( 1.5f ) ;
		switch ( buttonType )
		{
		// 按下超过1.5秒，开始计数.
		case "Btn_Num_Left":
			is_Btn_Left_Press = true ;
			break ;
			
		case "Btn_Num_Right":
			is_Btn_Right_Press = true ;
			break ;
		}
	}

	/// <summary>
	/// On edit click.
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="isSelected">If set to <c>true</c> is selected.</param>
	void OnSelectClick ( GameObject go , bool isSelected )
	{
		// 点击输入.
		int tempInt = 0 ;
		// Non-numeric text or a number of 0 or less locks Buy.
		if ( !int.TryParse ( input_num.text , out tempInt ) || tempInt <= 0 )
		{
			DisableBuyButton( ) ;
		}
		else
		{
			if ( tempInt > 0 )
			{
				EnableBuyButton( ) ;
			}
		}
	}

	/// <summary>
	/// Ons the click.
	/// </summary>
	/// <param name="go">Go.</param>
	void OnDetialClick( GameObject go )
	{
		// The flag is cleared at once, so a second click during the closing animation does not
		// replay it.
		if ( isAlreadyClick )
		{
			isAlreadyClick = false ;
			if ( data_Config.goods_type.Equals ( "k_1" ) ) 
			{
				TweenAlpha tweenAlpha = battle_detial.GetComponent<TweenAlpha>() ;
				tweenAlpha.from = 1f ;
				tweenAlpha.to = 0f ;
				tweenAlpha.ResetToBeginning() ;
				tweenAlpha.PlayForward() ;

				TweenPosition tweenPosision = battle_detial.GetComponent<TweenPosition>() ;
				tweenPosision.from = new Vector3( 0 , 0 , 0 ) ;
				tweenPosision.to = new Vector3( -20 , 0 , 0 ) ;
				// SetOnFinished replaces the tween's callbacks with HideDetial, so the panel
				// deactivates when the slide-out ends.
				tweenPosision.SetOnFinished ( new EventDelegate.Callback ( HideDetial ) ) ;
				tweenPosision.ResetToBeginning() ;
				tweenPosision.PlayForward() ;
			} else
			{
				TweenAlpha tweenAlpha = trade_detial.GetComponent<TweenAlpha>() ;
				tweenAlpha.from = 1f ;
				tweenAlpha.to = 0f ;
				tweenAlpha.ResetToBeginning() ;
				tweenAlpha.PlayForward() ;
				
				TweenPosition tweenPosision = trade_detial.GetComponent<TweenPosition>() ;
				tweenPosision.from = new Vector3( 0 , 0 , 0 ) ;
				tweenPosision.to = new Vector3( -20 , 0 , 0 ) ;
				tweenPosision.SetOnFinished ( new EventDelegate.Callback ( HideDetial ) ) ;
				tweenPosision.ResetToBeginning() ;
				tweenPosision.PlayForward() ;
			}
		}
	}

	#endregion
	
	/// <summary>
	/// Ons the disable.
	/// </summary>
	void OnDisable( )
	{
		// Runs on every close: frees the dino model and clears the prop icon and its flags, so the
		// next OnEnable rebuilds the view from data_Config.
		if ( dino_Obj != null )
		{
			CObjectManager.SP.RemoveObject2D( dino_Obj.CGameObjID ) ;
			this.is_dion_ini_OK = false ;
		}
		this.propFather.GetComponent<UISprite>().atlas = null ;
		this.propFather.GetComponent<UISprite>().spriteName = string.Empty ;

		this.start_init_prop = false ;
		this.is_prop_showed = false ;
	}

	/// <summary>
	/// Buy is blocked by disabling its collider, and the enabled and disabled sprites are swapped
	/// to match.
	/// </summary>
	void DisableBuyButton( )
	{
		this.btn_buy.GetComponent<BoxCollider>().enabled = false ;
		this.sprite_btn_buy_enable.gameObject.SetActive ( false ) ;
		this.sprite_btn_buy_disable.gameObject.SetActive ( true ) ;
	}

	void EnableBuyButton ( )
	{
		this.btn_buy.GetComponent<BoxCollider>().enabled = true ;
		this.sprite_btn_buy_enable.gameObject.SetActive ( true ) ;
		this.sprite_btn_buy_disable.gameObject.SetActive ( false ) ;
	}

	/// <summary>
	/// Locking also resets the quantity to 1 in both the label and the UIInput; EnableInput
	/// restores the colliders but leaves the value as it is.
	/// </summary>
	void DisableInput( )
	{
		this.input_num.text = "1" ;
		this.input_obj.GetComponent<UIInput>().value = "1" ;
		this.input_num.transform.parent.GetComponent<BoxCollider>().enabled = false ;
		this.btn_add_num.GetComponent<BoxCollider>().enabled = false ;
		this.btn_reduce_num.GetComponent<BoxCollider>().enabled = false ;
	}

	void EnableInput( )
	{
		this.input_num.transform.parent.GetComponent<BoxCollider>().enabled = true ;
		this.btn_add_num.GetComponent<BoxCollider>().enabled = true ;
		this.btn_reduce_num.GetComponent<BoxCollider>().enabled = true ;
	}

	/// <summary>
	/// Deactivates both panels whatever the goods type; used as the finish callback of the closing
	/// slide.
	/// </summary>
	void HideDetial( )
	{
		battle_detial.SetActive ( false ) ;
		trade_detial.SetActive ( false ) ;

	}
}

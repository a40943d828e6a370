/*
 * Shows a confirmation popup for selling one dragon: either a battle dragon or a trade dragon. A
 * static setter must store the dragon and a description text before the popup is enabled. OnEnable
 * then reads that stored data to light one of five quality backgrounds and to fill the labels. The
 * OK button posts a JSON request to "EconAction.destoryDragon" and hides the popup. OnDisable
 * clears the shared static state so the next showing starts empty.
 */
using UnityEngine;
using LitJson;
using System;
using System.Text;

public class PackagePopSellConfirmCs : UIBaiscCs
{
	public GameObject obj_icon_father;
	public UILabel label_desc;
	public UILabel label_num;
	public UILabel label_name;
	
	public GameObject btn_ok;
	public GameObject btn_cancle;
	
	public GameObject iconItem;
	public UISprite k_1;
	public UISprite k_2;
	public UISprite k_3;
	public UISprite k_4;
	public UISprite k_5;
	static public new string NAME = "PackagePopSellConfirmCs";
	/// <summary>
	/// Kept static so the setters can fill it before the popup instance is shown. Both OnEnable and
	/// OnClickSell check this field before data_dino_trade, so a battle dragon wins when both are
	/// set.
	/// </summary>
	static private BattledragonVo data_dino_battle;
	static private EcondragonVo data_dino_trade;
	static private string desc;
	
	void Awake()
	{
		UIEventListener.Get(btn_cancle.gameObject).onClick = OnClickClose;
		UIEventListener.Get(btn_ok.gameObject).onClick = OnClickSell;
	}
	
	void OnClickSell(GameObject go)
	{
		// The battle branch sends battledragonid with type "2". The trade branch sends
		// econdragonid with type "1".
		if(data_dino_battle!=null)
		{
			
			StringBuilder sb = new StringBuilder();
			JsonWriter jw = new JsonWriter (sb);  
			string data = string.Empty;
			jw.WriteObjectStart ();  
			jw.WritePropertyName("dragonid");
			// Appending string.Empty turns the id into text, so the JSON carries it as a string,
			// e.g. "dragonid":"123" rather than a number.
			jw.Write(data_dino_battle.battledragonid+string.Empty);  
			jw.WritePropertyName("type");  
			jw.Write("2");//1为交易，2为对战  
			jw.WriteObjectEnd ();  
			
			// For a battle dragon with id 123 the payload reads {"dragonid":"123","type":"2"}.
			data = sb.ToString();  
			GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath,"EconAction.destoryDragon",data,true,false,string.Empty); 
		}
		else
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter jw = new JsonWriter (sb);  
			string data = string.Empty;
			jw.WriteObjectStart ();  
			jw.WritePropertyName("dragonid");
			jw.Write(data_dino_trade.econdragonid+string.Empty);  
			jw.WritePropertyName("type");  
			jw.Write("1");//1为交易，2为对战  
			jw.WriteObjectEnd ();  
			
			data = sb.ToString();  
			GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath,"EconAction.destoryDragon",data,true,false,string.Empty); 
		}
		// The popup hides right after the request is sent, without waiting for any reply.
		GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
	}
	
	void OnClickClose(GameObject go)
	{
		GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
	}
	static public void SetBattleDinoData(BattledragonVo vo,string descStr)
	{
		data_dino_battle = vo;
		desc = descStr;
	}
	
	static public void SetTradeDinoData(EcondragonVo vo,string descStr)
	{
		data_dino_trade = vo;
		desc = descStr;
	}
	
	/// <summary>
	/// Relies on SetBattleDinoData or SetTradeDinoData having run before the popup became active.
	/// </summary>
	void OnEnable()
	{
		string qualityName = string.Empty;
		string localizeStr = GameAppCs.SP.GetLocalizeStr();
		if(data_dino_battle != null)
		{
			//资质等级背景图
			string qualityStr = data_dino_battle.Config.quality.ToUpper();
			// Quality maps to a frame: C→k_1, B→k_2, A→k_3, S→k_4, and any other letter→k_5. This
			// code only switches frames on. ResetIconBackground in OnDisable switches them off, so
			// frames from earlier showings don't pile up.
			int qualityNum = 0;
			//翻译都没有了 只有用翻译表里写死的英文做判断
			switch (qualityStr) 
			{
			case "C":qualityNum = 0;break;
			case "B":qualityNum = 1;break;
			case "A":qualityNum = 2;break;
			case "S":qualityNum = 3;break;
			default:qualityNum = 4;break ;
			}
			switch (qualityNum) {
			case 0:k_1.gameObject.SetActive(true);break;
			case 1:k_2.gameObject.SetActive(true);break;
			case 2:k_3.gameObject.SetActive(true);break;
			case 3:k_4.gameObject.SetActive(true);break;
			case 4:k_5.gameObject.SetActive(true);break;
			}
			
			qualityName = data_dino_battle.Config.quality.ToUpper();
			// A dnaprice of 50 shows as "X 50".
			label_num.text = "X "+data_dino_battle.Config.dnaprice;
		}
		else if(data_dino_trade != null)
		{
			string qualityStr = data_dino_trade.Config.Quality.ToUpper();
			int qualityNum = 0;
			switch (qualityStr) 
			{
			case "C":qualityNum = 0;break;
			case "B":qualityNum = 1;break;
			case "A":qualityNum = 2;break;
			case "S":qualityNum = 3;break;
			default:qualityNum = 4;break ;
			}
			switch (qualityNum) {
			case 0:k_1.gameObject.SetActive(true);break;
			case 1:k_2.gameObject.SetActive(true);break;
			case 2:k_3.gameObject.SetActive(true);break;
			case 3:k_4.gameObject.SetActive(true);break;
			case 4:k_5.gameObject.SetActive(true);break;
			}
			qualityName = data_dino_trade.Config.Quality.ToUpper();
			label_num.text = "X "+data_dino_trade.Config.dnaprice;
		}
		label_desc.text = desc; 
		// When no dragon is set, qualityName stays empty, so the name text ends in "DNA ".
		label_name.text = CacheManager.languageConfigMap[localizeStr + "15081"].Desc + "DNA " + qualityName;
	}
	
	void OnDisable()
	{
		// Clearing the statics here stops a later showing from reusing the previous dragon or
		// description.
		data_dino_battle = null;
		data_dino_trade = null;
		desc = string.Empty;
		ResetIconBackground();
		label_num.text = string.Empty;
	}
	
	void ResetIconBackground()
	{
		k_1.gameObject.SetActive(false);
		k_2.gameObject.SetActive(false);
		k_3.gameObject.SetActive(false);
		k_4.gameObject.SetActive(false);
		k_5.gameObject.SetActive(false);
	}
	
}

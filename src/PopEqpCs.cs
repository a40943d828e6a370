/*
 * Equipment detail popup. A caller stores the item and its origin with SetShowData, and opening
 * the window runs OnEnable, which rebinds labels, wires buttons once, places buttons by origin and
 * calls show_is_Active. That fills the set-bonus rows, name, type, level and property lines, and
 * puts a clone of the PageItemCs1 object under IndexPlace as the icon. Sell and equip clicks post
 * JSON requests, and close hides the window and destroys the clone. OnDisable clears the static
 * data, so SetShowData must precede every show.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Text;

public class PopEqpCs : UIBaiscCs {
	private PageItemCs1 cs;

	public enum PopEquipFrom{
		Package =1,
		Army=2
	}
	
	public UIButton eqpBtn;
	public UIButton sellBtn;
	public UIButton clsBtn;
	public static int type;

	public UILabel L_1;
	public UILabel L_2;
	public UILabel L_3;
	public UILabel L_4;
	public UILabel L_5;

	public UILabel L_2_1;
	public UILabel L_3_1;
	public UILabel L_4_1;
	public UILabel L_5_1;

	public UILabel L_2_01;
	public UILabel L_3_01;
	public UILabel L_4_01;
	public UILabel L_5_01;

	public UILabel R_1;
	public UILabel R_2;
	public UILabel R_3;
	public UILabel R_1_1;
	public UILabel R_2_1;
	public UILabel R_3_1;
	public Transform Indexpos;

	private GameObject itemObj;

	/// <summary>
	/// Static so callers can set it before the instance is enabled; reset to null in OnDisable.
	/// </summary>
	private static EquipVo equipData;
	private static PopEquipFrom fromWhere;

	public static string NAME="PopEqpCs";
	
	/// <summary>
	/// Button positions captured once, on the first enable while still Vector3.zero, and kept
	/// across instances, so Army mode can undo the sell-button move made for Package mode.
	/// </summary>
	private static Vector3 btnSellPos;
	private static Vector3 btnEqpPos;

	public static PopEquipFrom GetFromWhere(){
		return fromWhere;
	}

	public static void SetShowData(EquipVo eqData,PopEquipFrom where){
		equipData = eqData;
		fromWhere = where;
	}

	/// <summary>
	/// Data ends up holding one element, the current item, which the click handlers later read as
	/// Data[0].
	/// </summary>
	public void show_is_Active(){
		if(Data == null)
			Data = new ArrayList();
		else
			Data.Clear();
		Debug.Log(equipData.equipid+"................2");
		Data.Add(equipData);
		EquipVo vo=(Data[0] as EquipVo);
		setspriteIni(vo);
		EquipConfig eqp=vo.Config;
		EquipGroupConfig eqgp=null;
			// Clears all left-hand rows first because gotopro appends with +=; without this, text
			// from the previous item would remain.
			ACLear();
		if(CacheManager.equipGroupConfigMap.ContainsKey(vo.Config.set_id)){
			EquipGroupConfig egp=CacheManager.equipGroupConfigMap[vo.Config.set_id];
			L_1.text=egp.name;
			string datastra="";
			string datastrb="";
			string datastrc="";
			string datastrd="";
			string datastre="";
			string datastrf="";
			string datastraw="";
			string datastrbw="";
			string datastrcw="";
			string datastrdw="";
			string datastrew="";
			string datastrfw="";
			string datastra0="";
			string datastrb0="";
			string datastrc0="";
			string datastrd0="";
			string datastre0="";
			string datastrf0="";
			// Each set entry is a comma list read as piece count, property id, value. For example,
			// "2,1,100" takes the label for id 1, wraps 100 in NGUI color markup as
			// "[CE01F8]100[-]", and routes both to the two-piece row. Fewer than three parts or a
			// non-numeric count or id throws.
			if(egp.data_one!=null&&egp.data_one!=string.Empty){
				string[] arr=egp.data_one.Split(',');
				datastra=setPropString(int.Parse(arr[1]))+"\n";
				datastraw="[CE01F8]"+arr[2]+"[-]\n";
				datastra0=arr[0];
				gotopro(datastra,datastraw,datastra0);
			}
			if(egp.data_two!=null&&egp.data_two!=string.Empty){
				string[] arr=egp.data_two.Split(',');
				datastrb=setPropString(int.Parse(arr[1]))+"\n";
				datastrbw="[CE01F8]"+arr[2]+"[-]\n";
				datastrb0=arr[0];
				gotopro(datastrb,datastrbw,datastrb0);
			}
			if(egp.data_three!=null&&egp.data_three!=string.Empty){
				string[] arr=egp.data_three.Split(',');
				datastrc=setPropString(int.Parse(arr[1]))+"\n";
				datastrcw="[CE01F8]"+arr[2]+"[-]\n";
				datastrc0=arr[0];
				gotopro(datastrc,datastrcw,datastrc0);
			}
			if(egp.data_four!=null&&egp.data_four!=string.Empty){
				string[] arr=egp.data_four.Split(',');
				datastrd=setPropString(int.Parse(arr[1]))+"\n";
				datastrdw="[CE01F8]"+arr[2]+"[-]\n";
				datastrd0=arr[0];
				gotopro(datastrd,datastrdw,datastrd0);
			}
			if(egp.data_five!=null&&egp.data_five!=string.Empty){
				string[] arr=egp.data_five.Split(',');
				datastre=setPropString(int.Parse(arr[1]))+"\n";
				datastrew="[CE01F8]"+arr[2]+"[-]\n";
				datastre0=arr[0];
				gotopro(datastre,datastrew,datastre0);
			}
			if(egp.data_six!=null&&egp.data_six!=string.Empty){
				string[] arr=egp.data_six.Split(',');
				datastrf=setPropString(int.Parse(arr[1]))+"\n";
				datastrfw="[CE01F8]"+arr[2]+"[-]\n";
				datastrf0=arr[0];
				gotopro(datastrf,datastrfw,datastrf0);
			}

		}
		// Types other than 1, 2 or 3 leave the type line empty.
		string typestr=string.Empty;
		if(eqp.type==1)
			typestr="普通武器";
		else if(eqp.type==2)
			typestr="必杀武器";
		else if(eqp.type==3)
			typestr="强化模块";
		R_1.text="装备名称 "+eqp.name+"\n"+typestr;
		R_1_1.text="Lv "+eqp.lvl.ToString();
		string tempstr=setPropString(eqp.property_add_1)+"\n"+setPropString(eqp.property_add_2);
		string dragonstr="[CE01F8]"+eqp.property_num_1+"\n"+"[CE01F8]"+eqp.property_num_2+"[-]";
		if(eqp.additional_id!=0){
			// Throws if additional_id is not a key of skillConfigMap; the cast assumes it fits in
			// an int.
			SkillConfig st=CacheManager.skillConfigMap[(int)eqp.additional_id];
			R_3.text=st.Name+"\n [077BEC]"+"装备简介： "+eqp.desc+"[-]";
		}else{
			R_3.text=string.Empty;
		}
		R_2.text=tempstr ;
		// The value column is blanked only when both property values are zero.
		if(eqp.property_num_1==0&&eqp.property_num_2==0){
			R_2_1.text=string.Empty;
		}else{
			R_2_1.text=dragonstr ;
		}
	}

	private void ACLear(){
		L_1.text=string.Empty;
		L_2_1.text=string.Empty;
		L_3_1.text=string.Empty;
		L_4_1.text=string.Empty;
		L_5_1.text=string.Empty;
		L_2.text=string.Empty;
		L_2_01.text=string.Empty;
		L_3.text=string.Empty;
		L_3_01.text=string.Empty;
		L_4.text=string.Empty;
		L_4_01.text=string.Empty;
		L_5.text=string.Empty;
		L_5_01.text=string.Empty;
	}
	/// <summary>
	/// Appends to a row chosen by piece count. Counts 2, 3 and 4 have their own rows, and any other
	/// number falls into the last row. Several entries with the same count stack in one row.
	/// </summary>
	private void gotopro(string s,string s1,string s2){
		int i=int.Parse(s2);
		if(i==2)
		{
			L_2_1.text="2Pieces Bonus";
			L_2.text+=s;
			L_2_01.text+=s1;
		}
		else if(i==3)
		{
			L_3_1.text="3Pieces Bonus";
			L_3.text+=s;
			L_3_01.text+=s1;
		}
		else if(i==4)
		{
			L_4_1.text="4Pieces Bonus";
			L_4.text+=s;
			L_4_01.text+=s1;
		}
		else
		{
			L_5_1.text="5Pieces Bonus";
			L_5.text+=s;
			L_5_01.text+=s1;
		}
	}

	/// <summary>
	/// Maps property ids 1 to 10 to display names; 0 and any unknown id give an empty string, so
	/// that line shows only the value.
	/// </summary>
	private string setPropString(int i){
		string st="";
		if(i==0){
			st="";
		}else if(i==1){
			st="生命 ";
		}else if(i==2){
			st="普通攻击 ";
		}else if(i==3){
			st="普通防御 ";
		}else if(i==4){
			st="必杀攻击";
		}else if(i==5){
			st="必杀防御 ";
		}else if(i==6){
			st="暴击值 ";
		}else if(i==7){
			st="防暴值 ";
		}else if(i==8){
			st="暴击倍率 ";
		}else if(i==9){
			st="速度 ";
		}else if(i==10){
			st="蓄能 ";
		}
		return st;
	}
			
	void Awake(){
	}

	void OnEnable(){
		if(equipData==null)
			Debug.LogError("you have to set showdata first!");
		// Hides the PageItemCs1 window, then takes its registered object as the template that
		// setspriteIni clones.
		GameAppCs.SP.Ui2dManager.HidenUIByName2(PageItemCs1.NAME);
		cs=(UI_2DManagerCs.SP.uiMap["PageItemCs1"].obj as GameObject).GetComponent<PageItemCs1>();
		// Labels are found by scene path on every enable, replacing inspector assignments;
		// GameObject.Find only finds active objects.
		L_2_1=GameObject.Find("labeldeta/Left2").GetComponent<UILabel>();
		L_3_1=GameObject.Find("labeldeta/Left3").GetComponent<UILabel>();
		L_4_1=GameObject.Find("labeldeta/Left4").GetComponent<UILabel>();
		L_5_1=GameObject.Find("labeldeta/Left5").GetComponent<UILabel>();
		L_2_01=GameObject.Find("labeldeta/Left2_1").GetComponent<UILabel>();
		L_3_01=GameObject.Find("labeldeta/Left3_1").GetComponent<UILabel>();
		L_4_01=GameObject.Find("labeldeta/Left4_1").GetComponent<UILabel>();
		L_5_01=GameObject.Find("labeldeta/Left5_1").GetComponent<UILabel>();
		R_1_1=GameObject.Find("labeldeta/Right1").GetComponent<UILabel>();
		R_2_1=GameObject.Find("labeldeta/Right_Label2_1").GetComponent<UILabel>();
		R_3_1=GameObject.Find("labeldeta/Right3").GetComponent<UILabel>();
		L_1=GameObject.Find("labeldeta/Left_Label1").GetComponent<UILabel>();
		L_2=GameObject.Find("labeldeta/Left_Label2").GetComponent<UILabel>();
		L_3=GameObject.Find("labeldeta/Left_Label3").GetComponent<UILabel>();
		L_4=GameObject.Find("labeldeta/Left_Label4").GetComponent<UILabel>();
		L_5=GameObject.Find("labeldeta/Left_Label5").GetComponent<UILabel>();
		R_1=GameObject.Find("labeldeta/Right_Label1").GetComponent<UILabel>();
		R_2=GameObject.Find("labeldeta/Right_Label2").GetComponent<UILabel>();
		R_3=GameObject.Find("labeldeta/Right_Label3").GetComponent<UILabel>();
		Indexpos=GameObject.Find("IndexPlace").GetComponent<Transform>();

		// Buttons are searched and given listeners only while unassigned, so each handler is
		// attached once.
		if(eqpBtn==null){
			eqpBtn=GameObject.Find("eqpBtn").GetComponent<UIButton>();
			UIEventListener.Get(eqpBtn.gameObject).onClick=onClickEqp;
		}

		if(sellBtn==null){
			sellBtn=GameObject.Find("sellBtn").GetComponent<UIButton>();
			UIEventListener.Get(sellBtn.gameObject).onClick=onClickSell;
		}

		if(clsBtn==null){
			clsBtn=GameObject.Find("csBtn").GetComponent<UIButton>();
			UIEventListener.Get(clsBtn.gameObject).onClick=onClickClose;
		}

		if(btnSellPos==Vector3.zero)
			btnSellPos = sellBtn.transform.position;
		if(btnEqpPos==Vector3.zero)
			btnEqpPos = eqpBtn.transform.position;
		// Package shows only the sell button at x 0; any other origin, including the cleared value
		// 0, shows both buttons at their saved positions.
		if(fromWhere == PopEquipFrom.Package)
			setPostion(1);
		else
			setPostion(-1);
		show_is_Active();
	}

	void setspriteIni(EquipVo vo){
		// A new icon clone is made on every show; onClickClose destroys it.
		itemObj=(GameObject)Instantiate(cs.gameObject,Indexpos.position,Indexpos.rotation);
		PageItemCs1 pacs=itemObj.GetComponentInChildren<PageItemCs1>();
		itemObj.transform.parent=Indexpos;
		itemObj.transform.localScale=Indexpos.localScale;
		itemObj.transform.localPosition=new Vector3(0,40,0);
		EquipConfig vos=(EquipConfig)vo.Config;
		pacs.Type=3;
		pacs.Data=vos;
		pacs.InitLoad();
	}


	void onClickClose(GameObject obj){
		GameAppCs.SP.Ui2dManager.HidenUIByName2(PopEqpCs.NAME);
		Destroy(itemObj.gameObject);
		// Army mode also restores the camera mouse event setting and ArmyCs dragging.
		if(fromWhere == PopEquipFrom.Army){
			//显示拖拽
			GameAppCs.SP.ChangeUICameraMouseEvent(10);
			if(ArmyCs.Instance != null)
				ArmyCs.Instance.ShowDrag();
		}
	}

	void onClickSell(GameObject obj){
		Debug.Log("fdqjihdfhdfajwhkjsda");
		// Builds {"ucode":..,"equipid":".."} with the id written as a string; the window stays
		// open after sending.
		StringBuilder jasonstr=new StringBuilder();
		JsonWriter jWriter=new JsonWriter(jasonstr);

		jWriter.WriteObjectStart();

		jWriter.WritePropertyName("ucode");
		jWriter.Write(CacheManager.SP.userVo.ucode);
		
		jWriter.WritePropertyName("equipid");
		jWriter.Write(""+((Data[0] as EquipVo).equipid));

		jWriter.WriteObjectEnd();

		string jasonstring=jasonstr.ToString();

		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EquipAction.saleequip", jasonstring, true, false, string.Empty);
	}

	void onClickEqp(GameObject obj){
		ArmyCs ac=UI_2DManagerCs.SP.getUICs(ArmyCs.NAME) as ArmyCs;
		Debug.Log((Data[0] as EquipVo).Config.type);
		// CheckEqp yields a slot for the item type. A result of 0 takes the else branch, which
		// only returns dragging to ArmyCs and hides the popup.
		int slot_order=ac.CheckEqp((Data[0] as EquipVo).Config.type);
		if(slot_order!=0){
			// The body has the form
			// {"ucode":..,"battledragonid":"..","equiparr":[{"isbind":"1","equipid":"..","slot_order":".."}]},
			// with numbers turned into strings by concatenating with "".
			StringBuilder jasonstr=new StringBuilder();
			JsonWriter jWriter=new JsonWriter(jasonstr);
			
			jWriter.WriteObjectStart();
			
			jWriter.WritePropertyName("ucode");
			jWriter.Write(CacheManager.SP.userVo.ucode);
			
			jWriter.WritePropertyName("battledragonid");
			jWriter.Write(""+ac.vo.battledragonid);

			jWriter.WritePropertyName("equiparr");
			jWriter.WriteArrayStart();
			jWriter.WriteObjectStart();

			jWriter.WritePropertyName("isbind");
			jWriter.Write("1");
			
			jWriter.WritePropertyName("equipid");
			jWriter.Write(""+(Data[0] as EquipVo).equipid);

			jWriter.WritePropertyName("slot_order");
			jWriter.Write(""+slot_order);
			
			jWriter.WriteObjectEnd();
			jWriter.WriteArrayEnd();

			jWriter.WriteObjectEnd();
			
			string jasonstring=jasonstr.ToString();
			GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EquipAction.bindequip", jasonstring, true, false, string.Empty);
		}else{
				Debug.Log("fdqjihdfhdfajwhkja");
				ac.ShowDrag();
				UI_2DManagerCs.SP.HidenUIByName2(PopEqpCs.NAME);
		}
	}

	void Update () {
	
	}

	/// <summary>
	/// A positive argument puts the sell button at world x 0 and hides the equip button. Otherwise
	/// both are shown and put back at the positions captured in OnEnable.
	/// </summary>
	private void setPostion(int type){
		if(type>0){
			Vector3 v=sellBtn.transform.position;
			v.x=0;
			sellBtn.gameObject.SetActive(true);
			sellBtn.transform.position=v;
			eqpBtn.gameObject.SetActive(false);
		}else{
			eqpBtn.gameObject.SetActive(true);
			sellBtn.gameObject.SetActive(true);
			eqpBtn.transform.position=btnEqpPos;
			sellBtn.transform.position=btnSellPos;
		}
	}

	/// <summary>
	/// Clears the static item and origin so the next show uses only data set after this; the origin
	/// value 0 matches neither enum member.
	/// </summary>
	void OnDisable(){
		equipData = null;
		fromWhere = 0;
		if(Data!=null)
		Data.Clear();
	}
}

/*
 * Shows a purchase panel for six subscription medals (gold, silver and copper, each for 30 days or
 * forever) in the category that MedalData currently asks for. On the first Update, and on each
 * later OnEnable, findIni selects and renames the node, collects its children and buttons, wires
 * every click to OnClik, fills in prices and disables tiers the user already owns forever. A buy
 * click resolves the medal id through buyMessage, which also sets NowBuy. It then shows either a
 * shortage message or a confirm popup carrying a JSON request. UserInfoset later charges NowBuy's
 * price to the cached balances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Text;
using System;
public class MedalBuyUI:UIBaiscCs {
	protected MedalBuyData buyData;
	protected List<MedalVo> medals=new List<MedalVo>();
	/// <summary>
	/// Localization prefix read once; every languageConfigMap key here is this prefix followed by a
	/// number.
	/// </summary>
	private string s=GameAppCs.SP.GetLocalizeStr();
	/// <summary>
	/// Full medal id picked by the last buy button, e.g. "A1_GOLD_30D"; ShowPop sends it in the
	/// request.
	/// </summary>
	private string medal=string.Empty;
	private int type;
	public UIButton Close;
	public GameObject node;
	public List<Transform> childs;
	public List<UIButton> btn;
	/// <summary>
	/// Set as a side effect of buyMessage and read by the affordability check in OnClik and by
	/// UserInfoset.
	/// </summary>
	private MedalVo NowBuy;
	private Vector3 org;
	private Vector3 org1;
	public static string NAME="MedalBuyUI";
	void Start () {
	}
	/// <summary>
	/// Stays 0 until Update has run findIni once, so the first OnEnable skips initialisation and
	/// each later enable refreshes the panel.
	/// </summary>
	private int aa;
	void OnEnable(){
		if(aa==1){
		findIni();
		}
	}
	//找到需要显示的奖章
	private void findNode(){
		// Type 0 gives "demo1", type 7 gives "demo8"; judgeBtn reads this name back to rebuild the
		// category prefix.
		type=MedalData.SP.getActiveType();
		node.name="demo"+(type+1);
		findChildAndButton();
	}
	//根据奖章类型去设置背景和提示
	private void setmedalType(){
		// Must run after findNode, because it reads the component on the node that findNode just
		// set up.
		medBuylocal l=node.GetComponent<medBuylocal>();
		l.setLocal();
	}
	//查找节点动画，文字按钮并设置动画的图集
	private void findChildAndButton(){
		// Clearing first keeps a re-initialisation from appending duplicate entries; btn[i] always
		// belongs to childs[i].
		childs.Clear();
		btn.Clear();
		for(int i=0;i<node.transform.childCount;i++)
		{childs.Add(node.transform.GetChild(i));
		// Every child must carry a SetAtlas component, or this throws.
		node.transform.GetChild(i).GetComponent<SetAtlas>().setAtlas();
		}
		for(int i=0;i<node.transform.childCount;i++){
			btn.Add(node.transform.GetChild(i).GetComponentInChildren<UIButton>());
		}
		setListen();
	}
	private void setListen(){
		// Each target gets the same handler, and OnClik tells them apart by object; assigning with
		// = replaces the old handler, so rewiring on re-enable does not stack calls.
		UIEventListener.Get(Close.gameObject).onClick=OnClik;
		for(int i=0;i<btn.Count;i++){
			UIEventListener.Get(btn[i].gameObject).onClick=OnClik;
		}
		foreach (Transform tran in childs){
			UIEventListener.Get(tran.gameObject).onClick=OnClik;
		}
	}
	//初始化各个奖章的价格=
	private void childIniValue(){
		// Takes the shared list from MedalData by reference. Child order is fixed: 0 GOLD_30D, 1
		// SILVER_30D, 2 COPPER_30D, 3 GOLD_Forever, 4 SILVER_Forever, 5 COPPER_Forever.
		medals=MedalData.SP.needToBuyMedal;
		//先判断是否有数据，然后判断是否有六种奖章
		if(medals.Count>0){
			Debug.Log(medals.Count);
			// Prices are written only when exactly six entries arrive; with any other count the
			// labels keep their previous text.
			if(medals.Count==6){
				//遍历传过来的MedalVo中的每一项，按Medal名字转换为奖章类型和游戏类型，判断一下，然后给每一个奖章赋值价钱
				for(int j=0;j<medals.Count;j++){
					string st=medals[j].medal;
					// Ids need at least three '_' parts. The tier and duration come from parts 1
					// and 2, so "B2_SILVER_Forever" gives "SILVER_Forever" and goes to childs[4].
					string[] ss=st.Split('_');
					string s1=ss[1]+"_"+ss[2];//GOLD_Forever

					if(s1=="GOLD_30D"){
					UILabel l1= childs[0].Find("price").GetComponentInChildren<UILabel>();
					l1.text=medals[j].price.ToString();
					}
					else if(s1=="SILVER_30D"){
						UILabel l2= childs[1].Find("price").GetComponentInChildren<UILabel>();
						l2.text=medals[j].price.ToString();
					}
					else if(s1=="COPPER_30D"){
						UILabel l3= childs[2].Find("price").GetComponentInChildren<UILabel>();
						l3.text=medals[j].price.ToString();
					}
					else if(s1=="GOLD_Forever"){
						UILabel l4= childs[3].Find("price").GetComponentInChildren<UILabel>();
						l4.text=medals[j].price.ToString();
					}
					else if(s1=="SILVER_Forever"){
						UILabel l5= childs[4].Find("price").GetComponentInChildren<UILabel>();
						l5.text=medals[j].price.ToString();
					}
					else if(s1=="COPPER_Forever"){
						UILabel l6= childs[5].Find("price").GetComponentInChildren<UILabel>();
						l6.text=medals[j].price.ToString();
					}
				}
			}
		}
	}
	private void lackPop(){
		// This local shadows the field of the same name but holds the same localization prefix.
		string s=GameAppCs.SP.GetLocalizeStr();
		string s5367=CacheManager.languageConfigMap[s+"5367"].Desc;
		HttpSendManager.SP.SinglePop(s5367);
	}

	public void ShowPop()
	{
        // The list order is what the popup receives: "d", the action name, the JSON
        // {"ucode","medal"}, the medal description, two localized strings and the tag "MedalBuy".
        ArrayList ar= new ArrayList();
		        ar.Add("d");
		        ar.Add("BehaviorAction.buyVip");
		        string s11="";
		        string s12="";
		        StringBuilder sb = new StringBuilder ();
		        JsonWriter jw = new JsonWriter(sb);
		        jw.WriteObjectStart();
		        jw.WritePropertyName("ucode");
		        jw.Write(CacheManager.SP.userVo.ucode);
		        jw.WritePropertyName("medal");
		        jw.Write(medal);
		        jw.WriteObjectEnd();
				s11=sb.ToString();
		        ar.Add(s11);
		        s12=getDetails(medal,-1);
		        ar.Add(s12);
		        string str1=CacheManager.languageConfigMap[s+"5181"].Desc;
		        string str2=CacheManager.languageConfigMap[s+"5182"].Desc;
		        ar.Add(str1);
		        ar.Add(str2);
				ar.Add("MedalBuy");
				// Reuses an existing popup instance by replacing its Data before Show; otherwise
				// the popup is opened by name with the list.
				if(GameAppCs.SP.Ui2dManager.getUICs(popForForma.NAME)!=null){

					(GameAppCs.SP.Ui2dManager.getUICs(popForForma.NAME) as popForForma).Data=ar;
					(GameAppCs.SP.Ui2dManager.getUICs(popForForma.NAME) as popForForma).Show();
				}else{
		GameAppCs.SP.Ui2dManager.ShowUIByName2(
			popForForma.NAME,true,7,true,ar);
				}
	}
//根据购买的奖章和次数获取具体的奖章效果
	private string getDetails(string str,int type=-1){
		// Maps a medal id to a localized key made of the prefix plus a base number. Type -1 uses
		// the base, and any other type adds 261. For example, "A1_GOLD_30D" with type 1 gives
		// prefix+"5469". Ids with no case return an empty string. The parameter hides the field
		// type.
		string Str="";

		int num=0;
		if(type==-1){
			num=0;
		}else{
			num=261;
		}
		switch (str) {
		case "A1_COPPER_30D":
			Str= CacheManager.languageConfigMap[s+(5204+num)].Desc;
			break;
		case "A1_COPPER_Forever":
			Str= CacheManager.languageConfigMap[s+(5205+num)].Desc;
			break;
		case "A1_SILVER_30D":
			Str= CacheManager.languageConfigMap[s+(5206+num)].Desc;
			break;
		case "A1_SILVER_Forever":
			Str= CacheManager.languageConfigMap[s+(5207+num)].Desc;
			break;
		case "A1_GOLD_30D":
			Str= CacheManager.languageConfigMap[s+(5208+num)].Desc;
			break;
		case "A1_GOLD_Forever":
			Str=CacheManager.languageConfigMap[s+(5209+num)].Desc;
			break;
		case "A2_COPPER_30D":
			Str= CacheManager.languageConfigMap[s+(5198+num)].Desc;
			break;
		case "A2_COPPER_Forever":
			Str= CacheManager.languageConfigMap[s+(5199+num)].Desc;
			break;
		case "A2_SILVER_30D":
			Str= CacheManager.languageConfigMap[s+(5200+num)].Desc;
			break;
		case "A2_SILVER_Forever":
			Str= CacheManager.languageConfigMap[s+(5201+num)].Desc;
			break;
		case "A2_GOLD_30D":
			Str= CacheManager.languageConfigMap[s+(5202+num)].Desc;
			break;
		case "A2_GOLD_Forever":
			Str=CacheManager.languageConfigMap[s+(5203+num)].Desc;
			break;
		case "A3_COPPER_30D":
			Str= CacheManager.languageConfigMap[s+(5210+num)].Desc;
			break;
		case "A3_COPPER_Forever":
			Str= CacheManager.languageConfigMap[s+(5211+num)].Desc;
			break;
		case "A3_SILVER_30D":
			Str= CacheManager.languageConfigMap[s+(5212+num)].Desc;
			break;
		case "A3_SILVER_Forever":
			Str= CacheManager.languageConfigMap[s+(5213+num)].Desc;
			break;
		case "A3_GOLD_30D":
			Str= CacheManager.languageConfigMap[s+(5214+num)].Desc;
			break;
		case "A3_GOLD_Forever":
			Str=CacheManager.languageConfigMap[s+(5215+num)].Desc;
			break;


		case "A_COPPER_30D":
			Str= CacheManager.languageConfigMap[s+(5216+num)].Desc;
			break;
		case "A_COPPER_Forever":
			Str= CacheManager.languageConfigMap[s+(5217+num)].Desc;
			break;
		case "A_SILVER_30D":
			Str= CacheManager.languageConfigMap[s+(5218+num)].Desc;
			break;
		case "A_SILVER_Forever":
			Str= CacheManager.languageConfigMap[s+(5219+num)].Desc;
			break;
		case "A_GOLD_30D":
			Str= CacheManager.languageConfigMap[s+(5220+num)].Desc;
			break;
		case "A_GOLD_Forever":
			Str=CacheManager.languageConfigMap[s+(5221+num)].Desc;
			break;



		case "B1_COPPER_30D":
			Str= CacheManager.languageConfigMap[s+(5222+num)].Desc;
			break;
		case "B1_COPPER_Forever":
			Str= CacheManager.languageConfigMap[s+(5223+num)].Desc;
			break;
		case "B1_SILVER_30D":
			Str= CacheManager.languageConfigMap[s+(5224+num)].Desc;
			break;
		case "B1_SILVER_Forever":
			Str= CacheManager.languageConfigMap[s+(5225+num)].Desc;
			break;
		case "B1_GOLD_30D":
			Str= CacheManager.languageConfigMap[s+(5226+num)].Desc;
			break;
		case "B1_GOLD_Forever":
			Str=CacheManager.languageConfigMap[s+(5227+num)].Desc;
			break;
		case "B2_COPPER_30D":
			Str= CacheManager.languageConfigMap[s+(5228+num)].Desc;
			break;
		case "B2_COPPER_Forever":
			Str= CacheManager.languageConfigMap[s+(5229+num)].Desc;
			break;
		case "B2_SILVER_30D":
			Str= CacheManager.languageConfigMap[s+(5230+num)].Desc;
			break;
		case "B2_SILVER_Forever":
			Str= CacheManager.languageConfigMap[s+(5231+num)].Desc;
			break;
		case "B2_GOLD_30D":
			Str= CacheManager.languageConfigMap[s+(5232+num)].Desc;
			break;
		case "B2_GOLD_Forever":
			Str=CacheManager.languageConfigMap[s+(5233+num)].Desc;
			break;
		case "B_COPPER_30D":
			Str= CacheManager.languageConfigMap[s+(5234+num)].Desc;
			break;
		case "B_COPPER_Forever":
			Str= CacheManager.languageConfigMap[s+(5235+num)].Desc;
			break;
		case "B_SILVER_30D":
			Str= CacheManager.languageConfigMap[s+(5236+num)].Desc;
			break;
		case "B_SILVER_Forever":
			Str= CacheManager.languageConfigMap[s+(5237+num)].Desc;
			break;
		case "B_GOLD_30D":
			Str= CacheManager.languageConfigMap[s+(5238+num)].Desc;
			break;
		case "B_GOLD_Forever":
			Str=CacheManager.languageConfigMap[s+(5239+num)].Desc;
			break;
		default:
			break;
		}
		// Stored texts contain a literal backslash-n, which is turned into a real line break here.
		return Str.Replace("\\n","\n");
	}
//处理购买奖章的点击事件
	private void OnClik(GameObject obj){
	// Close hides this panel and reopens MedalUI. Buy button i maps to buyMessage(i+1), and child
	// i shows its Labelinfo text with the type-1 description.
	string	str="";
		if(obj==Close.gameObject){
			Hide();
			GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
			GameAppCs.SP.Ui2dManager.ShowUIByName2(MedalUI.NAME, true, 2, true,null);
		}
		for(int i=0;i<btn.Count;i++){
			if(obj==btn[i].gameObject){
				medal=	buyMessage(i+1);
				// Skipped when no offered medal matches that tier, which also leaves NowBuy from
				// an earlier click.
				if(string.IsNullOrEmpty(medal)){
					continue;
				}
				// Both balances count. With price 300, Diamond 200 and Diamond_Ustable 150, the
				// sum of 350 is enough, so ShowPop runs, and an exact match also passes.
				if(NowBuy.price>CacheManager.SP.userVo.Diamond+CacheManager.SP.userVo.Diamond_Ustable){
					lackPop();
				}
				else{

					ShowPop();
				}
			}
		}
		for(int i=0;i<childs.Count;i++){

			if(obj==childs[i].gameObject){
			// A child click also goes through buyMessage, so it changes NowBuy but not medal.
			string	s=buyMessage(i+1);
			var label= childs[i].Find("Labelinfo").GetComponent<UILabel>().text;

str=getDetails(s,1);
				GameAppCs.SP.showInfo.ShowInfo(label,str);
			}
		}
	}
	//根据点击的购买按钮获取购买的具体奖章类型
	private string buyMessage(int numPress)
	{		String str=string.Empty;
		// numPress 1–6 selects the tier and duration in the same child order as childIniValue.
		// Every entry is scanned, so the last match wins. No match, or a number outside 1–6,
		// returns an empty string and leaves NowBuy untouched.
		string s1=string.Empty;
		if(numPress==1)
		{
			for(int i=0;i<medals.Count;i++)
			{
				string st=medals[i].medal;
				string[] ss=st.Split('_');
				s1=ss[1]+"_"+ss[2];//GOLD_Forever
				if(s1=="GOLD_30D"){
					str=st;
					NowBuy=medals[i];
				}
			}
		}else if(numPress==2){
			for(int i=0;i<medals.Count;i++)
			{
				string st=medals[i].medal;
				string[] ss=st.Split('_');
				s1=ss[1]+"_"+ss[2];//GOLD_Forever
				if(s1=="SILVER_30D"){
					str=st;
					NowBuy=medals[i];
				}
				
			}
		}else if(numPress==3){
			for(int i=0;i<medals.Count;i++)
			{
				string st=medals[i].medal;
				string[] ss=st.Split('_');
				s1=ss[1]+"_"+ss[2];//GOLD_Forever
				if(s1=="COPPER_30D"){
					str=st;
					NowBuy=medals[i];
				}
				
			}
		}else if(numPress==4){
			for(int i=0;i<medals.Count;i++)
			{
				string st=medals[i].medal;
				string[] ss=st.Split('_');
				s1=ss[1]+"_"+ss[2];//GOLD_Forever
				if(s1=="GOLD_Forever"){
					str=st;
					NowBuy=medals[i];
				}
				
			}
		}else if(numPress==5){
			for(int i=0;i<medals.Count;i++)
			{
				string st=medals[i].medal;
				string[] ss=st.Split('_');
				s1=ss[1]+"_"+ss[2];//GOLD_Forever
				if(s1=="SILVER_Forever"){
					str=st;
					NowBuy=medals[i];
				}
				
			}
		}else if(numPress==6){
			for(int i=0;i<medals.Count;i++)
			{
				string st=medals[i].medal;
				string[] ss=st.Split('_');
				s1=ss[1]+"_"+ss[2];//GOLD_Forever
				if(s1=="COPPER_Forever"){
					str=st;
					NowBuy=medals[i];
				}
				
			}
		}
		return str;
	}
	//初始化界面=
	private void findIni(){
		// Order matters: findNode builds childs and btn and wires the listeners before
		// setmedalType, childIniValue and judgeBtn use them.
		type=MedalData.SP.getActiveType();
		findNode();
		setmedalType();
		childIniValue();
		judgeBtn();
	}
	//处理编辑界面点击确定后的用户信息
	public void UserInfoset(){
		// The unstable balance is spent first. With price 300, Diamond_Ustable 100 and Diamond
		// 500, Diamond becomes 300 and Diamond_Ustable becomes 0.
		if(CacheManager.SP.userVo.Diamond_Ustable>=NowBuy.price){
			CacheManager.SP.userVo.Diamond_Ustable-=NowBuy.price;
		}else{
			CacheManager.SP.userVo.Diamond-=NowBuy.price-CacheManager.SP.userVo.Diamond_Ustable;
			CacheManager.SP.userVo.Diamond_Ustable=0;
		}
	}
	//找到对应用户的已经购买的奖章，并设置不可点击购买奖章
	public void judgeBtn(){
		// A name that matches no case leaves the prefix empty, so the owned-medal checks look for
		// ids like "_GOLD_Forever".
		string param=string.Empty;
		switch(node.name){
		case "demo1":
			param="A";
			break;
		case "demo2":
			param="A1";
			break;
		case "demo3":
			param="A2";
			break;
		case "demo4":
			param="A3";
			break;
		case "demo5":
			param="B";
			break;
		case "demo6":
			param="B1";
			break;
		case "demo7":
			param="B2";
			break;
		case "demo8":
			param="B3";
			break;
		default:
			break;
		}
		for(int i=0;i<btn.Count;i++){
			// Re-enables all buttons first, so a refresh does not keep states from an earlier
			// category.
			setBtnState(btn[i].gameObject,true);
		}
		// Only the highest owned forever tier with state 1 applies. Gold disables all six, silver
		// disables the silver and copper buttons (1, 2, 4, 5), and copper disables 2 and 5; at
		// least six buttons are required.
		if(CacheManager.SP.userVo.medals.Exists(p=>p.medal==param+"_GOLD_Forever"&&p.state==1)){
			//全部不可买
			for(int i=0;i<btn.Count;i++){
				setBtnState(btn[i].gameObject,false);
			}
		}else if(CacheManager.SP.userVo.medals.Exists(p=>p.medal==param+"_SILVER_Forever"&&p.state==1)){
			//银和铜不能买
			setBtnState(btn[1].gameObject,false);
			setBtnState(btn[2].gameObject,false);
			setBtnState(btn[4].gameObject,false);
			setBtnState(btn[5].gameObject,false);
		}else if(CacheManager.SP.userVo.medals.Exists(p=>p.medal==param+"_COPPER_Forever"&&p.state==1)){
			//铜不能买
			setBtnState(btn[2].gameObject,false);
			setBtnState(btn[5].gameObject,false);
		}
	}
	//=设计按钮状态
	private void setBtnState(GameObject obj,bool en){
		// The button needs children named Background and Background_1 with a UISprite, plus a
		// BoxCollider; turning the collider off stops it from taking clicks.
		var sp1= obj.transform.Find("Background").GetComponent<UISprite>();
		var sp2=obj.transform.Find("Background_1").GetComponent<UISprite>();
		if(!en){
			sp1.spriteName="HY_01_004";
			sp2.spriteName="HY_01_004";
			obj.GetComponent<BoxCollider>().enabled=false;
		}else{
			sp1.spriteName="public_01_011";
			sp2.spriteName="public_01_011";
			obj.GetComponent<BoxCollider>().enabled=true;
		}
	}
	void Update () {
		// Runs findIni on the first frame only, then sets the flag that lets OnEnable take over.
		if(aa==0){
			findIni();
			aa=1;
		}
	}
}

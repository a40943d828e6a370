/*
 * Confirmation dialog for paying diamonds to speed up a factory's production. Each time it is
 * shown, OnEnable loads the localized texts and the cost from FactoryManager.SP. Confirming
 * records the no-prompt choice, posts the speed-up request to the server and hides the dialog,
 * while closing only hides it.
 */
using UnityEngine;
using LitJson;
using System.Text;

public class FactoryConsumptionUI : UIBaiscCs  {
	
	//确认按钮
	public GameObject btnSure;

	//取消按钮
	public GameObject btnClose;

	//是否不再提示
	public UIToggle noHint;

	//花费钻石
	public UILabel labCount;

	//提示文本
	public UILabel labHint;

	//是否
	public UILabel labYes;
	public UILabel labNo;

	public static string NAME = "FactoryConsumptionUI";

	/// <summary>
	/// Language prefix from GetLocalizeStr, joined to numeric ids to build languageConfigMap keys;
	/// it is fetched once and then kept.
	/// </summary>
	private string tempStr = string.Empty;
	private string sCount = string.Empty;

	/// <summary>
	/// In Unity, OnEnable runs before Start on first activation, so both cached strings are already
	/// set here; Start still wires both buttons to BtnClick.
	/// </summary>
	void Start () {
		if (tempStr == string.Empty) {
			tempStr = GameAppCs.SP.GetLocalizeStr ();
		}
		if (sCount == string.Empty) {
			sCount 		= CacheManager.languageConfigMap[tempStr+"10250"].Desc;
		}
		labHint.text = CacheManager.languageConfigMap[tempStr+"10251"].Desc;
		labYes.text =  CacheManager.languageConfigMap[tempStr+"10180"].Desc;
		labNo.text	=  CacheManager.languageConfigMap[tempStr+"10222"].Desc;

		UIEventListener.Get(btnSure).onClick 	= BtnClick;
		UIEventListener.Get(btnClose).onClick 	= BtnClick;
	}

	void OnEnable () {
		if (tempStr == string.Empty) {
			tempStr = GameAppCs.SP.GetLocalizeStr ();
		}
		if (sCount == string.Empty) {
			sCount 		= CacheManager.languageConfigMap[tempStr+"10250"].Desc;
		}

		labHint.text = CacheManager.languageConfigMap[tempStr+"10251"].Desc;
		labYes.text =  CacheManager.languageConfigMap[tempStr+"10180"].Desc;
		labNo.text	=  CacheManager.languageConfigMap[tempStr+"10222"].Desc;
		// The cost is read on every enable, so the label shows the current iNeedMoney.
		labCount.text = sCount+ FactoryManager.SP.iNeedMoney;
	}
	

	private void BtnClick(GameObject btn)
	{
		if (btn == btnSure)
		{
			//保存是否点击不再提示标识
			FactoryManager.SP.isNoPrompt = noHint.value;

			Debug.Log("dev:点击加速生产");
			StringBuilder sb = new StringBuilder();
			JsonWriter json = new JsonWriter(sb);
			// The request body holds the building id and diamond count written as strings, plus
			// the user's ucode.
			json.WriteObjectStart(); 
			json.WritePropertyName("bulidingid");
			json.Write(FactoryManager.SP.vo.bulidingid + "");
			json.WritePropertyName("ucode");
			json.Write(CacheManager.SP.userVo.ucode);
			json.WritePropertyName("diamond");
			json.Write(""+FactoryManager.SP.iNeedMoney);

			json.WriteObjectEnd();
			string jsonData = sb.ToString();
			GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.qucickDoBuliding", jsonData, true, false, string.Empty);
			
			GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
		}else if (btn == btnClose)
		{
			GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
		}
	}
}

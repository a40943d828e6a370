/*
 * Shows a tip dialog driven by the ArrayList passed to show. The code reads these positions: [1]
 * and [2] are the service name and payload for SendHttpMsg, [3] is the tip text, [4] and [5] are
 * button captions, and [6] is a mode tag. Only the "chargeExplore" mode uses the use button and
 * chooses among actions. In any other mode, any button hides the dialog after 0.1 s. The click
 * listeners are bound again on every enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public class SpecialTip: MonoBehaviour {
	public UILabel Tip;

	public GameObject surebtn;
	public GameObject usebtn,
	canclebtn;
	public ArrayList Data;

	public void show(ArrayList data){
		// First resets the use button to its enabled look, because setdetail may disable it.
		setBtn (usebtn);

		Data = data;
		setdetail ();
	}

	void OnEnable()
	{
		setListen ();
	}

	void setListen()
	{
		UIEventListener.Get (surebtn).onClick = OnClik;
		UIEventListener.Get (usebtn).onClick = OnClik;
		UIEventListener.Get (canclebtn).onClick = OnClik;

	}

	void setdetail()
	{

		string localizeStr = GameAppCs.SP.GetLocalizeStr ();
	
		UILabel LabNum = surebtn.transform.Find ("Label").GetComponent<UILabel> ();
		UILabel LabUse = usebtn.transform.Find ("Label").GetComponent<UILabel> ();
		UILabel LabUserVIP = canclebtn.transform.Find ("Label").GetComponent<UILabel>();

		// Data must hold at least seven entries, because index 6 is read here and in OnClik.
		Tip.text = Data [3] .ToString()  ;
		if (Data [6] != null && Data [6].ToString () == "chargeExplore") {//土地对话框//改成废除古墓对话
						LabNum.text = Data [4].ToString ();
			LabUse.text = CacheManager.languageConfigMap[localizeStr + "5518"].Desc;
						LabUserVIP.text = Data [5].ToString ();
			string DiscardMausoleumDStr = CacheManager.languageConfigMap[localizeStr + "5519"].Desc;
			int num = PackageCs_New.HasExplorenumProp();//废除的古墓道具
			// Every "$" in the localized line becomes the prop count. With 3 props the count reads
			// 3, and the use button stays enabled only while the count is above 0.
			DiscardMausoleumDStr = DiscardMausoleumDStr.Replace("$",""+num);
			Tip.text = Tip.text +"\n"+DiscardMausoleumDStr;
			if(num >0)
			{
				setBtn (usebtn);
			}else
			{
				setBtn (usebtn,false);
			}
				} else {
						usebtn.gameObject.SetActive (false);			
				}
	}


	void OnClik(GameObject obj)
	{
		if (Data[6]!=null&&Data [6].ToString () == "chargeExplore") {
						// With [1] and [2] both null, sure buys directly, and cancel returns to
						// the world and hides all windows. With both set, sure sends that request
						// and cancel just closes the dialog.
						if (obj == surebtn && Data [1] == null && Data [2] == null) {
								HttpSendManager.SP.BuyExporeDirect ();
						}
						if (obj == canclebtn && Data [1] == null && Data [2] == null) {
					
								GameAppCs.SP.CameraFor3D.gameObject.SetActive (true);
								GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
								GameAppCs.SP.Ui2dManager.HideAllUIWindows2(false);
						}
			
						if (obj == surebtn && Data [1] != null && Data [2]  != null) {
							GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath,Data[1] as string,Data[2] as string,true,false,string.Empty);
								StartCoroutine (hideMyUI ());
						}
			
						if (obj == usebtn) {
							// Uses a prop of TaskManager.SP.useProType, then sets useProType back
							// to 1.
							PackageCs_New.UseExplorenumProp(TaskManager.SP.useProType);
							TaskManager.SP.useProType = 1;
							StartCoroutine (hideMyUI ());
								}
			
						if (obj == canclebtn && Data [1] != null && Data [2] != null) {
								StartCoroutine (hideMyUI ());
								
		}
		} else {

						StartCoroutine (hideMyUI ());

		
				}
	}
	IEnumerator hideMyUI()
	{
		// After 0.1 s, deactivates this object and hides the window named by popForForma.NAME.
		yield return new WaitForSeconds (0.1f);
		gameObject.SetActive (false);
					GameAppCs.SP.Ui2dManager.HidenUIByName2(popForForma.NAME);
	}

	void setBtn(GameObject obj,bool en=true)
	{
		UISprite sp1 = obj.transform.Find ("Background").GetComponent<UISprite> ();
		UISprite sp2 = obj.transform.Find ("Background_1").GetComponent<UISprite> ();
		if (en) {
				sp1.spriteName = "public_01_011";
			sp2.spriteName = "public_01_011";
				} else {
			sp1.spriteName="HY_01_004";
						sp2.spriteName = "HY_01_004";
				}
		// Turning off the BoxCollider makes a greyed-out button ignore clicks.
		obj.GetComponent<BoxCollider> ().enabled = en;
	}
}

/*
 * Builds a ranking panel from warReportData.SP.rankroles. Awake fills the four header labels with
 * localized text. The first OnEnable fetches the row templates from the UI manager and hides them.
 * StartIni raises a static flag, and the next Update consumes it and fills the grids once. The
 * first three entries become top rows in leftUp and the rest become lower rows in Leftdown, with
 * the current user's row marked.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankMess : MonoBehaviour {
	int ini;
	public static string NAME = "RankMess";
	public UIGrid leftUp;
	public UIGrid Leftdown;
	public RtopItem rtopItem;
	public RdownItem rdownItem;
	/// <summary>
	/// Static, so it is shared by every RankMess instance: whichever instance's Update runs first
	/// after StartIni clears it.
	/// </summary>
	static int ttstart;

	protected List<RoleRankVo> rankroles = new List<RoleRankVo>();
	
	void Awake(){
		string lang= GameAppCs.SP.GetLocalizeStr ();
        UILabel rankname = transform.FindChild("Main/rankbg/Label0").GetComponent<UILabel>();
        UILabel name = transform.FindChild("Main/rankbg/Label1").GetComponent<UILabel>();
        UILabel level = transform.FindChild("Main/rankbg/Label2").GetComponent<UILabel>();
        UILabel power = transform.FindChild("Main/rankbg/Label3").GetComponent<UILabel>();
        rankname.text = CacheManager.languageConfigMap[lang+"5506"].Desc;
		name.text=CacheManager.languageConfigMap[lang+"5115"].Desc;
		level.text=CacheManager.languageConfigMap[lang+"5116"].Desc;
		power.text=CacheManager.languageConfigMap[lang+"5117"].Desc;
	}
	// Use this for initialization
	void OnEnable(){
		// Guards against fetching the templates and hiding them again on every re-enable.
		if(ini==0){
			Ini ();
			ini=1;
		}
		
	}
	//初始化
	void Ini () {
		rtopItem = ((UI_2DManagerCs.SP.uiMap ["RtopItem"].obj as GameObject).GetComponent<RtopItem>());
		rdownItem = ((UI_2DManagerCs.SP.uiMap ["RdownItem"].obj as GameObject).GetComponent<RdownItem>());
		GameAppCs.SP.Ui2dManager.HidenUIByName2 (RtopItem.NAME);
		GameAppCs.SP.Ui2dManager.HidenUIByName2 (RdownItem.NAME);
	}

	public void StartIni(){
		ttstart = 1;
		
	}
	void test(){
		if(ttstart==1){
			Change ();
			ttstart=0;
		}
		
	}
	/// <summary>
	/// Moves from 1 to 2 after the first generate, so later StartIni calls on this instance add no
	/// more rows.
	/// </summary>
	int isThebool = 1;
	void Change(){
		if(isThebool==1){
			generate ();
			isThebool=2;
		}
		
	}
	void generate(){
		rankroles .Clear();
		// After this, the field and warReportData.SP.rankroles are the same list object, so later
		// reads through either name see the same entries.
		rankroles = warReportData.SP.rankroles;
		// With five entries, indices 0 to 2 become top rows and 3 to 4 become lower rows. With
		// three or fewer, every entry is a top row.
		if(warReportData.SP.rankroles.Count<=3){
			for(int i=0;i<warReportData.SP.rankroles.Count;i++){
				//Instantiate and name
				RtopItem ob=Instantiate(rtopItem,leftUp.transform.position,leftUp.transform.rotation) as RtopItem;
				ob.gameObject.SetActive(true);
				ob.transform.parent = leftUp.transform;
				ob.transform.localScale =leftUp.transform.localScale;
				ob.name = "LUp" + i;
				ob.Data=warReportData.SP.rankroles[i];
				
				
				if(warReportData.SP.rankroles[i].ucode==CacheManager.SP.userVo.ucode){
					// Passes the row position and 1 when the entry's ucode matches the logged-in
					// user, otherwise -1.
					ob.StartIni(i,1);
				}else{
					ob.StartIni(i,-1);
				}
				// Asks the NGUI grid to re-lay out its children, including the clone just
				// parented.
				leftUp.repositionNow =true;
			}
		}else{
			//top
			for(int i=0;i<3;i++){
				RtopItem ob=Instantiate(rtopItem,leftUp.transform.position,leftUp.transform.rotation) as RtopItem;
				ob.gameObject.SetActive(true);
				ob.transform.parent = leftUp.transform;
				ob.transform.localScale =leftUp.transform.localScale;
				ob.name = "LUp" + i;
				ob.Data=warReportData.SP.rankroles[i];
				if(warReportData.SP.rankroles[i].ucode==CacheManager.SP.userVo.ucode){
					ob.StartIni(i,1);
				}else{
					ob.StartIni(i,-1);
				}
				leftUp.repositionNow =true;
			}
			for(int i=3;i<warReportData.SP.rankroles.Count;i++){
				RdownItem ob=Instantiate(rdownItem,Leftdown.transform.position,Leftdown.transform.rotation) as RdownItem;
				ob.gameObject.SetActive(true);
				ob.transform.parent = Leftdown.transform;
				ob.transform.localScale =Leftdown.transform.localScale;
				ob.name = "ld" + i;
				ob.Data=warReportData.SP.rankroles[i];
				if(rankroles[i].ucode==CacheManager.SP.userVo.ucode){
					ob.StartIni(1);
				}else{
					ob.StartIni(0);
				}
				Leftdown.repositionNow =true;
			}
		}
	}


	// Update is called once per frame
	void Update () {
		test ();
	}
}

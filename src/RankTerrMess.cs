/*
 * Builds a second ranking panel from warReportData.SP.warRankroles, using the same header,
 * template and flag pattern as the left-side panel. Unlike that panel, it copies the list and
 * skips an empty list. The first three entries fill RightUp. Up to seven entries fill Rightdown in
 * full. Beyond seven, Rightdown shows only a four-row window around the current user's position,
 * found by TestIndex and laid out by Produce.
 */
using UnityEngine;
using System.Collections.Generic;
public class RankTerrMess : MonoBehaviour {
	int ini;
	public static string NAME = "RankTerrMess";
	public UIGrid RightUp;
	public UIGrid Rightdown;
	public RtopItem rtopItem;
	public RdownItem rdownItem;
	/// <summary>
	/// Static, so one StartIni call is consumed by the first RankTerrMess instance whose Update
	/// sees it.
	/// </summary>
	static int ttstart;
	protected List<RoleRankVo> rankroles = new List<RoleRankVo>();
	void Awake(){
		string lang= GameAppCs.SP.GetLocalizeStr ();
        UILabel rankname = transform.FindChild("Main/rankbg/Label0").GetComponent<UILabel>();
        UILabel name = transform.FindChild("Main/rankbg/Label1").GetComponent<UILabel>();
        UILabel level = transform.FindChild("Main/rankbg/Label2").GetComponent<UILabel>();
        UILabel power = transform.FindChild("Main/rankbg/Label3").GetComponent<UILabel>();
        rankname.text = CacheManager.languageConfigMap[lang+"5112"].Desc;
		name.text=CacheManager.languageConfigMap[lang+"5115"].Desc;
		level.text=CacheManager.languageConfigMap[lang+"5116"].Desc;
		power.text=CacheManager.languageConfigMap[lang+"5117"].Desc;

	}
	// Use this for initialization
	void OnEnable(){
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
	void Change(){
		// No once-only guard here, so each consumed StartIni call adds another set of clones to
		// the grids.
		GeneratR();
	}
	void GeneratR(){
		rankroles .Clear();
		// Copies the entries, so the field is independent of later changes to warReportData's
		// list.
		rankroles = new List<RoleRankVo>(warReportData.SP.warRankroles);
		Debug.Log ("warReportData.SP.warRankroles.Count   "+warReportData.SP.warRankroles.Count);
		if(warReportData.SP.warRankroles.Count>0){
			if(warReportData.SP.warRankroles.Count<=3){
				for(int i=0;i<warReportData.SP.warRankroles.Count;i++){
					//Instantiate and name
					RtopItem ob=Instantiate(rtopItem,RightUp.transform.position,RightUp.transform.rotation) as RtopItem;
					ob.gameObject.SetActive(true);
					ob.transform.parent = RightUp.transform;
					ob.transform.localScale =RightUp.transform.localScale;
					ob.name = "rUp" + i;
					ob.Data=warReportData.SP.warRankroles[i];
					if(warReportData.SP.warRankroles[i].ucode==CacheManager.SP.userVo.ucode){
						ob.StartIni(i,1);
					}else{
						ob.StartIni(i,-1);
					}
					RightUp.repositionNow =true;
				}
			}else{
				//top
				for(int i=0;i<3;i++){
					RtopItem ob=Instantiate(rtopItem,RightUp.transform.position,RightUp.transform.rotation) as RtopItem;
					ob.gameObject.SetActive(true);
					ob.transform.parent = RightUp.transform;
					ob.transform.localScale =RightUp.transform.localScale;
					ob.name = "rUp" + i;
					ob.Data=warReportData.SP.warRankroles[i];
					if(warReportData.SP.warRankroles[i].ucode==CacheManager.SP.userVo.ucode){
						ob.StartIni(i,1);
					}else{
						ob.StartIni(i,-1);
					}
					RightUp.repositionNow =true;
				}
				int index=TestIndex();
				// With four to seven entries, every entry from index 3 onward gets a lower row,
				// which makes at most four lower rows.
				if(warReportData.SP.warRankroles.Count<=7){
					for(int i=3;i<warReportData.SP.warRankroles.Count;i++){
						RdownItem ob=Instantiate(rdownItem,Rightdown.transform.position,Rightdown.transform.rotation) as RdownItem;
						ob.gameObject.SetActive(true);
						ob.transform.parent = Rightdown.transform;
						ob.transform.localScale =Rightdown.transform.localScale;
						ob.name = "rdown" + i;
						ob.Data=warReportData.SP.warRankroles[i];
						if(warReportData.SP.warRankroles[i].ucode==CacheManager.SP.userVo.ucode){
							ob.StartIni(1);
						}else{
							ob.StartIni(0);
						}
						Rightdown.repositionNow =true;
	                }
					Debug.Log("---------------------------------------------------------------");
				}else{
					Debug.Log("..............................................................");
					// An index of 0 means the user is not among the entries from index 3 onward,
					// so the lower grid gets no rows.
					if(index!=0){
						// Each branch picks k so the window a-k to a-k+3 stays in range. For
						// example, with ten entries and index 6, k is 2 and rows show entries 4 to
						// 7. With index 9 (the last), k is 3 and rows show 6 to 9.
						if(index==3){
							Produce(0,index);
						}else if(index==4){
							Produce(1,index);
						}else if(index==warReportData.SP.warRankroles.Count-1){
							Produce(3,index);
						}else{
							Produce(2,index);
						}
					}
					
				}
				
			}
		}




	}
	/// <summary>
	/// Adds four lower rows for entries a-k through a-k+3. The clones are named rdown0 to rdown3
	/// whatever entries they show.
	/// </summary>
	void Produce(int k,int  a){
		for(int i=0;i<4;i++){
			//Instantiate and name
			RdownItem ob=Instantiate(rdownItem,Rightdown.transform.position,Rightdown.transform.rotation) as RdownItem;
			ob.gameObject.SetActive(true);
			ob.transform.parent = Rightdown.transform;
			ob.transform.localScale =Rightdown.transform.localScale;
			ob.name = "rdown" + i;
			ob.Data=warReportData.SP.warRankroles[(a-k)+i];
			if(warReportData.SP.warRankroles[(a-k)+i].ucode==CacheManager.SP.userVo.ucode){
				ob.StartIni(1);
			}else{
				ob.StartIni(0);
			}
			Rightdown.repositionNow =true;
		}
		
	}
	/// <summary>
	/// Returns the first index from 3 upward whose ucode is the current user's. A match in the top
	/// three is ignored, and 0 serves as "not found" because the loop never returns it.
	/// </summary>
	int TestIndex(){
		for(int i=3;i<warReportData.SP.warRankroles.Count;i++){
			if(warReportData.SP.warRankroles[i].ucode==CacheManager.SP.userVo.ucode){
				return i;
			}
		}
		return 0;
		
	}
	// Update is called once per frame
	void Update () {
		test ();
	}
}

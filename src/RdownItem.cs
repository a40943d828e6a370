/*
 * Fills one lower ranking row. On first enable it looks up its highlight sprite and four labels.
 * StartIni then writes level, strategy, rank and name from Data, which must be a RoleRankVo.
 */
using UnityEngine;

public class RdownItem : MonoBehaviour {
	public static string NAME = "RdownItem";
	public UISprite yellow;
	public UILabel levelnum;
	public UILabel powernum;
	public UILabel ranknum;
	public UILabel rolename;
	public object Data;
	int ini;
	// Use this for initialization
	void Start () {
		
	}
	//初始化
	void Ini(){
		findIni ();
	}

	//初始化　找物件
	void findIni(){
		yellow= transform.Find ("yellow").GetComponent<UISprite>();
		levelnum = transform.Find ("lvnum").GetComponent<UILabel>();
		powernum = transform.Find ("powernum").GetComponent<UILabel>();
		ranknum = transform.Find ("ranknum").GetComponent<UILabel>();
		rolename = transform.Find ("rolename").GetComponent<UILabel>();

	}
	void OnEnable(){
		if(ini==0){
			Ini ();
			ini=1;
		}
	}
	public void StartIni(int i){
		string lang= GameAppCs.SP.GetLocalizeStr ();
		// yellow is set by findIni on first enable, so a call made before that writes nothing.
		if(yellow!=null){
			// 0 hides the highlight, and any other value shows it. The panels pass 1 for the
			// current user's row.
			if(i==0){
				yellow.gameObject.SetActive(false);
			}else{
				yellow.gameObject.SetActive(true);
			}
			levelnum.text=(Data as RoleRankVo).level.ToString();
			powernum.text=(Data as RoleRankVo).strategy.ToString();
			// A rank of 0 or less shows localized text instead of a number.
			if((Data as RoleRankVo).rank>0){
				ranknum.text=(Data as RoleRankVo).rank.ToString();
			}else{
				ranknum.text=CacheManager.languageConfigMap[lang+"5285"].Desc;
			}
			rolename.text=(Data as RoleRankVo).rame.ToString();
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Plays a skill's title close-up and then hands the skill on to SkillManager. InitEffectCs places
 * the object, picks the asset config, and either starts an async load or uses the already-loaded
 * asset. While state is true, Update retries Move each frame until the prefab can be created or
 * the 200-frame count runs out. Move wires the created SkillTitleBase to FlyOver. FlyOver waits
 * 0.6 s, then nextSkill hides this object and calls GetSkillByKey with key2 and fight.
 */
using UnityEngine;

public class SkillTitleCs : MonoBehaviour {
	//基础配置
	private SourceConfig source;
	//运动标示
	private bool state;
	//安全标示
	private int count;
	//技能表
	private UISprite title_name;
	//技能esource
	private FightCmd fight;
	//技能名
	private string key2;
	//素材池
	private CAsset asset;
	private string tempName;

	public static string NAME = "SkillTitleCs";
	//星星初始待机点
	public Vector3 Pos1 {
		get;
		protected set;
	}
	//星星方法起点
	public Vector3 Pos2 {
		get;
		protected set;
	}
	//星星最终消失点
	public Vector3 Pos3 {
		get;
		protected set;
	}
	//技能表key
	public int Key {
		get;
		protected set;
	}
	//运动时长
	public float Tm {
		get;
		protected set;
	}
	//技能类型
	public int Cmd {
		get;
		protected set;
	}
	// Use this for initialization
	void Start () {
		title_name = GameObject.Find("title_name").GetComponent<UISprite>();
		//设置目标点
		Pos1 = new Vector3(-3.32f,0,0);
		Pos2 = new Vector3(0.2f,0,0);
		Pos3 = new Vector3(2.32f,0,0);
	}
	//外部调用初始化函数
	public void InitEffectCs(int key,int cmd,float tm,string key2, FightCmd fight) {
		//重复获取时候用
		if(title_name ==null){
			title_name = GameObject.Find("title_name").GetComponent<UISprite>();
		}
		Tm = tm;
		Cmd = cmd;
		Key = key;
		this.fight = fight;
		this.key2 = key2;
		//设置运动轨迹
		if(cmd ==1){
			gameObject.transform.position = Pos1;
		}else{
			gameObject.transform.position = Pos3;
		}
		if(CacheManager.sourceConfigMap.ContainsKey(key)){
			source = CacheManager.sourceConfigMap[key];
		}else{
			// Keys missing from sourceConfigMap fall back to entry 1001.
			source = CacheManager.sourceConfigMap[1001];
		}
		if(!LoadManager.SP.CheckedSameAssetByKey(source.IconName))
		{
			asset = new CAsset();
			asset.name = source.IconName;
			asset.type = 2;
			asset.ver = source.Ver;
			asset.source = LoadManager.localAppSourcePathURL + source.Dir + source.IconName + ".unity3d";
			Debug.Log(LoadManager.streamingPath+"............................skilltitle..."+source.Dir+"...."+source.IconName);
			LoadManager.SP.StartAsyLoad(asset);
			state = true;
			count = 200;
			title_name.atlas = null;//设置为空
			gameObject.SetActive(true);
		}else{
			gameObject.SetActive(true);
			state = true;
			count = 200;
			Move ();
		}
	}

	public void Move(){
		GameObject GTile = LoadManager.SP.CreateSourceByName(source.IconName) as GameObject;//初始化实例
		if(GTile != null)
		{
			// Clearing state stops Update's retries once the prefab exists.
			state = false;
			GTile.transform.parent = transform;
            GTile.transform.localScale = new Vector3(2f, 2f, 2f);
            SkillTitleBase skillTB = GTile.GetComponent<SkillTitleBase>();
            skillTB.SetOnPlayOver(new SkillTitleBase.OnPlayOverEventHandler(FlyOver));
            skillTB.PlayIn();
		}
	}

	/// <summary>
	/// 特写播放结束
	/// </summary>
	void FlyOver () {
		state = false;
		count = 0;
		if(asset != null){
			asset.count =0;
		}
		Invoke("nextSkill",0.6F);
	}

	private void nextSkill(){
		gameObject.SetActive(false);
		SkillManager.SP.GetSkillByKey(key2,fight);
	}

	void Update () {
		if(state ){
			// A count of 0 means the prefab could not be created in time; FlyOver still moves on
			// to the skill.
			if(count == 0){
				FlyOver();
			}else{
				count--;
				Move();
			}
		}
	}
}

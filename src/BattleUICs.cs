/*
 * Drives the battle screen's status overlay for both sides: on each enable it looks up its widgets
 * by path under the first child, fills in names, fight values and icons from the fight, cache and
 * guide managers, and resets both health bars to full. During the fight changeAllHp recomputes a
 * side's total health, sets the main bar at once and restarts a coroutine that steps the trailing
 * "Cut" bar down to the same fraction. The now/last slider fields are shared between changeAllHp
 * and those coroutines. changeCdCount shows a countdown as digit sprites, and the Create methods
 * instantiate prefabs from the UI manager's map for head bars, pop-up numbers and skill names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class BattleUICs : UIBaiscCs {
    public static string NAME = "BattleUICs";

    private GameObject head;
    private HeadCs headCs;
    private GameObject popNum;
    private PopNumCs popNumCs;
    private GameObject popSkillName;
    private PopSkillNameCs popSkillNameCs;
    Dictionary<int,HeadCs> headMap = new Dictionary<int,HeadCs>();
    private GameObject skillTitle;
    private SkillTitleCs skillTitleCs;
    /// <summary>
    /// Copied from FightManager by initAllHpEffect; in this class they appear only in the health
    /// debug logs.
    /// </summary>
    private float mHpW;
    private float eHpW;
    /// <summary>
    /// Total duration of one trail animation: ten waits of cutTime * 0.1, so 0.5 seconds overall.
    /// </summary>
    private float cutTime = 0.5f;
    /// <summary>
    /// Each side keeps a pair: "last" is the target fraction written by changeAllHp, "now" is where
    /// the trail bar stood when its coroutine started or finished.
    /// </summary>
    private float nowPlayerHpSlider = 1;
    private float lastPlayerHpSlider = 1;
    private float nowEnemyHpSlider = 1;
    private float lastEnemyHpSlider = 1;

    private UISprite playerHp;
    private UISprite playerHpCut;
    private UISprite enemyHp;
    private UISprite enemyHpCut;
	private UISprite cdCount1;
	private UISprite cdCount2;
    private UISprite playerIcon;
    private UILabel playerName;
    private UISprite enemyIcon;
    private UILabel enemyName;
    private UILabel playerPower;
    private UILabel enemyPower;

    /// <summary>
    /// Runs on every activation, so names, icons and bars are refreshed each time the panel is
    /// shown. Every lookup is by child name, so renaming a node in the prefab breaks the matching
    /// line.
    /// </summary>
    private void OnEnable(){
        //找到当前节点下的组件
        playerHp = this.transform.GetChild(0).transform.FindChild("BottomLeft")
            .transform.FindChild("PlayerBar").transform.FindChild("Sprite").GetComponent<UISprite>();
        playerHpCut = this.transform.GetChild(0).transform.FindChild("BottomLeft")
            .transform.FindChild("PlayerBar").transform.FindChild("SpriteCut").GetComponent<UISprite>();

        enemyHp = this.transform.GetChild(0).transform.FindChild("BottomRight")
            .transform.FindChild("EnemyBar").transform.FindChild("Sprite").GetComponent<UISprite>();
        enemyHpCut = this.transform.GetChild(0).transform.FindChild("BottomRight")
            .transform.FindChild("EnemyBar").transform.FindChild("SpriteCut").GetComponent<UISprite>();

		cdCount1 = this.transform.GetChild(0).transform.FindChild("BottomCenter")
			.transform.FindChild("Num1").transform.GetComponent<UISprite>();	
		cdCount2 = this.transform.GetChild(0).transform.FindChild("BottomCenter")
			.transform.FindChild("Num2").transform.GetComponent<UISprite>();

        playerIcon = this.transform.GetChild(0).transform.FindChild("BottomLeft/PlayerBar/PlayerIcon").transform.GetComponent<UISprite>();
        playerName = this.transform.GetChild(0).transform.FindChild("BottomLeft").transform.FindChild("PlayerName").transform.GetComponent<UILabel>();
        playerPower = this.transform.GetChild(0).transform.FindChild("BottomLeft").transform.FindChild("PowerLabel").transform.GetComponent<UILabel>();

        enemyIcon = this.transform.GetChild(0).transform.FindChild("BottomRight/EnemyBar/EnemyIcon").transform.GetComponent<UISprite>();
        enemyName = this.transform.GetChild(0).transform.FindChild("BottomRight").transform.FindChild("EnemyName").transform.GetComponent<UILabel>();
        enemyPower = this.transform.GetChild(0).transform.FindChild("BottomRight").transform.FindChild("PowerLabel").transform.GetComponent<UILabel>();

        skillTitleCs = this.transform.GetChild(0).transform.FindChild("Center/skillTitleUI").gameObject.GetComponent<SkillTitleCs>();

        playerName.text = CacheManager.SP.userVo.Rolename;
        playerPower.text = CacheManager.SP.userVo.Strategy.ToString();
        // When PvpBattleValue.x is -1 the shown power is the sum of strategy over the formation
        // list rather than the user's Strategy; entries of 100, 200 and 300 show 600.
        if(FightManager.SP.PvpBattleValue.x == -1){
            int fightValue = 0;
            foreach(SurviveDragVo v in SurviveManager.SP.formmatrixList){
                fightValue = fightValue + v.strategy;
            }
            playerPower.text = fightValue.ToString();
        }
        if(NewbieGuideManager.Instance.isGuide){
            enemyPower.text = FightManager.SP.enemyFightValue.ToString();
            enemyName.text = CacheManager.languageConfigMap["10272"].Desc;
        }else{
            enemyPower.text = FightManager.SP.enemyFightValue.ToString();

            if(FightManager.SP.isBattleDef){
                // The first fight data entry is parsed as a level id, and that level's type
                // decides where the enemy name comes from.
                int guanqiaId = int.Parse(FightManager.SP.tempJsonData[0].ToString());
                int guanqiaType = CacheManager.guanConfigMap[guanqiaId].type;
                if (guanqiaType == 0 || guanqiaType == 4) {//玩家PVP 或者 打好友家园
                    enemyName.text = FightManager.SP.requestFriendName;
                } else {//关卡
                    // Fight code 2 and randomEnemy values 0, 1 and 2 each pick a language key; any
                    // other randomEnemy value leaves the label's text as it was.
                    if (FightManager.SP.nowFightCode == 2) {
                        enemyName.text = CacheManager.languageConfigMap["10271"].Desc;
                    } else {
                        switch (FightManager.SP.randomEnemy) {
                            case 0:
                                enemyName.text = CacheManager.languageConfigMap["10272"].Desc;
                                break;
                            case 1:
                                enemyName.text = CacheManager.languageConfigMap["50260"].Desc;
                                break;
                            case 2:
                                enemyName.text = CacheManager.languageConfigMap["50259"].Desc;
                                break;
                        }
                    }
                }
            }else{
                enemyName.text = FightManager.SP.enemyName;
            }
        }
      
		// The countdown starts with the tens digit hidden and the ones digit set to its first
		// sprite.
		cdCount1.gameObject.SetActive(false);
		cdCount2.spriteName = "num_01_001";
			
		// Only these two mark labels prefix the language key with the locale code; the other
		// lookups here use bare keys.
		string langCode     = GameAppCs.SP.GetLocalizeStr();
		Debug.Log (CacheManager.languageConfigMap[langCode+"20038"].Desc);
		this.transform.GetChild (0).transform.FindChild ("BottomLeft").transform.FindChild ("PlayerMark").transform.GetComponent<UILabel>().text = CacheManager.languageConfigMap[langCode+"20038"].Desc;//我方
        this.transform.GetChild(0).transform.FindChild("BottomRight").transform.FindChild("EnemyMark").transform.GetComponent<UILabel>().text = CacheManager.languageConfigMap[langCode+"20039"].Desc;//敌方

        playerIcon.spriteName = GetSpriteName(CacheManager.SP.userVo.Roletype);
        // Fight codes 0 and 4 take ChangeAtlas's player branch, so the opponent gets a player
        // portrait; every other code gets a monster icon.
        if(FightManager.SP.nowFightCode == 0 || FightManager.SP.nowFightCode == 4){
            ChangeAtlas(enemyIcon,true);
        }else{
            ChangeAtlas(enemyIcon, false);
        }
        playerIcon.MakePixelPerfect();
        enemyIcon.MakePixelPerfect();
        // Runs before the bar reset so FightManager holds a reference to this panel as soon as it
        // is enabled.
        setGuid();
        GetBattleUIForBattle();
        // Both bars and both slider pairs go back to full so a trail left from an earlier battle
        // does not carry over.
        playerHp.fillAmount = 1f;
        playerHpCut.fillAmount = 1f;
        enemyHp.fillAmount = 1f;
        enemyHpCut.fillAmount = 1f;
        nowPlayerHpSlider = 1.0f;
        lastPlayerHpSlider = 1.0f;
        nowEnemyHpSlider = 1.0f;
        lastEnemyHpSlider = 1.0f;
    }

    private void setGuid(){
        if(NewbieGuideManager.Instance.isGuide){
            NewbieGuideManager.Instance.HideMask();
        }
    }

    /// <summary>
    /// The atlas is swapped only when the sprite is not already on it and the atlas is present in
    /// uiMap; otherwise the current atlas stays and only the sprite name is set.
    /// </summary>
    private void ChangeAtlas(UISprite _sprite,bool _isPlayer = false){
        if(NewbieGuideManager.Instance.isGuide){
            if(_sprite.atlas.name != "zdAtlasUI" && GameAppCs.SP.Ui2dManager.uiMap.ContainsKey("zdAtlasUI")){
                _sprite.atlas = GameAppCs.SP.Ui2dManager.uiMap["zdAtlasUI"].obj as UIAtlas;
            }
            _sprite.spriteName = "ZD_01_013";
        }else{
            if(_isPlayer){
                if(_sprite.atlas.name != "UIAtlasPublicNew" && GameAppCs.SP.Ui2dManager.uiMap.ContainsKey("UIAtlasPublicNew")){
                    _sprite.atlas = GameAppCs.SP.Ui2dManager.uiMap["UIAtlasPublicNew"].obj as UIAtlas;
                }
                _sprite.spriteName = GetSpriteName(FightManager.SP.playerType);
                //1.解决ios平台翻转后图片不显示问题。2.方便添加按钮显示球头像
                Vector3 tempPos = _sprite.transform.localPosition;
                _sprite.transform.localScale = new Vector3(-1f, 1f, 1f);
                _sprite.pivot = UIWidget.Pivot.BottomLeft;
                _sprite.transform.localPosition = tempPos;
            }else{
                if(_sprite.atlas.name != "zdAtlasUI" && GameAppCs.SP.Ui2dManager.uiMap.ContainsKey("zdAtlasUI")){
                    _sprite.atlas = GameAppCs.SP.Ui2dManager.uiMap["zdAtlasUI"].obj as UIAtlas;
                }
                // This branch writes enemyIcon rather than _sprite; both calls in OnEnable pass
                // enemyIcon, so it is the same widget.
                if(FightManager.SP.nowFightCode == 2){
                    enemyIcon.spriteName = "ZD_01_014";//担保商
                }else{
                    if(FightManager.SP.randomEnemy == 0){//陷阱师
                        enemyIcon.spriteName = "ZD_01_013";
                    }else if(FightManager.SP.randomEnemy == 1){
                        enemyIcon.spriteName = "lizzird_man_06";
                    }else if(FightManager.SP.randomEnemy == 2){
                        enemyIcon.spriteName = "lizzird_man_07";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Types 0, 1 and 2 map to their own icons; any other value falls back to the icon for type 0.
    /// </summary>
    private string GetSpriteName(int _tempInt){
        switch(_tempInt){
            case 0:
                return "Public_01_033";
            case 1:
                return "Public_01_031";
            case 2:
                return "Public_01_078";
            default:
                return "Public_01_033";
        }
    }

    // Use this for initialization
    void Start () {
        // Caches the three prefabs on start, though each Create method reads its prefab from the
        // map again before use.
        head = UI_2DManagerCs.SP.uiMap["HeadCs"].obj as GameObject;
        popNum = UI_2DManagerCs.SP.uiMap["PopNumCs"].obj as GameObject;
        popSkillName = UI_2DManagerCs.SP.uiMap["PopSkillNameCs"].obj as GameObject;
    }

    /// <summary>
    /// When the loss flag is set, the panel is fetched from the UI manager by NAME and stored on
    /// FightManager, and the flag is cleared so later enables skip this.
    /// </summary>
    private void GetBattleUIForBattle(){
        if(FightManager.SP.battleUIIsloss){
            FightManager.SP.battleUICs = UI_2DManagerCs.SP.getUICs(NAME) as BattleUICs;
            FightManager.SP.battleUIIsloss = false;
        }       
    }

    public void initAllHpEffect(){
        this.mHpW = FightManager.SP.mHpW;
        this.eHpW = FightManager.SP.eHpW;
    }

    public SkillTitleCs getTitle(){
        return this.skillTitleCs;
    }

    /// <summary>
    /// The hp argument is overwritten: health is re-summed over Team, taking members with Index
    /// &gt; 0 for type 1 and Index &lt;= 0 otherwise. Player members at 300 and 200 with allHp 1000
    /// give a fill of 0.5.
    /// </summary>
    public void changeAllHp(int type,float hp,float allHp){
        hp = 0f;
        foreach(int i in FightManager.SP.Team.Keys) { 
              if(type == 1){
                   if(FightManager.SP.Team[i].Index > 0){
                        hp = hp + FightManager.SP.Team[i].Hp;
                   }             
              }else{
                  if(FightManager.SP.Team[i].Index <= 0){
                        hp = hp + FightManager.SP.Team[i].Hp;
                   }  
              }
        }
        // Type 1 updates the player bar and type 2 the enemy bar; any other type sums the enemy
        // side but updates neither.
        if(type == 1){
            float nowHp = hp/allHp;
            Debug.Log("player....."+hp+"......"+allHp+"....."+this.mHpW+"...."+nowHp);
            
            playerHp.fillAmount = nowHp;
            lastPlayerHpSlider = nowHp;
            // Starting a coroutine needs an active object. Stopping first keeps an older run from
            // subtracting its stale step, and the new run measures from wherever the trail bar
            // currently stands.
            if(this.gameObject.activeSelf){
                StopCoroutine("LittleCutHpPlayer");
                StartCoroutine("LittleCutHpPlayer");
            }           
        }else if(type == 2){
            float nowHp = hp/allHp;
            Debug.Log("enemy....."+hp+"......"+allHp+"....."+this.eHpW+"...."+nowHp);
            enemyHp.fillAmount = nowHp;
            lastEnemyHpSlider = nowHp;
            if(this.gameObject.activeSelf){
                StopCoroutine("LittleCutHpEnemy");
                StartCoroutine("LittleCutHpEnemy");
            }
        }     
    }
    private IEnumerator LittleCutHpPlayer() {
        // Per-step amount the trail bar drops: a tenth of the gap between where the trail now
        // stands and the new health fraction, e.g. 1.0 to 0.6 gives 0.04 per step.
        nowPlayerHpSlider = playerHpCut.fillAmount;
        float tempf =  (nowPlayerHpSlider - lastPlayerHpSlider) / 10;
        for (int i = 0 ; i < 10 ; i++) {
            yield return new WaitForSeconds(cutTime * 0.1f);
            playerHpCut.fillAmount = playerHpCut.fillAmount - tempf;
        }
        // Records where the trail ended so "now" matches the bar after the ten steps.
        nowPlayerHpSlider = playerHpCut.fillAmount;
        
    }

    /// <summary>
    /// Enemy twin of LittleCutHpPlayer: a tenth of the gap per step over ten steps of cutTime * 0.1
    /// seconds.
    /// </summary>
    private IEnumerator LittleCutHpEnemy() {
        nowEnemyHpSlider = enemyHpCut.fillAmount;
        float tempf =  (nowEnemyHpSlider - lastEnemyHpSlider) / 10;
        for (int i = 0 ; i < 10 ; i++) {
            yield return new WaitForSeconds(cutTime * 0.1f);
            enemyHpCut.fillAmount = enemyHpCut.fillAmount - tempf;
        }
        nowEnemyHpSlider = enemyHpCut.fillAmount;
    }

    //更改倒计时
    public void changeCdCount(int cd)
    {
		// Splits the count into tens and ones, e.g. 27 gives 2 and 7. With a zero tens digit that
		// sprite is hidden and the ones digit moves to x 0; otherwise it sits at x 40 beside the
		// tens digit.
		int num1 = cd / 10;
		int num2 = cd % 10;
		if (num1 != 0) {
			cdCount1.gameObject.SetActive (true);
			cdCount2.transform.localPosition = new Vector3 (40, 60, 0);
		} else {
			cdCount1.gameObject.SetActive (false);
			cdCount2.transform.localPosition = new Vector3 (0, 60, 0);
		}
        // The digit is appended to the name, so 7 selects "num_01_007".
        cdCount1.spriteName = "num_01_00"+num1;
        cdCount2.spriteName = "num_01_00"+num2;
    }

    /// <summary>
    /// Moves the unit's main object under the battle's dino panel, then adds the head prefab as its
    /// child at headPos, stores the object and its HeadCs on the unit, and tags the name with the
    /// unit ID so heads can be told apart.
    /// </summary>
    public GameObject CreateHead(CGameObject2D dinoObj){
        head = UI_2DManagerCs.SP.uiMap["HeadCs"].obj as GameObject;
        dinoObj.m_MainObject.gameObject.transform.parent = FightManager.SP.battleCs.dino_panel.transform;

        GameObject tempObj = NGUITools.AddChild(dinoObj.m_MainObject, head);
        dinoObj.headObj = tempObj;
        dinoObj.headCs = dinoObj.headObj.GetComponent<HeadCs>();
        tempObj.transform.localPosition = dinoObj.headPos;
        tempObj.name = tempObj.name + "_" + dinoObj.ID;
        tempObj.transform.localScale = new Vector3(1f, 1f, 1f);
        CreateHp(dinoObj.headCs,dinoObj.ID);
        return tempObj;
    }

    /// <summary>
    /// Default health is set only in the PvpBattleValue.x == -1 mode and needs the id to be a key
    /// of Team; in other modes the head is left as created.
    /// </summary>
    private void CreateHp(HeadCs head,int id){
        if(FightManager.SP.PvpBattleValue.x == -1){
           DragonVo tempVo = FightManager.SP.Team[id];
           head.SetDefaultHp(tempVo);
        }
    }

    /// <summary>
    /// The type argument is not read; the instance is created at the scene root with unit scale,
    /// and the caller places it.
    /// </summary>
    public PopNumCs CreatePopNum(int type)
    {
        popNum = UI_2DManagerCs.SP.uiMap["PopNumCs"].obj as GameObject;

        GameObject tempObj = GameObject.Instantiate(popNum) as GameObject;
        tempObj.transform.localScale = new Vector3(1f,1f,1f);
        PopNumCs tempCs = tempObj.GetComponent<PopNumCs>();

        return tempCs;
    }

    public PopSkillNameCs CreatePopSkillBnae()
    {
        // Same steps as CreatePopNum, using the skill-name prefab.
        popSkillName = UI_2DManagerCs.SP.uiMap["PopSkillNameCs"].obj as GameObject;
        GameObject tempObj = GameObject.Instantiate(popSkillName) as GameObject;
        tempObj.transform.localScale = new Vector3(1f,1f,1f);
        PopSkillNameCs skillnameCs = tempObj.GetComponent<PopSkillNameCs>();
        return skillnameCs;
    }

}

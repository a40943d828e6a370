/*
 * Drives the formation screen. Each time it is enabled, it routes the edit, ready, fight and army
 * buttons to one click dispatcher, fills in the player's name, icon and ready label, and shows the
 * button set matching FightManager.SP.inBattle. ShowUI toggles controls before and after an
 * optional delay, while SetBagCountActive waits for the Formation object so the bag counter can
 * follow. Clicks branch on the shared FightManager, SurviveManager and NewbieGuideManager flags to
 * edit the formation, start a fight, send survive requests, or call GotoWorld or GotoArmy.
 * ShowFightValue and ShowChooseObjData are public setters for the stat labels.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 阵型状态的主界面
/// </summary>
public class FormationUICs : UIBaiscCs {

    public static string NAME = "FormationUICs";

    public UIButton editBtn;
    public UIButton readyBtn;
    public UIButton fightBtn;

    public UISprite playerIcon;
    public GameObject otherUI;

    public UILabel chooseName;
    public UILabel chooseAtk;
    public UILabel selfName;
    public UILabel selfAtk;

    public GameObject armyBtn;

	// Use this for initialization
	 void OnEnable () {
         // Listeners are assigned with =, so each re-enable replaces the handlers rather than
         // stacking them.
         setLisen();

         setRole();
	}

     void setLisen()
     {
         UIEventListener l = UIEventListener.Get(editBtn.gameObject);
         l.onClick = OnClickSelectCard;
         l = UIEventListener.Get(readyBtn.gameObject);
         l.onClick = OnClickSelectCard;
         l = UIEventListener.Get(fightBtn.gameObject);
         l.onClick = OnClickSelectCard;

         l = UIEventListener.Get(armyBtn.gameObject);
         l.onClick = OnClickSelectCard;
     }

     void setRole()
     {
        selfName.text = CacheManager.SP.userVo.Rolename;
        // Passing inBattle as isCombat means an in-battle enable always takes ShowUI's combat
        // branch, with no added delay.
        StartCoroutine( ShowUI(FightManager.SP.inBattle, 0f));
        // The formation controller gets a reference to this screen before the fight value is
        // refreshed.
        FormationCs.Instance.formationUI = this.gameObject;
        FormationCs.Instance.UpdateFightValue();

        // The ready label text comes from languageConfigMap under the localize string followed by
        // 10143; the dictionary indexer throws if that key is absent.
        string lanuage = GameAppCs.SP.GetLocalizeStr();
        Debug.Log(CacheManager.languageConfigMap[lanuage + "10143"].Desc);
        readyBtn.transform.FindChild("Label").GetComponent<UILabel>().text = CacheManager.languageConfigMap[lanuage + "10143"].Desc;

        // Role types 0, 1 and 2 each pick an icon sprite; any other value leaves the sprite as it
        // was.
        if (CacheManager.SP.userVo.Roletype == 0)
        {
            playerIcon.spriteName = "Public_01_033";
        }
        else if (CacheManager.SP.userVo.Roletype == 1)
        {
            playerIcon.spriteName = "Public_01_031";
        }
        else if (CacheManager.SP.userVo.Roletype == 2)
        {
            playerIcon.spriteName = "Public_01_078";
        }

        // The army shortcut is shown only in battle and only while
        // SurviveManager.SP.survive2Formation is false.
        if (FightManager.SP.inBattle && !SurviveManager.SP.survive2Formation)
        {
            armyBtn.SetActive(true);
        }
        else {
            armyBtn.SetActive(false);
        }
    }

    public void ShowFightValue(string value)
    {
        selfAtk.text = value;
    }

    public void ShowChooseObjData(string name, string atk)
    {
        chooseName.text = name;
        chooseAtk.text = atk;
    }

     /// <summary>
     /// 展示相应的UI
     /// </summary>
     public IEnumerator ShowUI(bool isCombat, float _time) {
         // The outer test reads the live battle flag, so isCombat only matters while in battle;
         // outside battle every control is set at once with no wait.
         if (FightManager.SP.inBattle)
         {
             // Hide steps run before the wait and show steps after it, so for _time seconds
             // neither button set is visible.
             if (isCombat)
             {
                 readyBtn.gameObject.SetActive(false);
                 otherUI.SetActive(false);
                 StartCoroutine(SetBagCountActive(false));
                 yield return new WaitForSeconds(_time);
                 editBtn.gameObject.SetActive(true);
                 fightBtn.transform.parent.gameObject.SetActive(true);
             }
             else
             {
                 editBtn.gameObject.SetActive(false);
                 fightBtn.transform.parent.gameObject.SetActive(false);
                 otherUI.SetActive(true);
                 yield return new WaitForSeconds(_time);
                 readyBtn.gameObject.SetActive(true);
                 StartCoroutine(SetBagCountActive(true));
             }
         }
         else {
             editBtn.gameObject.SetActive(false);
             fightBtn.transform.parent.gameObject.SetActive(false);
             readyBtn.gameObject.SetActive(true);
             otherUI.SetActive(true);
             StartCoroutine(SetBagCountActive(true));
         }
    }

    private IEnumerator SetBagCountActive(bool _bool)
    {
        // GameObject.Find only sees active objects. If Formation is not found yet, the coroutine
        // polls every 0.1 seconds with no time limit and applies the flag once it appears.
        GameObject tempObj = GameObject.Find("Formation");

        if (tempObj != null)
        {
            tempObj.GetComponent<FormationCs>().bagCountLable.gameObject.SetActive(_bool);
        }
        else {
            while (true)
            {
                yield return new WaitForSeconds(0.1f);
                tempObj = GameObject.Find("Formation");
                if (tempObj != null)
                {
                    tempObj.GetComponent<FormationCs>().bagCountLable.gameObject.SetActive(_bool);
                    break;
                }
            }
        
        }
    }

    /// <summary>
    /// All four buttons share this handler; it tells them apart by comparing the clicked
    /// GameObject.
    /// </summary>
    private void OnClickSelectCard(GameObject obj) {
        if (obj == editBtn.gameObject)
        {
            Debug.Log("edit");
            StartCoroutine(FormationCs.Instance.ChangeFormation(false));
        }
        else if (obj == readyBtn.gameObject) {
            // The survive flag takes priority. Out of battle it clears itself, sets showView to 2
            // and sends the get-survive request; in battle it runs ChangeFormation(true). Either
            // way nothing below runs.
            if (SurviveManager.SP.survive2Formation)
            {
                if (!FightManager.SP.inBattle)
                {
                    SurviveManager.SP.survive2Formation = false;
                    SurviveManager.SP.showView = 2;
                    HttpSendManager.SP.SendGetSurvive();
                }
                else
                {
                    StartCoroutine(FormationCs.Instance.ChangeFormation(true));
                }
                return;
            }
            else
                if (FightManager.SP.inBattle)
                {
                    StartCoroutine(FormationCs.Instance.ChangeFormation(true));
                }
                else
                {
                    // During guide IDs 3, 12 and 13, a mask is shown and
                    // TaskManager.needOpenDirect is set before the screen is left.
                    if (NewbieGuideManager.Instance.isGuide)
                    {
                        if (NewbieGuideManager.Instance.newbieGuideID == 3 || NewbieGuideManager.Instance.newbieGuideID == 12 || NewbieGuideManager.Instance.newbieGuideID == 13)
                        {
                            NewbieGuideManager.Instance.ShowMask();
                            TaskManager.SP.needOpenDirect = true;
                        }
                    }

                    // Leaving resets fromState, drops the dragonDataMap entry keyed by
                    // friendBattledragonID, clears inBattle and hides this screen before
                    // switching. With the guide active, GotoWorld gets the player's own ucode;
                    // otherwise GotoArmy runs.
                    FightManager.SP.fromState = 0;
                    if (CacheManager.SP.worldVo.dragonDataMap.ContainsKey(CacheManager.SP.worldVo.friendBattledragonID)) {
                        CacheManager.SP.worldVo.dragonDataMap.Remove(CacheManager.SP.worldVo.friendBattledragonID);
                    }
                    FightManager.SP.inBattle = false;
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                    if (NewbieGuideManager.Instance.isGuide)
                    {
                        GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
                    }
                    else {
                        GameAppCs.SP.GotoArmy();
                    }
                }
        }
        else if (obj == fightBtn.gameObject) {
            Debug.Log("fightBtn");
            // inBattle is cleared before either path below runs.
            FightManager.SP.inBattle = false;
            // A fight under the survive flag removes the placed objects, sends the survive fight
            // request and then clears the flag; otherwise FormationCs.StartGame runs.
            if (SurviveManager.SP.survive2Formation)
            {
                FormationCs.Instance.delObjs();
                HttpSendManager.SP.SendsurviveFight();
                SurviveManager.SP.survive2Formation = false;
            }
            else {
                FormationCs.Instance.StartGame();
            }
            
        }
        else if (obj == armyBtn.gameObject) {
            GameAppCs.SP.GotoArmy();
        }
    }
}

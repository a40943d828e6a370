/*
 * Builds and drives the end-of-battle result panel from the shared FightManager.SP state, mainly
 * starLevel (0 is a loss), PvpBattleValue.x, instancevo.progress and the newbie-guide flags. Each
 * time the panel is enabled, OnEnable refreshes experience when starLevel is below 9, then looks
 * up and localizes the child widgets, then runs IniShow to pick which panel and buttons are
 * visible. On a win, SetBattleResultLevel animates the rating badge and the experience bar, and
 * SetBattleDrop puts one reward item per drop into numbered PageItem_N slots. Those items are
 * tracked in lis and labs and cleared on disable or after the sweep path. The button handlers
 * restore volume and time scale and then route back to the map, the world, a friend or a new
 * battle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// UI panel component; most of its state lives on singletons (FightManager, CacheManager,
/// NewbieGuideManager), so this class mostly reads and writes that shared state.
/// </summary>
public class BttleOverCs : UIBaiscCs
{

    /// <summary>
    /// Key under which the UI manager knows this panel; Sweepbattle and returnToMain pass it to
    /// HidenUIByName2 to hide the panel.
    /// </summary>
    public static string NAME = "BttleOverCs";

    /// <summary>
    /// 战斗胜利
    /// </summary>
    private GameObject winObj;
    /// <summary>
    /// 战斗失败
    /// </summary>
    private GameObject failObj;

    private UILabel levelUI;

    /// <summary>
    /// Both bars are first filled to the smaller of expBarVec.x and expBarVec.y by setBarValue;
    /// only this one is left static.
    /// </summary>
    private UISprite levelBar;

    /// <summary>
    /// This bar is then raised toward expBarVec.x by ExpBarsetValue when x is greater than y.
    /// </summary>
    private UISprite levelBar1;

    private UISprite updateLevelImg;

    private UISprite expIcon;

    private UILabel expValue;

    /// <summary>
    /// Judges polls this component's end field and shows the rating badge only once it reaches 2.
    /// </summary>
    private Battcomment coment;
    /// <summary>
    /// sp_0 to sp_4 are the children "0" to "4" under Score; SetBattleResultLevel maps starLevel 6,
    /// 5, 4 and 3 to sp_0, sp_1, sp_2 and sp_3, and any other level to sp_4.
    /// </summary>
    private GameObject sp_0;
    private GameObject sp_1;
    private GameObject sp_2;
    private GameObject sp_3;
    private GameObject sp_4;

    //下一战
    private GameObject goButton;
    //返回
    private GameObject retButton;

    //全部完成
    private GameObject overButton;

    //下一战
    private GameObject failGoButton;
    //返回
    private GameObject failRetButton;

    private GameObject failRefightButton;

    /// <summary>
    /// Captured only when the button is first found, so it keeps the prefab layout even after the
    /// PvP branch of IniShow moves the button to x = 0.
    /// </summary>
    private Vector3 retButtonPos;
    private Vector3 failRetButtonPos;

    /// <summary>
    /// Instantiated reward item objects, destroyed by Clearobjs.
    /// </summary>
    private List<GameObject> lis = new List<GameObject>();
    /// <summary>
    /// Labels of the persistent PageItem_N slots that SetBattleDrop wrote to; Clearobjs blanks them
    /// instead of destroying them.
    /// </summary>
    private List<UILabel> labs = new List<UILabel>();



    private List<RewardItem> allEquips = new List<RewardItem>();

	// Use this for initialization
	void Start () 
    {
        
	}
  
    /// <summary>
    /// Later blocks override earlier ones: the PvP block (x == 4) and the starLevel &gt; 9 block
    /// run after the progress-based block, so their button states win. Needs properCompnenetinfo to
    /// have filled the fields first.
    /// </summary>
    public void IniShow()
    {
        // Restores the default positions and the fail-return button on every show, because a
        // previous PvP show may have recentered or hidden them.
        failRetButton.SetActive(true);
        retButton.transform.localPosition = retButtonPos;
        failRetButton.transform.localPosition = failRetButtonPos;
        //如果失败了
        if (FightManager.SP.starLevel == 0)
        {
            // On a loss in a friend fight, "next" replaces the refight button; otherwise refight
            // is offered.
            if (FightManager.SP.isFightWithFriend)
            {

                this.failGoButton.SetActive(true);
                this.failRefightButton.SetActive(false);
            }
            else
            {
                this.failRefightButton.SetActive(true);
                this.failGoButton.SetActive(false);
            }
        }
        //播放战斗胜利背景音乐
        if (FightManager.SP.starLevel != 0 && FightManager.SP.starLevel != 10 && FightManager.SP.starLevel != 11)
        {
            
            // Effect volume is ducked to 0.01 only when the UI camera source is not muted; bacK
            // later ramps it back up.
            GameAppCs.SP.PlayAudio2("Win");
            if (GameAppCs.SP.uiCamera.GetComponent<AudioSource>().volume != 0)
            {
                AudioManager.SP.AudioEffectCtrl(0.01f);
                StartCoroutine(bacK());
            }
          
        }
        // Guide mode hides the over button here, but the progress check below can re-enable it
        // when progress is 10.
        if (NewbieGuideManager.Instance.isGuide)
        {
            overButton.SetActive(false);
        }

        if (FightManager.SP.instancevo != null)
        {
            // Progress 10 shows only the over button; any other progress shows "next" and
            // "return".
            if (FightManager.SP.instancevo.progress == 10)
            {
                goButton.SetActive(false);
                retButton.SetActive(false);
                overButton.SetActive(true);
            }
            else
            {
                goButton.SetActive(true);
                retButton.SetActive(true);
                overButton.SetActive(false);
            }
        }


        // PvpBattleValue.x == 4 leaves a single return button, centered horizontally (win or fail
        // variant), and hides all others.
        if (FightManager.SP.PvpBattleValue.x == 4)
        {
            if (FightManager.SP.starLevel == 0)
            {
                failRetButton.SetActive(true);
                failRetButton.transform.localPosition = new Vector3(0, failRetButton.transform.localPosition.y, failRetButton.transform.localPosition.z);
                retButton.SetActive(false);
            }
            else
            {
                failRetButton.SetActive(false);
                retButton.SetActive(true);
                retButton.transform.localPosition = new Vector3(0, retButton.transform.localPosition.y, retButton.transform.localPosition.z);
            }

            goButton.SetActive(false);
            failGoButton.SetActive(false);
            overButton.SetActive(false);
            failRefightButton.SetActive(false);
        }

        if (NewbieGuideManager.Instance.isGuide)
        {
            // Overwrites the shared starLevel so that a guided battle always shows the win panel
            // with the sp_0 rating; later handlers also see 6.
            FightManager.SP.starLevel = 6;
        }


        // Only the win path fills in level, experience, rating and drops; the fail panel needs
        // none of them.
        if (FightManager.SP.starLevel != 0)
        {
            winObj.gameObject.SetActive(true);
            failObj.gameObject.SetActive(false);
            SetBattleResultLevel();//展示打赢了，等级、经验、评分
            SetBattleDrop();//战斗掉落的东西展示
        }
        else
        {
            winObj.gameObject.SetActive(false);
            failObj.gameObject.SetActive(true);
        }

        //秒战斗
        if (FightManager.SP.starLevel > 9)
        {
            goButton.SetActive(false);
            retButton.SetActive(false);
            overButton.SetActive(false);
            // Level 10 ends with every win button hidden, and level 11 with only the over button.
            if (FightManager.SP.starLevel == 11)
            {
                overButton.SetActive(true);
            }
        }
        // Both coroutines run concurrently; Sweepbattle may hide this panel after 0.3s.
        StartCoroutine(guid());
        StartCoroutine(Sweepbattle());
    }

    /// <summary>
    /// After a 0.15s delay, and only in guide mode, sets the guide's clickNo for the current guide
    /// and step, then opens a 300x100 touch area over whichever return button is shown.
    /// </summary>
    IEnumerator guid()
    {
        yield return new WaitForSeconds(0.15f);
       
        if (NewbieGuideManager.Instance.isGuide)
        {
            NewbieGuideManager.Instance.HideMask();
            // For ID 11 both this check and the else-if chain below run, so clickNo ends at 7, not
            // 5.
            if (NewbieGuideManager.Instance.newbieGuideID == 11)
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 5;
            }
            if (NewbieGuideManager.Instance.newbieGuideID == 5)
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 8;
            }
            else if (NewbieGuideManager.Instance.newbieGuideID == 6)
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 14;
            }
            else if (NewbieGuideManager.Instance.newbieGuideID == 4)
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 2;
            }
            else if (NewbieGuideManager.Instance.newbieGuideID == 11)
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 7;
            }

            else if (NewbieGuideManager.Instance.newbieGuideID == 8)
            {
                // For guide 8 only steps 2 to 5 set clickNo; other steps leave it unchanged.
                if (NewbieGuideManager.Instance.stepID == 2)
                {
                    NewbieGuideManager.Instance.nowGuide.clickNo = 2;
                }
                else if (NewbieGuideManager.Instance.stepID == 3)
                {
                    NewbieGuideManager.Instance.nowGuide.clickNo = 7;
                }
                else if (NewbieGuideManager.Instance.stepID == 4)
                {
                    NewbieGuideManager.Instance.nowGuide.clickNo = 9;
                }
                else if (NewbieGuideManager.Instance.stepID == 5)
                {
                    NewbieGuideManager.Instance.nowGuide.clickNo = 11;   
                }
            }
            if (FightManager.SP.starLevel == 0)
            {
                // The absolute path depends on the instantiated panel being named
                // "BattleOverUI(Clone)" with this child layout.
                GameObject failObj = GameObject.Find("BattleOverUI(Clone)/Panel/Fail/failReturnButton").gameObject;

                NewbieGuideManager.Instance.SetTouchArea(failObj.transform.position, new Vector2(300, 100), NewbieGuideManager.PostionType.UIPosition, true);
            }
            else
            {
                GameObject winObj = GameObject.Find("BattleOverUI(Clone)/Panel/Win/retButton").gameObject;
                NewbieGuideManager.Instance.SetTouchArea(winObj.transform.position, new Vector2(300, 100), NewbieGuideManager.PostionType.UIPosition, true);
            }
            
        }

    }

    /// <summary>
    /// Level 11 only drops the guide mask. Level 10 waits 0.3s, then hides this panel, plays the
    /// stage-select animation and removes the drop items shown by IniShow.
    /// </summary>
    IEnumerator Sweepbattle()
    {
        if (FightManager.SP.starLevel == 11)
        {
            NewbieGuideManager.Instance.HideMask();
        }
        yield return new WaitForSeconds(0.3f);
        if (FightManager.SP.starLevel == 10)
        {
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
            ((SelectGkCs)GameAppCs.SP.Ui2dManager.getUICs(SelectGkCs.NAME)).showBattleUIAnimation();
            Clearobjs();
        }
    }


    /// <summary>
    /// Runs on every activation, so widget lookup, button wiring and the whole layout are redone
    /// each time the panel appears; the popup is shown before anything else.
    /// </summary>
    void OnEnable()
    {
        GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, false, 1, false, null);
        //更新数据
        if (FightManager.SP.starLevel < 9)
        {
            // Experience is refreshed only for levels below 9, so levels 9, 10 and 11 skip the
            // request.
            HttpSendManager.SP.getRoleExp();
        }
        properCompnenetinfo();
        IniShow();
    }

    /// <summary>
    /// The win/fail roots and the level, experience and comment widgets are looked up on every
    /// call. Score badges and buttons are cached after their first lookup through null checks.
    /// Button labels are re-localized each time.
    /// </summary>
    void properCompnenetinfo()
    {
        winObj = transform.GetChild(0).transform.FindChild("Win").gameObject;
        failObj = transform.GetChild(0).transform.FindChild("Fail").gameObject;
        levelUI = winObj.transform.FindChild("LevelText").transform.GetComponent<UILabel>();
        levelBar = winObj.transform.FindChild("LevelBar").transform.GetComponent<UISprite>();
        levelBar1 = winObj.transform.FindChild("LevelBar1").transform.GetComponent<UISprite>();
        updateLevelImg = winObj.transform.FindChild("LevelIcon").transform.GetComponent<UISprite>();
        expIcon = winObj.transform.FindChild("ExpIcon").transform.GetComponent<UISprite>();
        expValue = winObj.transform.FindChild("ExpValue").transform.GetComponent<UILabel>();
        coment = winObj.transform.FindChild("comment").transform.GetComponent<Battcomment>();

        if (sp_0 == null)
        {
            sp_0 = winObj.transform.FindChild("Score").transform.FindChild("0").gameObject;
        }
        if (sp_1 == null)
        {
            sp_1 = winObj.transform.FindChild("Score").transform.FindChild("1").gameObject;
        }
        if (sp_2 == null)
        {
            sp_2 = winObj.transform.FindChild("Score").transform.FindChild("2").gameObject;
        }
        if (sp_3 == null)
        {
            sp_3 = winObj.transform.FindChild("Score").transform.FindChild("3").gameObject;
        }
        if (sp_4 == null)
        {
            sp_4 = winObj.transform.FindChild("Score").transform.FindChild("4").gameObject;
        }
        if (goButton == null)
        {
            goButton = winObj.transform.FindChild("goButton").gameObject;
        }
        if (retButton == null)
        {
            retButton = winObj.transform.FindChild("retButton").gameObject;
            // The position is saved alongside the first lookup only, so IniShow can always restore
            // the prefab default.
            retButtonPos = retButton.transform.localPosition;
        }
        if (overButton == null)
        {
            overButton = winObj.transform.FindChild("overButton").gameObject;
        }

        if (failGoButton == null)
        {
            failGoButton = failObj.transform.FindChild("failGoButton").gameObject;
        }
        if (failRetButton == null)
        {
            failRetButton = failObj.transform.FindChild("failReturnButton").gameObject;
            failRetButtonPos = failRetButton.transform.localPosition;
        }
        if (failRefightButton == null)
        {
            failRefightButton = failObj.transform.FindChild("failRefightButton").gameObject;
        }
        // Handlers are assigned with "=", so repeated OnEnable calls replace rather than stack
        // them.
        UIEventListener.Get(retButton).onClick = returnToMain;
        UIEventListener.Get(goButton).onClick = nextGame;
        UIEventListener.Get(failGoButton).onClick = nextGame;
        UIEventListener.Get(overButton).onClick = returnToMain;
        UIEventListener.Get(failRetButton).onClick = returnToMain;
        UIEventListener.Get(failRefightButton).onClick = RefightClick;
        // Text keys are the locale string followed by a numeric id; for example, if GetLocalizeStr
        // returned "en", the rewards label would read entry "en20023".
        string local = GameAppCs.SP.GetLocalizeStr();
        Debug.Log(CacheManager.languageConfigMap[local + "20023"].Desc);
        UILabel rewardsLable = winObj.transform.FindChild("RewardsLable").transform.GetComponent<UILabel>();
        UILabel scoreLable = winObj.transform.FindChild("ScoreLable").transform.GetComponent<UILabel>();
        UILabel btnReturnLable = retButton.transform.FindChild("Label").GetComponent<UILabel>();
        UILabel failDisReturnLable = failRetButton.transform.FindChild("Label").GetComponent<UILabel>();
        UILabel btnOverLable = overButton.transform.FindChild("Label").GetComponent<UILabel>();
        UILabel breakContinue = goButton.transform.FindChild("Label").GetComponent<UILabel>();
        UILabel fialcontinue = failGoButton.transform.FindChild("Label").GetComponent<UILabel>();

        rewardsLable.text = CacheManager.languageConfigMap[local + "20023"].Desc;
        scoreLable.text = CacheManager.languageConfigMap[local + "20024"].Desc;
        btnReturnLable.text = CacheManager.languageConfigMap[local + "20025"].Desc;
        failDisReturnLable.text = CacheManager.languageConfigMap[local + "20025"].Desc;
        btnOverLable.text = CacheManager.languageConfigMap[local + "20026"].Desc;
        breakContinue.text = CacheManager.languageConfigMap[local + "20027"].Desc;
        fialcontinue.text = CacheManager.languageConfigMap[local + "20027"].Desc;

        failObj.transform.FindChild("Label").GetComponent<UILabel>().text = CacheManager.languageConfigMap[local + "20040"].Desc;
        failRefightButton.transform.FindChild("Label").GetComponent<UILabel>().text = CacheManager.languageConfigMap[local + "20041"].Desc;

    }

    /// <summary>
    /// 设置战斗结果等级评分
    /// </summary>
    private void SetBattleResultLevel()
    {
        int num = FightManager.SP.starLevel;
        switch (num)
        {
            case 3:
                coment.setAnimaIni(3);
                StartCoroutine(Judges(sp_3));
                break;
            case 4:
                coment.setAnimaIni(4);
                StartCoroutine(Judges(sp_2));
                break;
            case 5:
                coment.setAnimaIni(5);
                StartCoroutine(Judges(sp_1));
                break;
            case 6:
                coment.setAnimaIni(6);
                StartCoroutine(Judges(sp_0));
               
                break;
            case 10:
                coment.SetDefault();
                break;
            case 11:
                coment.SetDefault();
                break;
            default:
                coment.setAnimaIni(3);
                StartCoroutine(Judges(sp_4));
                break;
        }

        // A level-up shows the upgrade icon and blanks the experience text; otherwise the pvp_exp
        // gain is shown with group separators, e.g. 12345 becomes "+ 12,345" under an English
        // culture.
        if (FightManager.SP.isUpgrade)
        {
            updateLevelImg.gameObject.SetActive(true);
            expIcon.gameObject.SetActive(false);
            expValue.text = string.Empty;

        }
        else
        {
            updateLevelImg.gameObject.SetActive(false);
            expIcon.gameObject.SetActive(true);
            // With no fightGift, the experience label keeps whatever text it already had.
            if (FightManager.SP.fightGift != null)
            {
                expValue.text = "+ " + string.Format("{0:N0}",FightManager.SP.fightGift.pvp_exp);
            }
          
        }
        levelUI.text = string.Format("LV.{0}", CacheManager.SP.userVo.Battlelevel);

        
        setBarValue();
    }

    /// <summary>
    /// Fills both bars to min(x, y); for example, x = 0.8 and y = 0.3 gives 0.3 on both, and
    /// ExpBarsetValue then raises levelBar1 to 0.8.
    /// </summary>
    private void setBarValue()
    {
        if (FightManager.SP.expBarVec.x <= FightManager.SP.expBarVec.y)
        {
            levelBar.fillAmount = FightManager.SP.expBarVec.x;
            levelBar1.fillAmount = FightManager.SP.expBarVec.x;
           
        }
        else
        {
            levelBar.fillAmount = FightManager.SP.expBarVec.y;
            levelBar1.fillAmount = FightManager.SP.expBarVec.y;
        }
 

    }




    /// <summary>
    /// Waits for the length of the UI camera source's current clip (no wait if it has none), then
    /// ramps the effect volume back to 1.
    /// </summary>
    IEnumerator bacK()
    {
        AudioClip aseES = GameAppCs.SP.uiCamera.GetComponent<AudioSource>().clip;
        if (aseES != null)
        {
            yield return new WaitForSeconds(aseES.length);
        }
        StartCoroutine(AudioBack());
    }

     /// <summary>
     /// Raises levelBar1 by 0.01 every 0.05s while x &gt; y, snapping to x once within 0.03. From
     /// 0.3 toward 0.8 it stops after 48 steps at 0.78 (0.02 away), about 2.4s. When x &lt;= y it
     /// exits at once.
     /// </summary>
     IEnumerator ExpBarsetValue()
    {
        while (true)
        {
            if (FightManager.SP.expBarVec.x > FightManager.SP.expBarVec.y)
            {
                if (Mathf.Abs(levelBar1.fillAmount - FightManager.SP.expBarVec.x) < 0.03f)
                {
                    levelBar1.fillAmount = FightManager.SP.expBarVec.x;
                    break;
                }
                levelBar1.fillAmount += 0.01f;
            }
            else
            {
                break;
            }
            yield return new WaitForSeconds(0.05f);
        }
    }


     /// <summary>
     /// Starts the bar animation after 0.2s, then polls coment.end every 0.1s. If end never becomes
     /// 2, polling lasts until the panel is disabled, which stops its coroutines.
     /// </summary>
     IEnumerator Judges(GameObject s)
    {
        yield return new WaitForSeconds(0.2f);

        StartCoroutine(ExpBarsetValue());
        while (true)
        {
            if (coment.end == 2)
            {
                StartCoroutine(showSP(s));
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
      
    }

    /// <summary>
    /// Pop-in scale trace, one step per 0.05s: i = 1, 2, 3 give 0.8, 1.6 and 2.4; i = 4, 5, 6
    /// subtract 0.5 to give 1.9, 1.4 and 0.9; i = 7 sets 1 and stops. The initial 0.01 is replaced
    /// before the first frame.
    /// </summary>
    IEnumerator showSP(GameObject s)
    {
        s.gameObject.SetActive(true);
        s.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        int i = 0;
        while (true)
        {
            i++;
            if (i < 4)
            {
                s.transform.localScale = new Vector3(0.8f * i, 0.8f * i, 0.8f * i);
            }
            else if (i > 6)
            {
                s.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
            }
            else
            {
                s.transform.localScale = new Vector3(s.transform.localScale.x - 0.5f, s.transform.localScale.y - 0.5f, s.transform.localScale.z - 0.5f);
            }
            yield return new WaitForSeconds(0.05f);
        }
    }




    /// <summary>
    /// 显示战斗掉落
    /// </summary>
    private void SetBattleDrop()
    {

        if (FightManager.SP.starLevel != 0)
        {
            int num = 0;
            if (FightManager.SP.fightGift == null)
            {
                return;

            }


            Vector3 beginPoint = new Vector3();

            int count = FightManager.SP.fightGift.count;

            // count 1 starts at slot 3 with x = -105, and count 4 starts at slot 1 with x = 0. A
            // count outside 1 to 6 leaves slot 0 and a zero offset.
            switch (count)
            {
                case 1:
                    num = 3;
                    beginPoint = new Vector3(-105f, 0, 0);
                    break;
                case 2:
                    num = 2;
                    beginPoint = new Vector3(0, 0, 0);
                    break;
                case 3:
                    num = 2;
                    beginPoint = new Vector3(-100f, 0, 0);
                    break;
                case 4:
                    num = 1;
                    beginPoint = new Vector3(0, 0, 0);
                    break;
                case 5:
                    num = 0;
                    beginPoint = new Vector3(120f, 0, 0);
                    break;
                case 6:
                    num = 0;
                    beginPoint = new Vector3(0, 0, 0);
                    break;
            }


            lis.Clear();
            labs.Clear();

            if (FightManager.SP.fightGift.econDragonList != null)
            {
                for (int i = 0; i < FightManager.SP.fightGift.econDragonList.Count; i++)
                {
                    // Attaches the config looked up by the item's code before the item view is
                    // loaded.
                    FightManager.SP.fightGift.econDragonList[i].Config = CacheManager.tradeDragonConfigMap[FightManager.SP.fightGift.econDragonList[i].econdragoncode];
                    Debug.Log("FightManager.SP.fightGift.econDragonList[i].Config" + FightManager.SP.fightGift.econDragonList[i].Config);
                    Debug.Log(UI_2DManagerCs.SP.uiMap.ContainsKey(PageItemCs.NAME));
                    GameObject PageItem = UI_2DManagerCs.SP.uiMap[PageItemCs.NAME].obj as GameObject;


                    GameObject itemObj = GameObject.Instantiate(PageItem.gameObject) as GameObject;
                    // GameObject.Find finds only active objects, so every PageItem_N slot needed
                    // must exist and be active.
                    itemObj.transform.parent = GameObject.Find("PageItem_" + num).transform;
                    itemObj.transform.localPosition = beginPoint;
                    itemObj.transform.localScale = new Vector3(1, 1, 1);
                    UILabel label = GameObject.Find("PageItem_" + num).transform.FindChild("Label").GetComponent<UILabel>();
                    label.text = "*  1";
                    labs.Add(label);
                    label.transform.localPosition = new Vector3(beginPoint.x, label.transform.localPosition.y, label.transform.localPosition.z);
                    PageItemCs pcs = itemObj.GetComponent<PageItemCs>();
                    pcs.Data = FightManager.SP.fightGift.econDragonList[i];
                    // Type tells PageItemCs which data it holds; this method uses 0 for trade
                    // dragons, 1 for battle dragons, 2 for DNA, 3 for equipment and 6 for gold.
                    pcs.Type = 0;
                    pcs.InitLoad();
                    num++;
                    lis.Add(itemObj);
                    // Adds the dragon to the world cache only if its id is new; for a duplicate
                    // the cached entry is kept.
                    if (!CacheManager.SP.worldVo.ecDragonDataMap.ContainsKey(FightManager.SP.fightGift.econDragonList[i].econdragonid))
                    {
                        CacheManager.SP.worldVo.ecDragonDataMap.Add(FightManager.SP.fightGift.econDragonList[i].econdragonid, FightManager.SP.fightGift.econDragonList[i]);
                    }
                }
            }

            if (FightManager.SP.fightGift.battleDragonList != null)
            {
                for (int i = 0; i < FightManager.SP.fightGift.battleDragonList.Count; i++)
                {
                    FightManager.SP.fightGift.battleDragonList[i].Config = CacheManager.battleDragonConfigMap[FightManager.SP.fightGift.battleDragonList[i].battledragoncode];
                    GameObject PageItem = UI_2DManagerCs.SP.uiMap[PageItemCs.NAME].obj as GameObject;
                    GameObject itemObj = GameObject.Instantiate(PageItem.gameObject) as GameObject;
                    itemObj.transform.parent = GameObject.Find("PageItem_" + num).transform;
                    itemObj.transform.localPosition = beginPoint;
                    itemObj.transform.localScale = new Vector3(1, 1, 1);
                    UILabel label1 = GameObject.Find("PageItem_" + num).transform.FindChild("Label").GetComponent<UILabel>();
                    label1.text = "*   1";
                    labs.Add(label1);
                    label1.transform.localPosition = new Vector3(beginPoint.x, label1.transform.localPosition.y, label1.transform.localPosition.z);
                    PageItemCs pcs = itemObj.GetComponent<PageItemCs>();
                    pcs.Data = FightManager.SP.fightGift.battleDragonList[i];
                    pcs.Type = 1;
                    pcs.InitLoad();
                    num++;
                    lis.Add(itemObj);

                    if (!CacheManager.SP.worldVo.pkgdragonDataMap.ContainsKey(FightManager.SP.fightGift.battleDragonList[i].battledragonid))
                    {
                        CacheManager.SP.worldVo.pkgdragonDataMap.Add(FightManager.SP.fightGift.battleDragonList[i].battledragonid, FightManager.SP.fightGift.battleDragonList[i]);
                    }

                }
            }

            // DNA entries are separated by "/" and fields by ","; each entry needs three fields:
            // an integer, a grade letter and a count. For example, "12,a,3/7,s,1" gives items
            // [12,2] shown "* 3" and [7,1] shown "* 1".
            if (FightManager.SP.fightGift.DNA.Length > 0)
            {
                Debug.Log("DNA");
                string[] dna = FightManager.SP.fightGift.DNA.Split('/');
                for (int z = 0; z < dna.Length; z++)
                {
                    string[] d = dna[z].Split(',');
                    Debug.Log(d[0] + "..." + d[1]);
                    int[] arr = new int[2];
                    arr[0] = int.Parse(d[0]);
                    // Grades s, a, b and c map to 1 to 4; any other letter leaves arr[1] at 0.
                    switch (d[1])
                    {
                        case "s":
                            arr[1] = 1;
                            break;
                        case "a":
                            arr[1] = 2;
                            break;
                        case "b":
                            arr[1] = 3;
                            break;
                        case "c":
                            arr[1] = 4;
                            break;

                    }
                    GameObject PageItem = UI_2DManagerCs.SP.uiMap[PageItemCs.NAME].obj as GameObject;
                    GameObject itemObj = GameObject.Instantiate(PageItem.gameObject) as GameObject;
                    itemObj.transform.parent = GameObject.Find("PageItem_" + num).transform;
                    itemObj.transform.localPosition = beginPoint;
                    itemObj.transform.localScale = new Vector3(1, 1, 1);
                    UILabel label2 = GameObject.Find("PageItem_" + num).transform.FindChild("Label").GetComponent<UILabel>();
                    label2.text = "*   " + d[2];
                    labs.Add(label2);
                    label2.transform.localPosition = new Vector3(beginPoint.x, label2.transform.localPosition.y, label2.transform.localPosition.z);
                    PageItemCs pcs = itemObj.GetComponent<PageItemCs>();
                    pcs.Data = arr;
                    pcs.Type = 2;
                    pcs.InitLoad();
                    num++;
                    lis.Add(itemObj);
                }
                Debug.Log(FightManager.SP.fightGift.DNA);
            }

            if (FightManager.SP.fightGift.equipList != null)
            {
                for (int i = 0; i < FightManager.SP.fightGift.equipList.Count; i++)
                {
                    FightManager.SP.fightGift.equipList[i].Config = CacheManager.equipConfigMap[FightManager.SP.fightGift.equipList[i].equipcode];
                    GameObject PageItem = UI_2DManagerCs.SP.uiMap[PageItemCs.NAME].obj as GameObject;
                    GameObject itemObj = GameObject.Instantiate(PageItem.gameObject) as GameObject;
                    itemObj.transform.parent = GameObject.Find("PageItem_" + num).transform;
                    itemObj.transform.localPosition = beginPoint;
                    itemObj.transform.localScale = new Vector3(1, 1, 1);
                    UILabel label3 = GameObject.Find("PageItem_" + num).transform.FindChild("Label").GetComponent<UILabel>();
                    label3.text = "*   1";
                    labs.Add(label3);
                    label3.transform.localPosition = new Vector3(beginPoint.x, label3.transform.localPosition.y, label3.transform.localPosition.z);
                    PageItemCs pcs = itemObj.GetComponent<PageItemCs>();
                    pcs.Data = FightManager.SP.fightGift.equipList[i];
                    pcs.Type = 3;
                    pcs.InitLoad();
                    num++;
                    lis.Add(itemObj);
                    // Unlike the dragon caches, equipment is appended with no duplicate check.
                    CacheManager.SP.worldVo.weaponsGet.Add(FightManager.SP.fightGift.equipList[i]);
                }
            }
            // The gold item gets no Data, only Type 6, and num is not advanced, so its label is
            // found again by the same slot name to write the amount.
            GameObject GoldPageItem = UI_2DManagerCs.SP.uiMap[PageItemCs.NAME].obj as GameObject;
            GameObject GoldObj = GameObject.Instantiate(GoldPageItem.gameObject) as GameObject;
            GoldObj.transform.parent = GameObject.Find("PageItem_" + num).transform;
            GoldObj.transform.localPosition = beginPoint;
            GoldObj.transform.localScale = new Vector3(1, 1, 1);
            UILabel label4 = GameObject.Find("PageItem_" + num).transform.FindChild("Label").GetComponent<UILabel>();
            label4.transform.localPosition = new Vector3(beginPoint.x, label4.transform.localPosition.y, label4.transform.localPosition.z);
            labs.Add(label4);
            PageItemCs pcs1 = GoldObj.GetComponent<PageItemCs>();
            pcs1.Type = 6;
            pcs1.InitLoad();
            lis.Add(GoldObj);

            GameObject G = GameObject.Find("PageItem_" + num).gameObject;
            G.transform.FindChild("Label").GetComponent<UILabel>().text = "*   " + FightManager.SP.fightGift.gold;

        }
    }

    /// <summary>
    /// 清除掉落内容
    /// </summary>
    private void Clearobjs()
    {
        foreach (UILabel item in labs)
        {
            item.text = string.Empty;
        }

        foreach (GameObject item in lis)
        {
            Destroy(item);
        }

        lis.Clear();
        labs.Clear();
    }

    /// <summary>
    /// 返回按钮事件
    /// </summary>
    /// <param name="obj"></param>
    void returnToMain(GameObject obj)
    {
        if (FightManager.SP.starLevel == 11)
        {
            HttpSendManager.SP.SendGoExpore();
            FightManager.SP.starLevel = 0;
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
        }
        else
        {
            soundReset();
            if (NewbieGuideManager.Instance.newbieGuideID == 11)
            {
                NewbieGuideManager.Instance.ShowMask();
            }

            if (CacheManager.SP.worldVo.dragonDataMap.ContainsKey(CacheManager.SP.worldVo.friendBattledragonID))
            {
                CacheManager.SP.worldVo.dragonDataMap.Remove(CacheManager.SP.worldVo.friendBattledragonID);
            }
            for (int j = 0; j < FightManager.SP.allGameObjs.Count; j++)
            {
                GameAppCs.SP.ObjectManager.RemoveObject2D(FightManager.SP.allGameObjs[j].CGameObjID);
            }
            EffectManager.SP.RunEffectDic.Clear();

            Time.timeScale = 1;
            GameAppCs.SP.CameraFor3D.gameObject.SetActive(true);
            if (FightManager.SP.PvpBattleValue.x == 4)
            {
                // The reward popup handler is registered with the loading progress before the
                // friend visit is requested.
                GameAppCs.SP.Ui2dManager.loadLoginProgress.SetEventHandler(ShowRodReward);
                HttpSendManager.SP.GotoFriend(FriendManager.SP.nowVisitFriend.rolecode);
            }
            else if (FightManager.SP.PvpBattleValue.x == 5)
            {
                GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
            }
            else if (NewbieGuideManager.Instance.isGuide)
            {
                NewbieGuideManager.Instance.ShowMask();
                if (NewbieGuideManager.Instance.newbieGuideID == 5 || NewbieGuideManager.Instance.newbieGuideID == 6)
                {
                    TaskManager.SP.needOpenDirect = true;
                }
                GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
            }
            else
            {
                FightManager.SP.isFightReturn = true;
                GameAppCs.SP.GotoMap();
            }
        }
    }

    /// <summary>
    /// A win shows the rob-reward text, formatted with the occupier's name as {0} and the money as
    /// {1}, and marks the reward as received with isreceive = 1; a loss shows a plain message.
    /// </summary>
    private void ShowRodReward()
    {
        string title = string.Empty;
        string local = GameAppCs.SP.GetLocalizeStr();
        if (FightManager.SP.starLevel != 0)
        {
            title =string.Format(CacheManager.languageConfigMap[local + "15320"].Desc,
                TradeWorldManager.SP.occupyVo.occupyRoleName,warReportData.SP.RobRewardMoney);
            CacheManager.SP.userVo.isreceive = 1;
        }
        else
        {
            title = CacheManager.languageConfigMap[local + "15319"].Desc;
        }
        FriendManager.SP.ShowPop(title);
        
        
    }

    /// <summary>
    /// A muted UI source is left alone; otherwise the effect volume is ramped back to 1.
    /// </summary>
    private void soundReset()
    {
        if (GameAppCs.SP.uiCamera.GetComponent<AudioSource>().volume == 0)
        {
            return;
        }

        StartCoroutine(AudioBack());

    }

    /// <summary>
    /// Each 0.1s step reads the UI source volume, adds 0.08 and passes it to AudioEffectCtrl,
    /// ending at exactly 1 once within 0.1 of 1. The loop only advances if that call changes the
    /// source's volume. If it does, starting from 0.01 it passes 0.89 (still 0.11 away), then 0.97,
    /// then sets 1.
    /// </summary>
    IEnumerator AudioBack()
    {
        while (true)
        {
            if (Mathf.Abs(GameAppCs.SP.uiCamera.GetComponent<AudioSource>().volume - 1) < 0.1f)
            {
                AudioManager.SP.AudioEffectCtrl(1);
                break;
            }
            else
            {
                float vol = GameAppCs.SP.uiCamera.GetComponent<AudioSource>().volume;
                vol += 0.08f;
                AudioManager.SP.AudioEffectCtrl(vol);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// 下一关
    /// </summary>
    /// <param name="obj"></param>
    void nextGame(GameObject obj)
    {
        soundReset();

        Time.timeScale = 1;

        if (CacheManager.SP.userVo.Explorenum <= 0)
        {
            TaskManager.SP.useProType = 3;
            string local = GameAppCs.SP.GetLocalizeStr();
            Debug.Log(CacheManager.languageConfigMap[local + "20049"].Desc);
            GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, 7, true, null);
            // Popup data in order: "d", two nulls, the message, two button texts and
            // "chargeExplore".
            ArrayList data = new ArrayList();
            data.Add("d");
            data.Add(null);
            data.Add(null);
            string tip = CacheManager.languageConfigMap[local + "20049"].Desc;
            string buyCountText = CacheManager.languageConfigMap[local + "5458"].Desc;
            string[] buyCountParts = buyCountText.Split('$');
            // Text 5458 must contain at least one "$"; ChargeExpCount is placed between its first
            // two parts, e.g. "Bought $ times" with count 3 becomes "Bought 3 times".
            data.Add(tip + "\n" + buyCountParts[0] + CacheManager.SP.userVo.ChargeExpCount + buyCountParts[1]);
            data.Add(CacheManager.languageConfigMap[local + "5457"].Desc);
            data.Add(CacheManager.languageConfigMap[local + "5445"].Desc);
            data.Add("chargeExplore");

            // An existing popup is reused with the new data; otherwise it is created with the data
            // passed in.
            if (GameAppCs.SP.Ui2dManager.getUICs(popForForma.NAME) != null)
            {
                ((popForForma)GameAppCs.SP.Ui2dManager.getUICs(popForForma.NAME)).Data = data;
                ((popForForma)GameAppCs.SP.Ui2dManager.getUICs(popForForma.NAME)).Show();
                ((popForForma)GameAppCs.SP.Ui2dManager.getUICs(popForForma.NAME)).gameObject.SetActive(true);
            }
            else
            {
                GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, 7, true, data);
            }
            return;
        }

        EffectManager.SP.RunEffectDic.Clear();
        for (int j = 0; j < FightManager.SP.allGameObjs.Count; j++)
        {
            GameAppCs.SP.ObjectManager.RemoveObject2D(FightManager.SP.allGameObjs[j].CGameObjID);
        }
        // A loss resends the same progress and instance. A win resends only while progress is
        // below 10. Without instancevo nothing is sent.
        if (FightManager.SP.starLevel == 0)
        {
            if (FightManager.SP.instancevo != null)
            {
                HttpSendManager.SP.SendStartBattle(FightManager.SP.instancevo.progress, FightManager.SP.instancevo.instanceid, 0);
            }
        }
        else
        {
            if (FightManager.SP.instancevo != null)
            {
                if (FightManager.SP.instancevo.progress < 10)
                {
                    HttpSendManager.SP.SendStartBattle(FightManager.SP.instancevo.progress, FightManager.SP.instancevo.instanceid, 0);
                }
            }
        }
    }

    /// <summary>
    /// Removes the drop items so the next activation starts with empty slots.
    /// </summary>
    void OnDisable()
    {
        Clearobjs();
    }

    /// <summary>
    /// Restores volume, then either shows the out-of-explore-count message and stops, or clears
    /// effects and asks FightManager to rerun the battle.
    /// </summary>
    void RefightClick(GameObject obj)
    {
        soundReset();
        if (CacheManager.SP.userVo.Explorenum <= 0)
        {
            string local = GameAppCs.SP.GetLocalizeStr();
            FriendManager.SP.ShowPop(CacheManager.languageConfigMap[local + "20049"].Desc);
            return;
        }
        EffectManager.SP.RunEffectDic.Clear();
        FightManager.SP.Refight();
    }

}

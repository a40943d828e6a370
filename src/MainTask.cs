/*
 * Drives the main-task panel. On each enable it fills the title, description, progress text, coin
 * and experience amounts and reward slots from the cached main task and its configs. It then sets
 * the complete button's sprite and collider from either the newbie-guide state or TaskManager's
 * completion check. A flag makes sure the one-time setup (click handler, localized button label)
 * runs only once. StartINI does the filling and calls setMainTaskIcon for the slots, and setzero
 * blanks the panel when there is no main task to show.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainTask : MonoBehaviour
{


    /// <summary>
    /// Complete button. The code expects it to carry a BoxCollider and to have children named
    /// "Label" (UILabel) and "Background" (UISprite). The collider decides whether NGUI clicks
    /// reach it, while the sprite only shows the state.
    /// </summary>
    public GameObject MComplateBtn;


    public UILabel MMissionTitle;
    public UILabel MMissionNotice;


    public UILabel MTaskCoins;
    public UILabel MTaskExp;

    public UILabel MMissionCount;

    public UILabel MMissionType;

    public UILabel Exp;

    public UILabel Reward;


    /// <summary>
    /// 初始化控件
    /// </summary>
    public List<PageItemCs> Pitems = new List<PageItemCs>();

    /// <summary>
    /// Starts at 0 and becomes 1 on the first Ini call, so the click handler and the localized
    /// label are set only once however often the panel is re-enabled.
    /// </summary>
    private int Initial = 0;

  

    private void OnEnable()
    {
        Ini();
        
    }
    private void Ini()
    {
       
        if (Initial == 0)
        {
            Initial = 1;
            setListen();
            localset();
        }
        // The coroutine runs its guide step about 0.05 s later, after StartINI and JudgeTask below
        // have set the button. When the guide is on, its button state therefore wins.
        StartCoroutine(taskGuid());
        StartINI();
        // StartINI already ends with JudgeTask. This call matters when StartINI returns early for
        // a process of "-2", because then it is the only call.
        JudgeTask();

    }


    /// <summary>
    /// Acts only while TaskManager requires a guide. If the guided task isn't finished, the
    /// complete button is locked and the 110×110 touch area is placed on the TaskUI close button.
    /// Otherwise the button is unlocked and a 280×90 area covers it.
    /// </summary>
    private IEnumerator taskGuid()
    {
        yield return new WaitForSeconds(0.05f);
        if (TaskManager.SP.NeedGuid == true)
        {
            if (TaskManager.SP.NowGuidComplete == false)
            {
                NewbieGuideManager.Instance.HideMask();
                MComplateBtn.GetComponent<BoxCollider>().enabled = false;

                setBtnfalse(false);
                var closeBtn_tr = (GameAppCs.SP.Ui2dManager.getUICs(TaskUI.NAME) as TaskUI).CloseBtn.transform;


                NewbieGuideManager.Instance.SetTouchArea(closeBtn_tr.position, new Vector2(110f, 110f), NewbieGuideManager.PostionType.UIPosition, true);
            }
            else 
            {
                NewbieGuideManager.Instance.HideMask();
                MComplateBtn.GetComponent<BoxCollider>().enabled = true;

                setBtnfalse(true);
                NewbieGuideManager.Instance.SetTouchArea(MComplateBtn.transform.position, new Vector2(280f, 90f), NewbieGuideManager.PostionType.UIPosition, true);
            }
        }
    }
    

    /// <summary>
    /// 事件监听
    /// </summary>
    private void setListen()
    {
        UIEventListener.Get(MComplateBtn.gameObject).onClick = OnClik;

    }
    /// <summary>
    /// 判断任务是否完成决定按钮状态
    /// </summary>
    private void JudgeTask() 
    {
        // During the newbie guide, the button follows only TaskManager.NowGuidComplete. Outside
        // it, the button follows JudgeIsCompelet(0, 0). Sprite and collider are always set
        // together so the look matches whether clicks get through.
        if (NewbieGuideManager.Instance.isGuide)
        {
            if (TaskManager.SP.NowGuidComplete == false)
            {
                setBtnfalse(false);
                MComplateBtn.GetComponent<BoxCollider>().enabled = false;
            }
            else {
                setBtnfalse(true);
                MComplateBtn.GetComponent<BoxCollider>().enabled = true;
            }

            
        }
        else {
            bool final = TaskManager.SP.JudgeIsCompelet(0,0);
            if (final == false)
            {

                setBtnfalse(false);
                MComplateBtn.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                setBtnfalse(true);
                MComplateBtn.GetComponent<BoxCollider>().enabled = true;
            }

        }
      

    }
    /// <summary>
    /// 语言设置
    /// </summary>
    private void localset()
    {
        // Language entries are keyed by the current locale string followed by a numeric id, so the
        // same id yields the text for whichever locale is active.
        var localizeStr = GameAppCs.SP.GetLocalizeStr();
        UILabel tempLabel;
        tempLabel = MComplateBtn.transform.Find("Label").GetComponent<UILabel>();
        tempLabel.text = CacheManager.languageConfigMap[localizeStr + "5171"].Desc;
      
    }
    /// <summary>
    /// 按钮事件
    /// </summary>
    /// <param name="obj"></param>
    private void OnClik(GameObject obj)
    {
        // Reports the task first. The guide teardown and the button lock below run right after it,
        // without waiting for any result.
        TaskManager.SP.complateTask(true, 0);
        

        // In guide mode the mask is shown and then hidden, and the guide is ended. NowGuidComplete
        // is also cleared, so a later taskGuid or JudgeTask pass treats the guided task as not
        // done.
        if (NewbieGuideManager.Instance.isGuide)
        {
            NewbieGuideManager.Instance.ShowMask();
            NewbieGuideManager.Instance.HideMask();
            TaskManager.SP.NowGuidComplete = false;

            NewbieGuideManager.Instance.GuideOver();
        }


        // Locks the button after every click so a second tap can't report the task again. Only
        // JudgeTask or taskGuid unlock it, once they find the task complete.
        setBtnfalse(false);
        MComplateBtn.GetComponent<BoxCollider>().enabled = false;


    }

    /// <summary>
    /// 设置按钮
    /// </summary>
    /// <param name="sta"></param>
    private void setBtnfalse(bool sta) 
    {
        UISprite img = MComplateBtn.transform.Find("Background").GetComponent<UISprite>();
        // Only swaps the background sprite: false gives the locked look, true the active one.
        // Callers set the BoxCollider separately, so both must change together to keep look and
        // behavior in step.
        if (!sta)
        {
            img.spriteName = "HY_01_004";
        }
        else {
            img.spriteName = "public_01_011";
        }

    }
    /// <summary>
    /// 设置是否以前
    /// </summary>
    public void setvalueDisable() 
    {
        if (TaskManager.SP.isbreak == true)
        {
            setzero(true);
        }

    }

    /// <summary>
    /// 设置初始
    /// </summary>
    /// <param name="en"></param>
    private void setzero(bool en = false) 
    {
        var localizeStr = GameAppCs.SP.GetLocalizeStr();
        // With en false the panel becomes an empty placeholder. The button is hidden, title and
        // notice get fixed language entries, and the other labels are blanked. The coin and
        // experience labels are scaled to zero, and all reward slots are hidden. With en true only
        // the button is shown. Either way the button ends up locked.
        if (!en)
        {
            MComplateBtn.gameObject.SetActive(false);
            MMissionTitle.text = CacheManager.languageConfigMap[localizeStr + "5394"].Desc;
            MMissionNotice.text = CacheManager.languageConfigMap[localizeStr + "5395"].Desc;
            MMissionType.text = string.Empty;
            Exp.text = string.Empty;
            Reward.text = string.Empty;
            MMissionCount.text = string.Empty;
            MTaskCoins.text = string.Empty;
            MTaskExp.text = string.Empty;
            MTaskCoins.transform.localScale = new Vector3(0, 0, 0);
            MTaskExp.transform.localScale = new Vector3(0, 0, 0);

            foreach (PageItemCs item in Pitems)
            {
                item.gameObject.SetActive(false);

            }
        }
        else {
            MComplateBtn.gameObject.SetActive(true);
        }
        MComplateBtn.GetComponent<BoxCollider>().enabled = false;
        setBtnfalse(false);

    }
    /// <summary>
    /// 初始显示
    /// </summary>
    public void StartINI()
    {
        
        // The cached task's process is a string. A value of "-2" makes StartINI return before
        // touching any widget, so the panel keeps whatever it last showed.
        int mainTaskCode = CacheManager.SP.taskVo.mainTask.taskcode;

        if (CacheManager.SP.taskVo.mainTask.process == (-2).ToString())
        {
            return;
        }

        MComplateBtn.gameObject.SetActive(true);

        // An index of -1, like a task code missing from taskConfigMap, sends the panel to the
        // blank setzero(false) state.
        if (CacheManager.SP.taskVo.index != -1)
        {

            if (CacheManager.taskConfigMap.ContainsKey(mainTaskCode))
            {

                TaskConfig mainCfg = CacheManager.taskConfigMap[mainTaskCode];
                RewardConfig reward = CacheManager.rewardConfigMap[mainCfg.gift_code];
                // Undoes the zero scale that an earlier setzero(false) may have applied.
                MTaskCoins.transform.localScale = new Vector3(1, 1, 1);
                MTaskExp.transform.localScale = new Vector3(1, 1, 1);

                if (reward != null && mainCfg != null)
                {
                    Debug.Log("CacheManager.SP.taskVo.mainTask.taskcode" + CacheManager.SP.taskVo.mainTask.taskcode);
                    setMainTaskIcon(reward);
                    int gold = reward.gold;
                    int Exp = reward.pvp_exp;

                    var localizeStr = GameAppCs.SP.GetLocalizeStr();
                    this.Exp.text = CacheManager.languageConfigMap[localizeStr + "5275"].Desc;
                    this.Reward.text = CacheManager.languageConfigMap[localizeStr + "5276"].Desc;

                    MMissionTitle.text = mainCfg.name;
                    // Rewrites "-1" to "0" in the cached task itself, so it displays as 0 and
                    // parses as a number in the checks below.
                    if (CacheManager.SP.taskVo.mainTask.process == "-1")
                    {
                        CacheManager.SP.taskVo.mainTask.process = "0";
                    }

                    // Progress text depends on the style. Style 10 shows cause[1] and then the
                    // progress capped at totalProcess over a fixed 1: process "3" with
                    // totalProcess "1" gives "1/1", and process "0" gives "0/1". Style 11 shows
                    // cause[0] and process over cause[1]. Any other style shows only process over
                    // cause[1], and only when cause has a second element. int.Parse throws on
                    // non-numeric text.
                    if (mainCfg.style == 10)
                    {
                        if (mainCfg.cause.Length > 1)
                        {
                            if (int.Parse(CacheManager.SP.taskVo.mainTask.process) < int.Parse(CacheManager.SP.taskVo.mainTask.totalProcess))
                            {
                                MMissionCount.text = string.Empty + mainCfg.cause[1] + "             " + CacheManager.SP.taskVo.mainTask.process + "/1";
                            }
                            else
                            {
                                MMissionCount.text = string.Empty + mainCfg.cause[1] + "             " + CacheManager.SP.taskVo.mainTask.totalProcess + "/1";
                            }

                        }

                    }
                    else if (mainCfg.style == 11)
                    {
                        MMissionCount.text = string.Empty + mainCfg.cause[0] + "             " + CacheManager.SP.taskVo.mainTask.process + "/" + mainCfg.cause[1];

                    }
                    else if (mainCfg.cause.Length > 1)
                    {

                        MMissionCount.text = string.Empty + CacheManager.SP.taskVo.mainTask.process + "/" + mainCfg.cause[1];
                    }
                    // MMissionCount is moved to MMissionType's x plus its width plus 30, so it
                    // depends on the width the new text gives. When this object is active, the
                    // move is delayed through setValue. When it is inactive, the move happens at
                    // once, because Unity cannot start a coroutine on an inactive GameObject.
                    if (MMissionType != null)
                    {
                        MMissionType.autoResizeBoxCollider = true;
                        MMissionType.text = TaskLocal.SP.getNeedLocal(mainCfg.style, mainCfg.cause[0]);
                        if (gameObject.activeSelf)
                        {
                            StartCoroutine(setValue());
                        }
                        else {
                            this.MMissionCount.transform.localPosition = new Vector3(this.MMissionType.transform.localPosition.x + this.MMissionType.width + 30, this.MMissionCount.transform.localPosition.y, this.MMissionCount.transform.localPosition.z);
                        }
                    }

                    MMissionNotice.text = mainCfg.desc;

                    MTaskCoins.text = gold.ToString();
                    MTaskExp.text = Exp.ToString();
                }
                // Runs after the fields are filled, so a set isbreak flag shows the button locked
                // over the filled panel. JudgeTask at the end can still unlock it.
                setvalueDisable();

            }
            else
            {

                setzero(false);
            }
        }
        else {

            setzero(false);
        }
        // Runs last on every path past the "-2" return, so its button state replaces whatever
        // setzero or setvalueDisable set.
        JudgeTask();

    }

    /// <summary>
    /// 设置主任务ICON
    /// </summary>
    /// <param name="config"></param>
    private void setMainTaskIcon(RewardConfig config)
    {
        // All slots are shown first, and the fill loop below hides the ones left unused. Rewards
        // are flattened into keys in a fixed order: dragons, edragons, items, dna, equips. Each
        // key is the category prefix plus the entry's index in that list, such as "dragons0",
        // "dragons1", "items0".
        setactive(true);
        if (Pitems.Count > 0 && config != null)
        {
            List<string> Lstkey = new List<string>();
            Lstkey.Clear();
            Dictionary<string, object> Lstvalue = new Dictionary<string, object>();
            Lstvalue.Clear();
            //添加龙key
            if (config.dragons != null && config.dragons.Count != 0)
            {
                for (int u = 0; u < config.dragons.Count; u++)
                {
                    RewardItem data = config.dragons[u] as RewardItem;
                    Lstkey.Add("dragons" + u);
                    Lstvalue.Add("dragons" + u, data);
                }

            }

            if (config.edragons != null && config.edragons.Count != 0)
            {
                for (int u = 0; u < config.edragons.Count; u++)
                {
                    RewardItem data = config.edragons[u] as RewardItem;
                    Lstkey.Add("edragons" + u);
                    Lstvalue.Add("edragons" + u, data);
                }

            }
            //添加道具key
            if (config.items != null && config.items.Count != 0)
            {
                for (int u = 0; u < config.items.Count; u++)
                {
                    RewardItem data = config.items[u] as RewardItem;
                    Lstkey.Add("items" + u);
                    Lstvalue.Add("items" + u, data);
                }

            }
            //添加DNAkey
            if (config.dna != null && config.dna.Count != 0)
            {
                for (int u = 0; u < config.dna.Count; u++)
                {
                    DNAItem data = config.dna[u] as DNAItem;
                    Lstkey.Add("dna" + u);
                    Lstvalue.Add("dna" + u, data);

                }

            }
            //添加装备key
            if (config.equips != null && config.equips.Count != 0)
            {

                for (int u = 0; u < config.equips.Count; u++)
                {
                    RewardItem data = config.equips[u] as RewardItem;
                    Lstkey.Add("equip" + u);
                    Lstvalue.Add("equip" + u, data);

                }

            }
            //初始化控件
            for (int i = 0; i < Pitems.Count; i++)
            {
                // Slot i shows the i-th key. With two dragons, one item and four slots, slots 0–2
                // get dragons0, dragons1 and items0, and slot 3 is hidden. Rewards beyond the slot
                // count are not shown.
                if (i < Pitems.Count && i < Lstkey.Count && Lstkey.Count > 0)
                {

                    UILabel es = Pitems[i].transform.Find("Label_Num").GetComponent<UILabel>();
                    string key = Lstkey[i];
                    object value = Lstvalue[key];
                    // "edragons0" doesn't start with "dragons", so the two dragon kinds never
                    // match each other's branch. Each inner loop fills the slot only for the index
                    // equal to the key's suffix.
                    if (key.StartsWith("dragons"))
                    {
                        for (int y = 0; y < config.dragons.Count; y++)
                        {
                            if (key == ("dragons" + y))
                            {
                                //如果是可驾驶龙则转换BattledragonVo在设置值
                                int id = (value as RewardItem).id;

                                BattledragonVo battle = new BattledragonVo();
                                battle.Config = CacheManager.battleDragonConfigMap[id];
                                // Type tells the slot what Data holds. The branches here use 1 for
                                // a battle dragon, 0 for a trade dragon, 5 for a prop config, 2
                                // for an int pair and 3 for equipment.
                                Pitems[i].Type = 1;
                                Pitems[i].Data = battle;
                                Pitems[i].InitLoad();
                                // Quantity label: num 3 shows "*3".
                                es.text = "*" + (value as RewardItem).num.ToString();
                            }
                        }
                    }
                    else if (key.StartsWith("edragons"))
                    {
                        for (int y = 0; y < config.edragons.Count; y++)
                        {
                            if (key == ("edragons" + y))
                            {
                                //赠送龙
                                int id = (value as RewardItem).id;
                                EcondragonVo battle = new EcondragonVo();
                                battle.Config = CacheManager.tradeDragonConfigMap[id];
                                Pitems[i].Type = 0;
                                Pitems[i].Data = battle;
                                Pitems[i].InitLoad();
                                es.text = "*" + (value as RewardItem).num.ToString();
                            }
                        }

                    }
                    else if (key.StartsWith("items"))
                    {
                        for (int y = 0; y < config.items.Count; y++)
                        {
                            if (key == ("items" + y))
                            {
                                //道具
                                int id = (value as RewardItem).id;
                                PropConfig prop = CacheManager.propConfigMap[id];
                                Pitems[i].Type = 5;
                                Pitems[i].Data = prop;
                                Pitems[i].InitLoad();
                                es.text = "*" + (value as RewardItem).num.ToString();
                            }
                        }

                    }
                    else if (key.StartsWith("dna"))
                    {

                        for (int y = 0; y < config.dna.Count; y++)
                        {
                            if (key == ("dna" + y))
                            {
                                //DNA

                                int id = (value as DNAItem).id;
                                // DNA slot data is {id, grade}. A que of "s", "a", "b" or "c" maps
                                // to 1–4, and a null or other value leaves grade at the array's
                                // default 0.
                                int[] lst = new int[2];
                                lst[0] = id;


                                string str = (value as DNAItem).que;

                                if (str != null)
                                {
                                    switch (str)
                                    {
                                        case "s":
                                            lst[1] = 1;
                                            break;
                                        case "a":
                                            lst[1] = 2;
                                            break;
                                        case "b":
                                            lst[1] = 3;
                                            break;
                                        case "c":
                                            lst[1] = 4;
                                            break;
                                        default:
                                            break;
                                    }
                                }


                                Pitems[i].Type = 2;
                                Pitems[i].Data = lst;
                                Pitems[i].InitLoad();
                                es.text = "*" + (value as DNAItem).num.ToString();
                            }
                        }

                    }
                    else if (key.StartsWith("equip"))
                    {
                        for (int y = 0; y < config.equips.Count; y++)
                        {
                            if (key == ("equip" + y))
                            {
                                //装备
                                int id = (value as RewardItem).id;
                                var battle = new EquipVo();
                                battle.Config = CacheManager.equipConfigMap[id];
                                Pitems[i].Type = 3;
                                Pitems[i].Data = battle;
                                Pitems[i].InitLoad();
                                es.text = "*" + (value as RewardItem).num.ToString();
                            }
                        }

                    }
                    else { Pitems[i].gameObject.SetActive(false); }
                }
                else if (i >= Lstkey.Count)
                {

                    Pitems[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            setactive(false);
        }
    }


    
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <returns></returns>
    private IEnumerator setValue() 
    {

        // MMissionCount is placed 0.1 s after StartINI changed MMissionType's text, so the width
        // read here is the one at that later moment, not on the frame the text was set.
        yield return new WaitForSeconds(0.1f);

        this.MMissionCount.transform.localPosition = new Vector3(this.MMissionType.transform.localPosition.x + this.MMissionType.width + 30, this.MMissionCount.transform.localPosition.y, this.MMissionCount.transform.localPosition.z);
        
    }

    /// <summary>
    /// 设置显隐
    /// </summary>
    /// <param name="e"></param>
    private void setactive(bool e)
    {
        // Turns every reward slot on or off together. setMainTaskIcon turns all of them on and
        // then hides individual unused slots.
        if (e == true)
        {
            foreach (PageItemCs item in Pitems)
            {

                item.gameObject.SetActive(true);
            }
        }
        else
        {
            foreach (PageItemCs item in Pitems)
            {

                item.gameObject.SetActive(false);
            }

        }
    }
    private void Update()
    {


    }



}

/*
 * Renders one random-task row. updateRndInfo fills the title, description, progress text and
 * reward slots from cached task and reward config for the task at a given index. The row expands
 * or collapses when its title backgrounds are clicked. All three buttons share one click handler,
 * which re-checks completion through TaskManager before and after acting. The complete button
 * hands the task index back to TaskManager and hides the row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TaskItem : MonoBehaviour
{
    public static string NAME="TaskItem";
    public UIButton task_titlebk1;
    public UIButton task_titledbk1;

    public UILabel task_title;
    public UILabel task_notice;
    public UILabel task_coins;
    public UILabel task_count;
    public UILabel task_Detail;
    public UILabel task_exp;
    public UILabel Exp;
    public UILabel Reward;
    

    public UIButton task_complate;
    

    /// <summary>
    /// Reward display slots, filled in order by setMainTaskIcon; slots without a reward are
    /// deactivated.
    /// </summary>
    public List<PageItemCs> Pitems;

    /// <summary>
    /// One-based: set to the row index plus one in updateRndInfo and turned back into an index with
    /// id - 1 when completing.
    /// </summary>
    private int id;
    void Start()
    {
        // The complete button and both title backgrounds all route to OnClickSelectCard, which
        // tells them apart by the clicked GameObject.
        UIEventListener listen_down = UIEventListener.Get(task_complate.gameObject);
        listen_down.onClick = OnClickSelectCard;

		 UIEventListener listen_down1 = UIEventListener.Get(task_titlebk1.gameObject);
        listen_down1.onClick = OnClickSelectCard;


		 UIEventListener listen_down2 = UIEventListener.Get(task_titledbk1.gameObject);
        listen_down2.onClick = OnClickSelectCard;

		
    }

	void localset()
	{
		string language = GameAppCs.SP.GetLocalizeStr();
		// The complete button's text comes from its child named Label; the language prefix is
		// joined to the numeric key to pick the localized entry.
		UILabel l1=task_complate.transform.Find("Label").GetComponent<UILabel>();
		l1.text=CacheManager.languageConfigMap[language+"5171"].Desc;	
	}

    void OnEnable()
    {
        // Each enable starts the row collapsed, with the notice hidden and the unexpanded title
        // background shown.
        localset();

        task_notice.gameObject.SetActive(false);
        task_titlebk1.gameObject.SetActive(true);
        task_titledbk1.gameObject.SetActive(false);

		task_Detail.autoResizeBoxCollider = true;
    }
	
   

    private void JudgeTask()
    { 
        // When the task is not complete, the button is greyed and its collider disabled so it
        // cannot be clicked; otherwise both are restored.
        bool res = TaskManager.SP.JudgeIsCompelet(id);
        if (!res)
        {
            setBtnfalse(false);
            task_complate.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            setBtnfalse(true);
            task_complate.GetComponent<BoxCollider>().enabled = true;
        }
    }

    private void setBtnfalse(bool sta)
    {
        // Both background sprites are swapped together: to the grey sprite when sta is false, to
        // the normal one when true.
        UISprite s1 = task_complate.transform.Find("Background").GetComponent<UISprite>();
        UISprite s2 = task_complate.transform.Find("Background_1").GetComponent<UISprite>();

        if (!sta)
        {
            s1.spriteName = "HY_01_004";
            s2.spriteName = "HY_01_004";
        }
        else
        {
            s1.spriteName = "public_01_011";
            s2.spriteName = "public_01_011";
        }
    }



    public void updateRndInfo( int idx)
    {
		string language = GameAppCs.SP.GetLocalizeStr();
        id = idx + 1;
        // Looks up the task config by the row's taskcode, then its reward config by that task's
        // gift_code.
        int taskcode = CacheManager.SP.taskVo.rndTask[idx].taskcode;
        TaskConfig config = CacheManager.taskConfigMap[taskcode];
        int giftcode = config.gift_code;
        RewardConfig rconfig = CacheManager.rewardConfigMap[giftcode];

        // N0 formats with group separators and no decimals, for example 12500 as 12,500 under an
        // English culture.
        task_coins.text =":" + string.Format("{0:N0}", rconfig.gold);
        task_exp.text =":" + string.Format("{0:N0}", rconfig.pvp_exp);
		task_Detail.autoResizeBoxCollider = true;
        task_Detail.text=TaskLocal.SP.getNeedLocal(config.style,config.cause[0]);


		Exp.text=CacheManager.languageConfigMap[language+"5275"].Desc;    //经验 0_0
		Reward.text=CacheManager.languageConfigMap[language+"5276"].Desc;    //物品获得 0_0

        // Style 10 shows cause[1] with progress capped at the total, so process 7 of 5 displays as
        // 5/5. process and totalProcess are strings parsed as integers for the comparison.
        if (config.style==10)          /// 消费
        {
            if (config.cause.Length>1)
            {
				if (int.Parse(CacheManager.SP.taskVo.rndTask[idx].process)<int.Parse(CacheManager.SP.taskVo.rndTask[idx].totalProcess))
		        task_count.text = string.Empty+config.cause[1]+ "             " + CacheManager.SP.taskVo.rndTask[idx].process + "/" + CacheManager.SP.taskVo.rndTask[idx].totalProcess;
                else
				 task_count.text = string.Empty+config.cause[1]+ "             " + CacheManager.SP.taskVo.rndTask[idx].totalProcess + "/" + CacheManager.SP.taskVo.rndTask[idx].totalProcess;
            }
        }
        else if(config.style==11)     /// 繁殖（龙）
        {
			  // Style 11 takes the target from cause[1], not from totalProcess.
			  task_count.text = string.Empty+config.cause[0]+ "             " + CacheManager.SP.taskVo.rndTask[idx].process + "/" + config.cause[1];
        }
        else
        {
            // Other styles show process against cause[1]; with a single cause the count label
            // keeps its previous text.
            if (config.cause.Length>1)
                task_count.text = string.Empty+ CacheManager.SP.taskVo.rndTask[idx].process + "/" + config.cause[1] ;
        }
        // Places the count label 30 units past the detail label's x plus its width, keeping its
        // own y and z.
        task_count.transform.localPosition = new Vector3(task_Detail.transform.localPosition.x+task_Detail.width+30,task_count.transform.localPosition.y,task_count.transform.localPosition.z);
        
        task_title.text = config.name;
        task_notice.text = config.desc;
        setMainTaskIcon(rconfig);
        // The row is shown collapsed after a refresh, then the complete button state is set.
        showRndItem(false);
        JudgeTask();
    }

    private void setMainTaskIcon(RewardConfig config)
    {
        
        //奖励

        if (Pitems.Count > 0&&config!=null )
        {
            // Rewards are flattened into keys made of a prefix plus an index, in a fixed order:
            // dragons, edragons, items, dna, then equips. That order decides which slot shows
            // which reward, so one dragon and two items give dragons0, items0, items1.
            List<string> rewardIndex = new List<string>();
            rewardIndex.Clear();
            Dictionary<string, object> rewardHash = new Dictionary<string,object>();
            rewardHash.Clear();
            if (config.dragons != null && config.dragons.Count != 0)
            {

                for (int j = 0; j < config.dragons.Count; j++)
                {

                    RewardItem item = config.dragons[j] as RewardItem;
                    rewardIndex.Add("dragons" + j);
                    rewardHash.Add("dragons" + j, item);
                }
            }

            if (config.edragons != null && config.edragons.Count != 0)
            {
                for (int j = 0; j < config.edragons.Count; j++)
                {

                    RewardItem item = config.edragons[j] as RewardItem;
                    rewardIndex.Add("edragons" + j);
                    rewardHash.Add("edragons" + j, item);
                }
            }

            if (config.items != null && config.items.Count != 0)
            {
                for (int j = 0; j < config.items.Count; j++)
                {

                    RewardItem item = config.items[j] as RewardItem;
                    rewardIndex.Add("items" + j);
                    rewardHash.Add("items" + j, item);
                }
            }
            if (config.dna != null && config.dna.Count != 0)
            {
                for (int j = 0; j < config.dna.Count; j++)
                {

                    DNAItem item = config.dna[j] as DNAItem;
                    rewardIndex.Add("dna" + j);
                    rewardHash.Add("dna" + j, item);
                }
            }
            if (config.equips != null && config.equips.Count != 0)
            {
                for (int j = 0; j < config.equips.Count; j++)
                {

                    RewardItem item = config.equips[j] as RewardItem;
                    rewardIndex.Add("equip" + j);
                    rewardHash.Add("equip" + j, item);
                }
            }

            Debug.Log("Index.count  " + rewardIndex.Count + "Pitems.Count    " + Pitems.Count);
            // Slot i shows the i-th reward key, and slots past the last reward are hidden: with
            // three rewards and four slots, the fourth is deactivated.
            for (int i = 0; i < Pitems.Count; i++)
            {
                if (i < Pitems.Count && i < rewardIndex.Count && rewardIndex.Count > 0)
                {
                    UILabel numLbl = Pitems[i].transform.Find("Label_Num").GetComponent<UILabel>();

                   // The branches below test the key prefix. An edragons key does not start with
                   // dragons, so each reward reaches only its own branch, and each inner loop just
                   // finds the j whose key equals the current one.
                   string key=rewardIndex[i];
                    object obj=rewardHash[key];

                    //item信息 0_0
                    if (key.StartsWith("dragons"))
                    {
                        for (int j = 0; j < config.dragons.Count; j++)
                        {
                            if (key == "dragons" + j)
                            {

                                
                                int idd=(obj as RewardItem).id;
                                
                                BattledragonVo vo = new BattledragonVo();
                                vo.Config = CacheManager.battleDragonConfigMap[idd];



                                // Type tells the slot what Data holds: 1 for a BattledragonVo, 0
                                // for an EcondragonVo, 5 for a PropConfig, 2 for a DNA int array
                                // and 3 for an EquipVo.
                                Pitems[i].Type = 1;
                                Pitems[i].Data = vo;
                                Pitems[i].InitLoad();

                                // The count label shows the reward amount after an asterisk, e.g.
                                // *3.
                                numLbl.text = "*"+(obj as RewardItem).num;
                            }
                        }
                    }else if (key.StartsWith("edragons"))
                    {
                        for (int j = 0; j < config.edragons.Count; j++)
                        {
                              if (key=="edragons"+j)
                              {
                                  
							      int idd=(obj as RewardItem).id;

                                   
                                  EcondragonVo vo=new EcondragonVo();
                                  vo.Config=CacheManager.tradeDragonConfigMap[idd];


                                  Pitems[i].Type= 0;
                                  Pitems[i].Data=vo;
                                  Pitems[i].InitLoad();

                                   numLbl.text = "*"+(obj as RewardItem).num;

                              }
                        }
                    }
                    else if (key.StartsWith("items"))
                    {
                        for (int j = 0; j < config.items.Count; j++)
                        {
                            if (key == "items" + j)
                            {

                                int idd=(obj as RewardItem).id;

                                PropConfig vo = CacheManager.propConfigMap[idd];



                                Pitems[i].Type = 5;
                                Pitems[i].Data = vo;
                                Pitems[i].InitLoad();

                                numLbl.text = "*" + (obj as RewardItem).num;
                            }
                        }
                    }
                    else if (key.StartsWith("dna"))
                    {
                        for (int j = 0; j < config.dna.Count; j++)
                        {
                            if (key == "dna" + j)
                            {

                                int dnacode = (obj as DNAItem).id;        //dna编码
                                // args holds the DNA code and a grade number mapped from que: s 1,
                                // a 2, b 3, c 4. A null or other que leaves the grade 0.
                                int[] args = new int[2];
                                args[0] = dnacode;
                                string que = (obj as DNAItem).que;
                                if (que != null)
                                {
                                    switch (que)
                                    {
                                        case "s":args[1] = 1;
                                            break;
                                        case "a": args[1] = 2;
                                            break;
                                        case "b": args[1] = 3;
                                            break;
                                        case "c": args[1] = 4;
                                            break;
                                        default: break;
                                    }
                                }

                                Pitems[i].Type = 2;
                                Pitems[i].Data = args;
                                Pitems[i].InitLoad();

                                numLbl.text = "*" + (obj as DNAItem).num;
                            }
                        }
                    }
                    else if (key.StartsWith("equip"))
                    {
                        for (int j = 0; j < config.equips.Count; j++)
                        {
                            if (key == "equip" + j)
                            {

                                int id = (obj as RewardItem).id;

                                EquipVo vo = new EquipVo();
                                vo.Config = CacheManager.equipConfigMap[id];
                                
                                Pitems[i].Type = 3;
                                Pitems[i].Data = vo;
                                Pitems[i].InitLoad();

                                numLbl.text = "*" + (obj as RewardItem).num;
                            }
                        }
                    }
             
						
                    else
                    {
                        Pitems[i].gameObject.SetActive(false);
                    }

                }
                else if(i >= rewardIndex.Count)
                {
					
                    Pitems[i].gameObject.SetActive(false);
                }


					
            }

        }

    }
    public void showRndItem(bool en)
    {
        if (en)
        {
            // Expanded rows use a brighter green title (RGB 66, 238, 28) than collapsed ones (8,
            // 135, 41). The two title backgrounds swap, and the notice shows only when expanded.
            task_title.color = new Color(0x42 / 255f, 0xee / 255f, 0x1c / 255f);
        }
        else
        {
            task_title.color = new Color(0x08 / 255f, 0x87 / 255f, 0x29 / 255f);
        }
        task_titlebk1.gameObject.SetActive(!en);
        task_titledbk1.gameObject.SetActive(en);
        task_notice.gameObject.SetActive(en);
	
    }

    private void setPosition()
    { 
        task_Detail.autoResizeBoxCollider = true;
        // Repeats the count label placement from updateRndInfo so it follows the detail label's
        // current width.
        task_count.transform.localPosition = new Vector3(task_Detail.transform.localPosition.x+task_Detail.width+30,task_count.transform.localPosition.y,task_count.transform.localPosition.z);
    }


    void OnClickSelectCard(GameObject obj)
    {     
        // Completion is checked before handling the click and again afterwards.
        JudgeTask();
        setPosition();
        if (task_complate.gameObject == obj)
        {
            // Hands the row index to TaskManager, then hides the row.
            TaskManager.SP.complateTask(false,id - 1);
            this.gameObject.SetActive(false);
        }
        else if (task_titlebk1.gameObject==obj)
        {
          
            // Expanding or collapsing is also reported, by this GameObject's name, to the random
            // task panel of TaskUI.
            showRndItem(true);
            (GameAppCs.SP.Ui2dManager.getUICs(TaskUI.NAME) as TaskUI).ranTask.setPropertiesAct(this.name,true);
			task_titlebk1.gameObject.SetActive(false);
			task_titledbk1.gameObject.SetActive(true);
			 
        }
        else if (task_titledbk1.gameObject == obj)
        {
          
            showRndItem(false);
            (GameAppCs.SP.Ui2dManager.getUICs(TaskUI.NAME) as TaskUI).ranTask.setPropertiesAct(this.name, false);
			 task_titlebk1.gameObject.SetActive(true);
			task_titledbk1.gameObject.SetActive(false);
			
			
        }

        JudgeTask();

        
        
    }

	// Update is called once per frame
	void Update () {
	
	}

}

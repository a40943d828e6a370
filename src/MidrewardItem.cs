/*
 * Shows one numbered reward row for the chosen day of the seven-day festival. setIniLoad stores
 * the row's order number, fills in the task text, shows the reward on the shared page item and
 * then sets the receive button. The button is enabled only when SevenDayManager's task list has a
 * completed, unclaimed entry for the chosen day (chooseDayIndex + 1) and this order. Clicking
 * records the order on the shared sevenVo and sends a claim request with that day and order, but
 * only for the Seven festival type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class MidrewardItem : MonoBehaviour
{
    public GameObject receiveBtn;
    public PageItemCs page;
    public UILabel taskdetail;
    static Dictionary<string, int> sj;
    /// <summary>
    /// Stays -1 until setIniLoad sets it. It is matched against TaskDayVo.orderNum and sent with
    /// the claim request.
    /// </summary>
    private int dayorder = -1;
    // Use this for initialization
    void Start()
    {
        setListen();
    }
    private void setListen()
    {
        UIEventListener.Get(receiveBtn).onClick = OnClik;
    }

    private void localset()
    {
        UILabel labcont = receiveBtn.transform.Find("Label").GetComponent<UILabel>();
        labcont.text = CacheManager.languageConfigMap["5597"].Desc;
    }
    private void OnClik(GameObject obj)
    {
        // chooseDayIndex is zero-based, while the request and TaskDayVo.day are one-based. For
        // example, index 2 is sent as day 3.
        int loginday = SevenDayManager.SP.sevenVo.chooseDayIndex;
        loginday++;
        if(SevenDayManager.SP.SevenType == FestivalType.Seven)
        {
            // The chosen order is written to the shared sevenVo before the request goes out.
            SevenDayManager.SP.sevenVo.nowChooseOrder = this.dayorder;
            HttpSendManager.SP.SendGetSeven_XDayGift(loginday, this.dayorder);
        }
    }

    private void setX_dayBtnState()
    {
        // The label text is reset and the button disabled first, so only a matching entry can
        // switch it back on. When there are no entries, the button stays disabled.
        localset();
        setBtnstate(false);
 
        if(SevenDayManager.SP.sevenVo.NowDayTaskVos.Count == 0)
        {
            setBtnstate(false);
        }
        else
        {
            //为  0 1   2
            int day = SevenDayManager.SP.sevenVo.chooseDayIndex;
            //标识
            day++;
          
            foreach (TaskDayVo vo in SevenDayManager.SP.sevenVo.NowDayTaskVos)
            {
                // An entry must match both the day and this row's order, and must be completed
                // (compStatus 1). If it is already claimed (getStatus 1), the label shows entry
                // "5598" and the button stays disabled. If it is unclaimed (getStatus 0), the
                // button is enabled. Any other getStatus leaves the button disabled.
                if (vo.day == day && vo.orderNum == dayorder && vo.compStatus == 1)
                {
                    
                    //已购买
                    if (vo.getStatus == 1)
                    {
                        UILabel btnLabel = receiveBtn.transform.Find("Label").GetComponent<UILabel>();
                        btnLabel.text = CacheManager.languageConfigMap["5598"].Desc;
                    }
                    else if (vo.getStatus == 0)
                    {
                        setBtnstate(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both background sprites and the BoxCollider change together, so a disabled button looks
    /// inactive and also gets no clicks.
    /// </summary>
    private void setBtnstate(bool en)
    {
        UISprite bg1 = receiveBtn.transform.Find("Background").GetComponent<UISprite>();
        UISprite bg2 = receiveBtn.transform.Find("Background_1").GetComponent<UISprite>();
        if (!en)
        {
            
            bg1.spriteName = "HY_01_004";
            bg2.spriteName = "HY_01_004";
            receiveBtn.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            
            bg1.spriteName = "public_01_011";
            bg2.spriteName = "public_01_011";
            receiveBtn.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// code is a rewardConfigMap key and local is a languageConfigMap key for the task text.
    /// dayorder must be stored before setX_dayBtnState reads it.
    /// </summary>
    public void setIniLoad(int code,string local,int order)
    {
        this.dayorder = order;
        
        taskdetail.text = CacheManager.languageConfigMap[local].Desc;
        setpage(code);
        setX_dayBtnState();
    }

    private void setpage(int code)
    {

        // The level label is hidden first. Only rewards that have a level (battle dragons, trade
        // dragons and equipment) show it again.
        UILabel lable = page.transform.Find("Label_Level").GetComponent<UILabel>();
        lable.gameObject.SetActive(false);

        // Every reward in the config is written into the same single page item. Each later entry
        // sets Type, count and InitLoad again, in this order: dragons, edragons, items, dna,
        // equips, UnDiamond, gold.
        RewardConfig config = CacheManager.rewardConfigMap[code];
        if (config.dragons != null && config.dragons.Count!=0)
        {
            for (int i = 0; i < config.dragons.Count; i++)
            {
                RewardItem ite = config.dragons[i] as RewardItem;
                BattledragonVo vo = new BattledragonVo();
                vo.Config = CacheManager.battleDragonConfigMap[ite.id];
                // This method uses these Type codes: 1 battle dragon, 0 trade dragon, 5 prop, 2
                // DNA, 3 equipment, 8 UnDiamond and 6 gold.
                page.Type = 1;

                page.SetItemNum(ite.num);
                lable.gameObject.SetActive(true);
                lable.text = "" + vo.Config.level;
                page.objName = vo.Config.dragon_name;
                page.Data = vo;
                page.InitLoad();
               
            }
        }

        if (config.edragons != null && config.edragons.Count != 0)
        {
            for (int i = 0; i < config.edragons.Count; i++)
            {
                RewardItem ite = config.edragons[i] as RewardItem;
                EcondragonVo vo = new EcondragonVo();
                vo.Config = CacheManager.tradeDragonConfigMap[ite.id] ;
                page.Type = 0;

                page.SetItemNum(ite.num);
                lable.gameObject.SetActive(true);
                lable.text = "" + vo.Config.level;
                page.objName = vo.Config.Name;
                page.Data = vo;
                page.InitLoad();
                
            }
        }


        if (config.items != null && config.items.Count != 0)
        {
            for (int i = 0; i < config.items.Count; i++)
            {
                RewardItem ite = config.items[i] as RewardItem;
                PropConfig vo = CacheManager.propConfigMap[ite.id];
                page.Type = 5;

                page.SetItemNum(ite.num);
                page.objName = vo.name;
                page.Data = vo;
                page.InitLoad();
            }
        }

        if (config.dna != null && config.dna.Count != 0)
        {
            for (int i = 0; i < config.dna.Count; i++)
            {
                DNAItem ite = config.dna[i] as DNAItem;
                int pid = ite.id;
                int[] data = new int[2];
                data[0] = pid;
                // The DNA quality letter becomes a grade: "s" is 1, "a" is 2, "b" is 3 and "c" is
                // 4. Any other letter leaves data[1] at 0. Data is then the pair {id, grade}.
                switch (ite.que)
                {
                    case "s":
                        data[1] = 1;
                        break;
                    case "a":
                        data[1] = 2;
                        break;
                    case "b":
                        data[1] = 3;
                        break;
                    case "c":
                        data[1] = 4;
                        break;
                }
                page.Type = 2;

                page.SetItemNum(ite.num);
                page.Data = data;
                page.InitLoad();
                
            }
        }
        if (config.equips != null && config.equips.Count != 0)
        {
            for (int i = 0; i < config.equips.Count; i++)
            {
                RewardItem ite = config.equips[i] as RewardItem;
                EquipVo vo = new EquipVo();
                vo.Config = CacheManager.equipConfigMap[ite.id];
                page.Type = 3;

                page.SetItemNum(ite.num);
                lable.gameObject.SetActive(true);
                lable.text = "" + vo.Config.lvl;
                page.objName = vo.Config.name;
                page.Data = vo;
                page.InitLoad();
            }
        }



        // Currency rewards pass only an amount. Neither objName nor Data is set for them.
        if (config.UnDiamond>0)
        {
            page.Type = 8;

            page.SetItemNum(config.UnDiamond);
            page.InitLoad();
        }

        if (config.gold>0)
        {
            page.Type = 6;

            page.SetItemNum(config.gold);
            page.InitLoad();
        }

       
      
       
    }

	// Update is called once per frame
    void Update()
    {

    }
}

/*
 * Shows one of the two side reward panels of the seven-day festival. Its behaviour depends on the
 * GameObject name: "leftway" handles the charge gift and "rightway" the login gift. setDayLoad
 * reads the shared chooseDayIndex, sets the caption, sets the receive button from chargeGetStatus
 * or loginGetStatus, destroys earlier clones and instantiates one PageItemCs per reward from
 * rewardConfigMap. The clones are stacked downward, with the button placed below them. Clicking
 * receive sends the charge or login gift request for the one-based day, but only for the Seven
 * festival type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class SideWay : MonoBehaviour
{
    /// <summary>
    /// Receive button; setReward moves it below the last reward shown.
    /// </summary>
    public GameObject receive;
    //领取**说明
    public UILabel content;
    public Transform paren;

    static Dictionary<string, int> sk;
    
    /// <summary>
    /// Holds the clones made by setReward. deleteObjs destroys them before each reload.
    /// </summary>
    List<PageItemCs> pageList = new List<PageItemCs>();

    /// <summary>
    /// One-based day stored by setDayLoad and sent with the claim request. It is -1 until the first
    /// load.
    /// </summary>
    private int dayindex = -1;
    // Use this for initialization
    void Start()
    {
        setListen();
    }
    private void setListen()
    {
        UIEventListener.Get(receive).onClick = OnClik;
    }

    private void localset()
    {
        UILabel labcont = receive.transform.Find("Label").GetComponent<UILabel>();
        labcont.text = CacheManager.languageConfigMap["5597"].Desc;

    }
    private void OnClik(GameObject obj) 
    {
        // The panel is identified only by its GameObject name. Under any other name, a click sends
        // nothing.
        string name = this.name;
        //七日礼包
        if (name == "leftway")
        {

            if (SevenDayManager.SP.SevenType == FestivalType.Seven)
            {
                HttpSendManager.SP.SendgetChargeGift(dayindex);
            }

        }
        else if (name == "rightway")
        {
            if (SevenDayManager.SP.SevenType == FestivalType.Seven)
            {
                HttpSendManager.SP.SendgetLoginGift(dayindex);
            }
        }
    }

    private void settaskLocalset()
    {
        UILabel labtask = transform.Find("Label").GetComponent<UILabel>();
        // Any name other than "leftway" uses the login caption in the else branch.
        if (name == "leftway")
        {
            labtask.text = CacheManager.languageConfigMap["5550"].Desc;

            //这里根据下标选择那天的领取进行显示说明


            int order = SevenDayManager.SP.sevenVo.chooseDayIndex;
                //5599   0
            int lang = 5599 + order;
            // The description key is 5599 plus the zero-based day index. For example, index 2
            // reads entry "5601".
            content.text = CacheManager.languageConfigMap["" + lang].Desc;
        }
        else 
        {
            string labcont = CacheManager.languageConfigMap["5552"].Desc;
            int logday = SevenDayManager.SP.sevenVo.chooseDayIndex;
            logday++;
            // The "$" in the caption template is replaced with the one-based day. For example,
            // index 0 shows "1".
            labtask.text = labcont.Replace("$", "" + logday);
        }
    }

    private void setDayBtnstate() 
    {
        // The label text is reset and the button disabled first, so only status 1 enables it. day
        // must be a valid index into the status list that is read.
        localset();
        setBtnstate(false);
      
        //为  0 1   2
        int day = SevenDayManager.SP.sevenVo.chooseDayIndex;

        if (name == "leftway")
        {
            // Charge status codes: 0 means not reached yet, 1 claimable and 2 claimed. Only 2
            // changes the label, to entry "5598".
            int type = SevenDayManager.SP.sevenVo.chargeGetStatus[day];
            switch (type)
            {
                //没到时间
                case 0:

                    break;

                //为可领取
                case 1:
                    setBtnstate(true);
                    break;

                //为已领取
                case 2:
                    UILabel btnLabel = receive.transform.Find("Label").GetComponent<UILabel>();
                    btnLabel.text = CacheManager.languageConfigMap["5598"].Desc;
                    break;
            }
        }
        else {
            // Login status codes: -1 means not reached yet, 0 reached but nothing left to claim, 1
            // claimable and 2 claimed. Both -1 and 0 leave the button disabled.
            int type = SevenDayManager.SP.sevenVo.loginGetStatus[day];
            switch (type)
            {
                //没有未到登陆时间
                case -1:

                    break;
                //登陆时间到了，但领取完了***************
                case 0:
                    
                    break;
                //为可领取
                case 1:
                    setBtnstate(true);
                    break;

                //为已领取
                case 2:
                    UILabel btnLabel = receive.transform.Find("Label").GetComponent<UILabel>();
                    btnLabel.text = CacheManager.languageConfigMap["5598"].Desc;
                    break;
            }
        }
    }


    /// <summary>
    /// Both background sprites and the BoxCollider change together, so a disabled button looks
    /// inactive and also gets no clicks.
    /// </summary>
    private void setBtnstate(bool en)
    {
        UISprite bg1 = receive.transform.Find("Background").GetComponent<UISprite>();
        UISprite bg2 = receive.transform.Find("Background_1").GetComponent<UISprite>();
        if (!en)
        {
            //需要用到无效的图片
            bg1.spriteName = "HY_01_004";
            bg2.spriteName = "HY_01_004";
            receive.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            bg1.spriteName = "public_01_011";
            bg2.spriteName = "public_01_011";
            receive.GetComponent<BoxCollider>().enabled = true;
        }
    }
    //设置具体到哪一天    加载具体类的领取物品

    public void setDayLoad(PageItemCs pa) 
    {
        // The caption and button are set before the rewards, and all three read the same
        // chooseDayIndex.
        settaskLocalset();
        setDayBtnstate();
        int day = SevenDayManager.SP.sevenVo.chooseDayIndex;
       

        // Clones from the previously shown day are removed before the new ones are built.
        deleteObjs(); 
        
      
        string name = this.name;
        int code = 0;
        int configindex = 0;
        // Stored one-based, so day index 0 is claimed as day 1.
        dayindex = day + 1;
        if (name == "leftway")
        {
            //配置d最后一天的任务
            if (SevenDayManager.SP.SevenType == FestivalType.Seven)
            {
                // Each day's reward configs are 8 keys apart: 8400 + 8 × day on the left and 8407
                // + 8 × day on the right. For example, index 2 gives 8416 on the left and 8423 on
                // the right. For other festival types, configindex stays 0.
                code = 8400;
                configindex = code + 8 * day;
            }
        }
        else if (name == "rightway")
        {
            //配置d最后一天的奖励
            if (SevenDayManager.SP.SevenType == FestivalType.Seven)
            {
                code = 8407;
                configindex = code + 8 * day;
            }
        }

        RewardConfig config= CacheManager.rewardConfigMap[configindex];
   
        
        setReward(config ,pa);
     
    }


    private void setReward(RewardConfig config , PageItemCs org)
    {
        // The template is shown while cloning and hidden again afterwards, so only the clones stay
        // visible.
        org.gameObject.SetActive(true);
        int index = 0;
        // The first reward sits at y = -95 and each next one 185 lower. For example, three rewards
        // sit at -95, -280 and -465, and the button goes to -650.
        int width = -95 ;

        //此时如果有怪，
        if (config.dragons != null && config.dragons.Count != 0)
        {
            for (int i = 0; i < config.dragons.Count; i++)
            {
                RewardItem ite = config.dragons[i] as RewardItem;
                BattledragonVo vo = new BattledragonVo();
                vo.Config = CacheManager.battleDragonConfigMap[ite.id];
                // Each clone is parented under paren, takes paren's scale and is positioned by
                // index within the stack.
                PageItemCs them = Instantiate(org) as PageItemCs;
                them.transform.parent = paren.transform;
                them.transform.localScale = paren.transform.localScale;
                them.transform.localPosition = new Vector3(0, width - index * 185, 0);
                them.Type = 1;

                them.SetItemNum(ite.num);
                // The level label lives on each clone, so levels are only shown for rewards that
                // have one.
                UILabel lable = them.transform.Find("Label_Level").GetComponent<UILabel>();
                lable.gameObject.SetActive(true);
                lable.text =""+ vo.Config.level;
                them.objName = vo.Config.dragon_name;
                them.Data = vo;
                them.InitLoad();
                pageList.Add(them);
                index += 1;
            }
        }

        if (config.edragons != null && config.edragons.Count != 0)
        {
            for (int i = 0; i < config.edragons.Count; i++)
            {
                RewardItem ite = config.edragons[i] as RewardItem;
                EcondragonVo vo = new EcondragonVo();
                vo.Config = CacheManager.tradeDragonConfigMap[ite.id] ;
                PageItemCs them = Instantiate(org) as PageItemCs;
                them.transform.parent = paren.transform;
                them.transform.localScale = paren.transform.localScale;
                them.transform.localPosition = new Vector3(0, width - index * 185, 0);
                them.Type = 0;

                them.SetItemNum(ite.num);
                UILabel lable = them.transform.Find("Label_Level").GetComponent<UILabel>();
                lable.gameObject.SetActive(true);
                lable.text = "" + vo.Config.level;
                them.objName = vo.Config.Name;
                them.Data = vo;
                them.InitLoad();
                pageList.Add(them);
                index += 1;
            }
        }


        if (config.items != null && config.items.Count != 0)
        {
            for (int i = 0; i < config.items.Count; i++)
            {
                RewardItem ite = config.items[i] as RewardItem;

                PropConfig vo = CacheManager.propConfigMap[ite.id];
                PageItemCs them = Instantiate(org) as PageItemCs;
                them.transform.parent = paren.transform;
                them.transform.localScale = paren.transform.localScale;
                them.transform.localPosition = new Vector3(0, width - index * 185, 0);
                them.Type = 5;

                them.SetItemNum(ite.num);
                them.objName = vo.name;
                them.Data = vo;
                them.InitLoad();
                pageList.Add(them);
                index += 1;
            }
        }

        if (config.dna != null && config.dna.Count != 0)
        {
            for (int i = 0; i < config.dna.Count; i++)
            {
                DNAItem ite = config.dna[i] as DNAItem;
                int pid = ite.id;
                int[] data = new int[2] ;
                data[0] = pid;
                // The DNA quality letter becomes a grade: "s" is 1, "a" is 2, "b" is 3 and "c" is
                // 4. Any other letter leaves data[1] at 0.
                switch (ite.que)
                {
                    case  "s" :
                        data[1] = 1;
                        break;
                    case  "a" :
                        data[1] = 2;
                        break;
                    case "b":
                        data[1] = 3;
                        break;
                    case "c":
                        data[1] = 4;
                        break;
                   
                }
                PageItemCs them = Instantiate(org) as PageItemCs;
                them.transform.parent = paren.transform;
                them.transform.localScale = paren.transform.localScale;
                them.transform.localPosition = new Vector3(0, width - index * 185, 0);
                them.Type = 2;

                them.SetItemNum(ite.num);
                them.Data = data;
                them.InitLoad();
                pageList.Add(them);
                index += 1;
            }
        }
        if (config.equips != null && config.equips.Count != 0)
        {
            for (int i = 0; i < config.equips.Count; i++)
            {
                RewardItem ite = config.equips[i] as RewardItem;
                EquipVo vo = new EquipVo();
                vo.Config = CacheManager.equipConfigMap[ite.id];

                PageItemCs them = Instantiate(org) as PageItemCs;
                them.transform.parent = paren.transform;
                them.transform.localScale = paren.transform.localScale;
                them.transform.localPosition = new Vector3(0, width - index * 185, 0);
                them.Type = 3;

                them.SetItemNum(ite.num);
                UILabel lable = them.transform.Find("Label_Level").GetComponent<UILabel>();
                lable.gameObject.SetActive(true);
                lable.text = "" + vo.Config.lvl;
                them.objName = vo.Config.name;
                them.Data = vo;
                them.InitLoad();
                pageList.Add(them);
                index += 1;
            }
        }


        // Currency rewards pass only an amount, with Type 8 for UnDiamond and 6 for gold.
        if (config.UnDiamond > 0)
        {
            PageItemCs them = Instantiate(org) as PageItemCs;
            them.transform.parent = paren.transform;
            them.transform.localScale = paren.transform.localScale;
            them.transform.localPosition = new Vector3(0, width - index * 185, 0);
            them.Type = 8;

            them.SetItemNum(config.UnDiamond);

            them.InitLoad();
            pageList.Add(them);
            index += 1;
        }

        if (config.gold > 0)
        {
            PageItemCs them = Instantiate(org) as PageItemCs;
            them.transform.parent = paren.transform;
            them.transform.localScale = paren.transform.localScale;
            them.transform.localPosition = new Vector3(0, width - index * 185, 0);
            them.Type = 6;

            them.SetItemNum(config.gold);

            them.InitLoad();
            pageList.Add(them);
            index += 1;
        }

        // After the loops, index equals the number of clones, so the button lands one slot below
        // the last reward.
        org.gameObject.SetActive(false); 
        //receive的位置，根据item计算数量
        receive.transform.localPosition = new Vector3(0, width - index * 185, 0);
    }

	// Update is called once per frame
    void Update()
    {

    }

    void deleteObjs()
    {
        for (int i = 0; i < pageList.Count; i++)
        {
            // DestroyImmediate removes each clone at once, so new clones can be built in the same
            // call.
            GameObject.DestroyImmediate(pageList[i].gameObject);
        }
        pageList.Clear();
    }
}

/*
 * Runs the daily PvP gift panel. StartIni turns CacheManager's PvpGiftstate into a tier through
 * getLevel, which also stores the reward code in cacheMem.rescourceCode. TestChange shows the tier
 * and the state's digits, then after 0.6 seconds starts timeset, which ticks each second. While
 * the state is positive the receive button is enabled; otherwise a countdown to the end of the
 * server day is shown. Receive posts FightAction.getPvpGift with the code, and setShow negates the
 * state, lists the configured rewards and credits UnDiamond. Update spins the rotate transform
 * once round is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Text;
using System;

public class reward : UIBaiscCs
{
    public UILabel nexttime;
    static Dictionary<string,int> wt;
    protected string time;
    /// <summary>
    /// 23:59:59 on the day parsed from TimeIni.SP.currentDate.
    /// </summary>
    DateTime deadTime;
    /// <summary>
    /// Starts at the parsed server date and is then advanced one second per tick by timeset, not
    /// read again.
    /// </summary>
    DateTime now;
    /// <summary>
    /// Degrees per second for spinsprite.
    /// </summary>
    float speed=40f;
    public Transform rotate;
    public GameObject receiveBtn;
    public GameObject close;
    public UILabel rantipForNo;
    public numShow rank;
    public numShow rank1;
    public numShow rank2;
    public levelset levelset;
    int isIni=0;

    /// <summary>
    /// Set to 1 by timeset when the state is positive; receive only posts when it is 1, and setShow
    /// resets it to 0.
    /// </summary>
    int can=0;
    /// <summary>
    /// Nonzero once TestChange sees a tier other than 1; from then on Update spins the rotate
    /// transform.
    /// </summary>
    int round=0;

    public static string NAME="reward";

    void Start(){
    }

    void OnEnable() {
        Ini();
    }

    /// <summary>
    /// Listeners and localized labels are set once, but the receive button is disabled on every
    /// enable.
    /// </summary>
    void Ini() {
        if(isIni==0) {
          setListen();
          Localset();
          isIni=1;  
        }
        setButton(-1);
    }

    void Localset() {
        string language=GameAppCs.SP.GetLocalizeStr();
        UILabel diao=transform.Find("Basics/Label").GetComponent<UILabel>();
        UILabel reward=receiveBtn.GetComponentInChildren<UILabel>();
        UILabel recovery=transform.Find("Basics/rdown/Label").GetComponent<UILabel>();
        UILabel yestRank=transform.Find("Basics/yestRanklabel").GetComponent<UILabel>();
        UILabel fight=transform.Find("Basics/background/Label").GetComponent<UILabel>();
        
        diao.text=CacheManager.languageConfigMap[language+"5240"].Desc;
        reward.text=CacheManager.languageConfigMap[language+"5241"].Desc;
        recovery.text=CacheManager.languageConfigMap[language+"5242"].Desc;
        yestRank.text=CacheManager.languageConfigMap[language+"5243"].Desc;
        fight.text=CacheManager.languageConfigMap[language+"5244"].Desc;
 
    }

    void  setListen() {
        // Both buttons share OnClik, which tells them apart by the clicked object.
        UIEventListener.Get(receiveBtn.gameObject).onClick=OnClik;
        UIEventListener.Get(close.gameObject).onClick=OnClik;
    }

    void OnClik(GameObject obj) {
        // Runs first so cacheMem.rescourceCode matches the current state before it is sent. A
        // state of 0 or less leaves the code unchanged.
        getLevel();
        if(obj==receiveBtn.gameObject) {
            if(can==1) {
                string sendContent=string.Empty;
                StringBuilder sb = new StringBuilder();
                JsonWriter jw = new JsonWriter(sb);
                jw.WriteObjectStart();
                jw.WritePropertyName("ucode");
                jw.Write(CacheManager.SP.userVo.ucode);
                jw.WritePropertyName("code");
                // Prefixing string.Empty turns the code into text, so it is written as a JSON
                // string, for example "5002".
                jw.Write(string.Empty+cacheMem.rescourceCode);
                jw.WriteObjectEnd();
                sendContent=sb.ToString();
                GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath,"FightAction.getPvpGift",sendContent,true,false,string.Empty);
            }
        }else if(obj==close.gameObject) {
            // Closing hides this panel and reopens warMessage.
            UI_2DManagerCs.SP.HidenUIByName2(NAME);
            GameAppCs.SP.Ui2dManager.ShowUIByName2(warMessage.NAME,true,2,true,null);
        }
    }

    public void setShow() {
        can=0;
        // Negation marks the gift as taken, for example 25 becomes -25. timeset then sees a value
        // of 0 or less, and TestChange still shows 25 through Abs.
        CacheManager.SP.userVo.PvpGiftstate=-(CacheManager.SP.userVo.PvpGiftstate);
        setButton(-1);
        // A missing config returns after the state and button reset, with no items listed.
        RewardConfig rewardconfig=(RewardConfig)CacheManager.rewardConfigMap[cacheMem.rescourceCode];
        if(rewardconfig==null)
            return;
        List<PageItemCs> list=new List<PageItemCs>();
        
        // The count check happens only before each category, not inside its loop, so one category
        // can push the list past six.
        if(rewardconfig.dragons!=null&&rewardconfig.dragons.Count!=0&&list.Count<6) {
               for(int i=0;i<rewardconfig.dragons.Count;i++) {
                   RewardItem ri=(RewardItem)rewardconfig.dragons[i];
                   BattledragonVo bv=new BattledragonVo();
                   bv.Config=(BattleDragonConfig)CacheManager.battleDragonConfigMap[ri.id];
                   PageItemCs item=new PageItemCs();
                   // Type marks the category: 1 battle dragons, 0 trade dragons, 5 props, 2 DNA, 3
                   // equips, 8 UnDiamond.
                   item.Type=1;
                   item.SetItemNum(ri.num);
                   item.objName=bv.Config.dragon_name;
                   item.Data=bv; 
                   list.Add(item);
               }
        }
        if(rewardconfig.edragons!=null&&rewardconfig.edragons.Count!=0&&list.Count<6) {
                for(int i=0;i<rewardconfig.edragons.Count;i++) {
                   RewardItem ri=(RewardItem)rewardconfig.edragons[i];
                   EcondragonVo ev=new EcondragonVo();
                   ev.Config=(TradeDragonConfig)CacheManager.tradeDragonConfigMap[ri.id];
                   PageItemCs item=new PageItemCs();
                   item.Type=0;
                   item.SetItemNum(ri.num);
                   item.objName=ev.Config.Name;
                   item.Data=ev; 
                   list.Add(item);
               }
        }
        if(rewardconfig.items!=null&&rewardconfig.items.Count!=0&&list.Count<6) {
                for(int i=0;i<rewardconfig.items.Count;i++) {
                   RewardItem ri=(RewardItem)rewardconfig.items[i];
                   PropConfig pc=(PropConfig)CacheManager.propConfigMap[ri.id];
                   PageItemCs item=new PageItemCs();
                   item.Type=5;
                   item.SetItemNum(ri.num);
                   item.objName=pc.name;
                   item.Data=pc; 
                   list.Add(item);
               }
        }
        if(rewardconfig.dna!=null&&rewardconfig.dna.Count!=0&&list.Count<6) {
                for(int i=0;i<rewardconfig.dna.Count;i++) {
                   DNAItem di=(DNAItem)rewardconfig.dna[i];
                   int id=di.id;
                   // The data is an id and grade pair, with que "s", "a", "b", "c" mapping to 1 to
                   // 4. For example id 12 with "b" gives [12, 3]; any other letter leaves the
                   // grade at 0.
                   int [] n=new int[2];
                   n[0]=id;
                   switch(di.que) {
                     case "s":
                         n[1]=1;
                         break;
                   case "a":
                          n[1]=2;
                        break;
                   case "b":
                        n[1]=3;
                        break;
                   case "c":
                        n[1]=4;
                        break;
                   }
                   PageItemCs item=new PageItemCs();
                   item.Type=2;
                   item.SetItemNum(di.num);
                   item.Data=n; 
                   list.Add(item);
               }
        }
        if(rewardconfig.equips!=null&&rewardconfig.equips.Count!=0&&list.Count<6) {
                for(int i=0;i<rewardconfig.equips.Count;i++) {
                   RewardItem ri=(RewardItem)rewardconfig.equips[i];
                   EquipVo ev=new EquipVo();
                   ev.Config=(EquipConfig)CacheManager.equipConfigMap[ri.id];
                   PageItemCs item=new PageItemCs();
                   item.Type=3;
                   item.SetItemNum(ri.num);
                   item.objName=ev.Config.name;
                   item.Data=ev; 
                   list.Add(item);
               }
        }
       if(rewardconfig.UnDiamond>0&&list.Count<6) {
            PageItemCs item=new PageItemCs();
            item.Type=8;
            item.SetItemNum(rewardconfig.UnDiamond);
            list.Add(item);
       }
       // The diamond credit applies whenever UnDiamond is positive, even when the list had no room
       // for its item. The money labels refresh only if the MainCs UI exists.
       if(rewardconfig.UnDiamond>0) {
            CacheManager.SP.userVo.Diamond_Ustable+=rewardconfig.UnDiamond;
             if(GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME)!=null) {
                    ((MainCs)GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME)).setMoneyLabels();
             }
         }
        ShowGoodsManager.SP.SetShowItems(list);
    }

    /// <summary>
    /// Positive state ranges pick the tier and code: above 100 gives 1/5000, 31 to 100 gives
    /// 2/5001, 11 to 30 gives 3/5002, 6 to 10 gives 4/5003, 2 to 5 gives 5/5004, and 1 gives
    /// 6/5005. For example 25 gives tier 3 and code 5002. A state of 0 or less returns 0.
    /// </summary>
    int getLevel() {
        int ind=0;
        if(CacheManager.SP.userVo.PvpGiftstate>0) {
             if(CacheManager.SP.userVo.PvpGiftstate>100) {
                  ind=1;
                  cacheMem.rescourceCode=5000;
             }else if(CacheManager.SP.userVo.PvpGiftstate<=100&&CacheManager.SP.userVo.PvpGiftstate>30) {
                  ind=2;
                  cacheMem.rescourceCode=5001;
             }else if(CacheManager.SP.userVo.PvpGiftstate<=30&&CacheManager.SP.userVo.PvpGiftstate>10) {
                  ind=3;
                  cacheMem.rescourceCode=5002;
             }else if(CacheManager.SP.userVo.PvpGiftstate<=10&&CacheManager.SP.userVo.PvpGiftstate>5) {
                  ind=4;
                  cacheMem.rescourceCode=5003;
             }else if(CacheManager.SP.userVo.PvpGiftstate<=5&&CacheManager.SP.userVo.PvpGiftstate>1) {
                  ind=5;
                  cacheMem.rescourceCode=5004;
             }else if(CacheManager.SP.userVo.PvpGiftstate==1) {
                  ind=6;
                  cacheMem.rescourceCode=5005;
             }
        }
        return ind;
    }

    void spinsprite() {
        // Scaling by deltaTime keeps the spin at 40 degrees per second regardless of frame rate.
        if(round!=0)
        rotate.Rotate(Vector3.back,speed * Time.deltaTime);
    }

    public void  StartIni() {
        Ini();
       int ind=getLevel(); 
       StartCoroutine(TestChange(ind));
    }

     IEnumerator TestChange(int ind) {
           // The tier and digits are shown only when warReportData has challenge roles. Every tier
           // except 1 also starts the spin.
           if(warReportData.SP.challengeRoles.Count>0) {
                if(ind==1) {
                   levelset.StartIni(ind);
                }else{
                    levelset.StartIni(ind);
                    round=1;
                }
                if(CacheManager.SP.userVo.PvpGiftstate!=0) {
                      // The absolute value is shown, so a negated, taken state still displays its
                      // digits.
                      string s=Mathf.Abs(CacheManager.SP.userVo.PvpGiftstate).ToString();
                      setRan(s);
                }else{
                    rank.gameObject.SetActive(false);
                    rank1.gameObject.SetActive(false);
                    rank2.gameObject.SetActive(false);
                    // This key is looked up without the language prefix used elsewhere.
                    rantipForNo.text=CacheManager.languageConfigMap["5285"].Desc;
                }
           }
           
           yield return new WaitForSeconds(0.6f);

           // Both times come from the same server date string; only the countdown's end is fixed
           // to the day's last second.
           deadTime=new DateTime(DateTime.Parse(TimeIni.SP.currentDate).Year,DateTime.Parse(TimeIni.SP.currentDate).Month,DateTime.Parse(TimeIni.SP.currentDate).Day,23,59,59);
            now=DateTime.Parse(TimeIni.SP.currentDate);
           StartCoroutine(timeset());
     }

     /// <summary>
     /// One digit uses only the middle rank1, two use rank1 and rank2, and three use all three. For
     /// example "47" hides rank and shows 4 then 7. Longer strings change nothing.
     /// </summary>
     void setRan(string s) {
         char[] ss=s.ToCharArray();
         if(ss.Length==1) {
              rank.gameObject.SetActive(false);
              rank1.StartIni(int.Parse(ss[0].ToString()));
              rank2.gameObject.SetActive(false);
         }else if(ss.Length==2) {
              rank.gameObject.SetActive(false);
              rank1.StartIni(int.Parse(ss[0].ToString()));
              rank2.StartIni(int.Parse(ss[1].ToString()));
         }else if(ss.Length==3) {
              rank.StartIni(int.Parse(ss[0].ToString()));
              rank1.StartIni(int.Parse(ss[1].ToString()));
              rank2.StartIni(int.Parse(ss[2].ToString()));
         }
     }

     IEnumerator timeset() {
        while(true) {
            yield return new WaitForSeconds(1);
            // A positive state means the gift can be claimed, so the countdown stops and the
            // button is enabled.
            if(CacheManager.SP.userVo.PvpGiftstate>0) {
                  can=1;
                  nexttime.text="00:00:00";
                 setButton(1);
            }else  if(CacheManager.SP.userVo.PvpGiftstate<=0) {
                
                // The remaining time is shown unpadded. For example 22:58:30 gives 1 hour, 1
                // minute, 29 seconds, shown as "1 : 1 : 29". Each tick then adds one second to
                // now.
                if(now<deadTime) {
                   TimeSpan   ts=deadTime-now;
                   nexttime.text=ts.Hours+" : "+ts.Minutes+" : "+ts.Seconds;
                    setButton(-1);
                   now=now.AddSeconds(1);    
                }else{
                     nexttime.text="00:00:00";
                     setButton(-1);
                }
            }else {
                nexttime.text="00:00:00";
                setButton(-1);
            }
                   
        }
     }

     /// <summary>
     /// A positive argument enables the button's collider and sets both backgrounds to one sprite.
     /// Anything else disables the collider and swaps only Background to another sprite.
     /// </summary>
     void setButton(int i=-1) {
        UISprite bg=receiveBtn.transform.Find("Background").GetComponent<UISprite>();
        UISprite bg1=receiveBtn.transform.Find("Background_1").GetComponent<UISprite>();
        if(i>0) {
            bg.spriteName="public_01_011";
            bg1.spriteName="public_01_011";
            receiveBtn.GetComponent<BoxCollider>().enabled=true;
        }else {
            bg.spriteName="HY_01_004";
            bg1.spriteName="public_01_011";
            receiveBtn.GetComponent<BoxCollider>().enabled=false;
        }
     }

    void Update() {
        spinsprite();
    }
}

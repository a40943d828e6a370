/*
 * Shows one ranked rival and reacts to a click on it. StartIni reads Data as a RoleRankVo and
 * fills the portrait, level, name, formatted strategy value and rank digits. It also clones the
 * equipDino template once per battled dragon. A click opens one of three popForForma dialogs: a
 * notice while the warMessage countdown is running, a challenge confirmation when challenges
 * remain, or an offer to buy more challenges. The first enable hides the equipDino UI, grabs its
 * component as the clone template and attaches the click listener.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Text;

public class everyRoles : MonoBehaviour
{   
    public UISprite roleImage;
    public UILabel level;
    public UILabel rolename;
    public UILabel battleHp;
    public List<Transform> node;
    /// <summary>
    /// Four digit slots for the rank, left to right; setRankNum indexes all four, so the list needs
    /// at least four sprites.
    /// </summary>
    public List<UISprite> rans=new List<UISprite>();
    /// <summary>
    /// Cast to RoleRankVo by StartIni and ShowPop1, so it must hold one before either runs.
    /// </summary>
    public object Data;
    public equipDino  equipDino;
    public static   string NAME="everyRoles";
    private int isIni=0;

	void Start () {
	}

    void Ini() {
        FindIni();
        setZero();
    }

    void FindIni() {
        // Hides the equipDino UI, then takes its component from the UI map to serve as the
        // template that StartIni instantiates.
        GameAppCs.SP.Ui2dManager.HidenUIByName2(global::equipDino.NAME);
        equipDino =((GameObject)UI_2DManagerCs.SP.uiMap["equipDino"].obj).GetComponent<equipDino>();
    }

    /// <summary>
    /// Only the first enable initializes and sets the listener, so onClick is assigned once.
    /// </summary>
    void OnEnable() {
          if(isIni==0) {
            Ini();
            isIni=1;
            setListen();
          }
    }

    void setListen(){
         UIEventListener.Get(gameObject).onClick=Onclik;
    }

    void Onclik(GameObject obj) {
        // Any countdown text other than "0:00" or empty counts as waiting. In that case only the
        // notice is shown, and the blur change and challenge dialogs are skipped.
        if(((warMessage)GameAppCs.SP.Ui2dManager.getUICs(warMessage.NAME)).MainCompetition.nextTime.text!="0:00"&&((warMessage)GameAppCs.SP.Ui2dManager.getUICs(warMessage.NAME)).MainCompetition.nextTime.text!=string.Empty) {
          SinglePop();
         return;
        }

        if (GameAppCs.SP!=null) {
                    // Turns off BlurEffect on the 3D camera before either challenge dialog opens.
                    GameAppCs.SP.CameraFor3D.gameObject.GetComponent<BlurEffect>().enabled = false;
        }

        if(CacheManager.SP.userVo.ChallgeCount>0){
            ShowPop1();
            // The rival's data goes into cacheMem.Datacom only on this path, after the
            // confirmation dialog is requested.
            cacheMem.Datacom=Data;
        }else {
            ShowPop();
        }
    }

    void ShowPop() {
        string language=GameAppCs.SP.GetLocalizeStr();

        // The dialog list holds, in order: mode "d", the command to send, its JSON body, message,
        // OK text, cancel text and the tag "challenge".
        ArrayList a=new ArrayList();
        a.Add("d");
        a.Add("RoleAction.buyChallgeCount");
        StringBuilder sb = new StringBuilder();
        JsonWriter jw = new JsonWriter(sb);
        jw.WriteObjectStart();
        jw.WritePropertyName("ucode");
        jw.Write(CacheManager.SP.userVo.ucode);
        jw.WriteObjectEnd();
        string jsonStr=sb.ToString();
        a.Add(jsonStr);
        // Each text is looked up by the language prefix joined to a numeric id.
        string messageTips=CacheManager.languageConfigMap[language+"5282"].Desc;
        string Ok=CacheManager.languageConfigMap[language+"5278"].Desc;
        string cancel=CacheManager.languageConfigMap[language+"5279"].Desc;
        a.Add(messageTips);
        a.Add(Ok);
        a.Add(cancel);
        a.Add("challenge");
        GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME,true,7,true,a);
    }

    void ShowPop1() {
        string language=GameAppCs.SP.GetLocalizeStr();

        ArrayList a=new ArrayList();
        a.Add("d");
        // Same layout as ShowPop, but with no command or body and with the tag "challengeboy".
        a.Add(null);
        a.Add(null);
        // The message is the localized text, a space, then the rival's rame.
        string messageTips=CacheManager.languageConfigMap[language+"5456"].Desc+" "+((RoleRankVo)Data).rame;
        string Ok=CacheManager.languageConfigMap[language+"5278"].Desc;
        string cancel=CacheManager.languageConfigMap[language+"5279"].Desc;
        a.Add(messageTips);
        a.Add(Ok);
        a.Add(cancel);
        a.Add("challengeboy");
        GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME,true,7,true,a);
    }

    void SinglePop() {
        string  language=GameAppCs.SP.GetLocalizeStr();
        ArrayList arr=new ArrayList();
        // Mode "s" with only a message and an OK text; the command, body, cancel text and tag are
        // null.
        arr.Add("s");
        arr.Add(null);
        arr.Add(null);
        string messageTips=CacheManager.languageConfigMap[language+"5359"].Desc;
        string Ok=CacheManager.languageConfigMap[language+"5181"].Desc;
        arr.Add(messageTips);
        arr.Add(Ok);
        arr.Add(null);
        arr.Add(null);
        GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME,true,7,true,arr);
    }

    /// <summary>
    /// Runs Ini when needed but does not set isIni, so a later first OnEnable still runs Ini and
    /// attaches the click listener.
    /// </summary>
    public void StartIni() {
        if(isIni==0)
            Ini();
        
        // Roletype 0, 1 or 2 picks the portrait sprite; any other value leaves the current sprite.
        if(((RoleRankVo)Data).roletype==0){
            roleImage.spriteName="Public_01_033";
        }else if(((RoleRankVo)Data).roletype==1){
            roleImage.spriteName="Public_01_031";
        }else  if(((RoleRankVo)Data).roletype==2){
            roleImage.spriteName="Public_01_078";
        }
        
       level.text=((RoleRankVo)Data).level.ToString();
       rolename.text=((RoleRankVo)Data).rame.ToString();
       // N0 groups thousands with no decimals in the current culture, for example 1234567 becomes
       // "1,234,567".
       battleHp.text=string.Format("{0:N0}",((RoleRankVo)Data).strategy);
       setRankNum(((RoleRankVo)Data).rank.ToString());
       // One clone per entry in battledDragonList, parented to node[i], so node needs at least
       // that many entries. Clones from earlier calls are not removed.
       for(int i=0;i<((RoleRankVo)Data).battledDragonList.Count;i++) {
            int Dino=((RoleRankVo) Data).battledDragonList[i];
            equipDino  ed=Instantiate( equipDino,node[i].transform.position, node[i].rotation)
                      as  equipDino;
            ed.name="equipdino"+i;           
            ed.transform.parent=node[i];
            ed.transform.localScale=node[i].localScale;
            // The position is zeroed after parenting, so the clone sits at its node's origin with
            // the node's scale.
            ed.transform.localPosition=new Vector3(0,0,0);
            
            BattleDragonConfig battlevo=(BattleDragonConfig)CacheManager.battleDragonConfigMap[Dino];
            // Profession 0 maps to StartIni(7), and 1 to 6 pass through unchanged. Any other value
            // skips StartIni, but setQuality still runs.
            if(battlevo.profession==0) {
                ed.StartIni(7);
            }else if(battlevo.profession==1) {
                ed.StartIni(1);
            }else if(battlevo.profession==2) {
                ed.StartIni(2);
            }else if(battlevo.profession==3) {
                ed.StartIni(3);
            }else if(battlevo.profession==4) {
                ed.StartIni(4);
            }else if(battlevo.profession==5) {
                ed.StartIni(5);
            }else if(battlevo.profession==6) {
                ed.StartIni(6);
            }
            ed.setQuality(battlevo.quality);
       }
    }

    /// <summary>
    /// The digit count chooses the slots. "7" gives blank, blank, 7, blank. "42" gives blank, 4, 2,
    /// blank. Three digits fill slots 1 to 3, and four fill all four. Longer strings leave the
    /// sprites unchanged.
    /// </summary>
    void setRankNum(string nu) {
        char[]  ss=nu.ToCharArray();
        int n=ss.Length;
        switch(n) {
          case 0:
             for(int i=0;i<4;i++) {
                 setspriteName(rans[i],null);
             }    
             break;
        case 1:
             setspriteName(rans[0],null);
             setspriteName(rans[1],null);
             setspriteName(rans[2],ss[0]);
             setspriteName(rans[3],null);
             break;
        case 2:
             setspriteName(rans[0],null);
             setspriteName(rans[1],ss[0]);
             setspriteName(rans[2],ss[1]);
             setspriteName(rans[3],null);   
             break;
        case 3:
             setspriteName(rans[0],null);
             setspriteName(rans[1],ss[0]);
             setspriteName(rans[2],ss[1]);
             setspriteName(rans[3],ss[2]);
             break;
        case 4:
             for(int i=0;i<4;i++) {
                 setspriteName(rans[i],ss[i]);
             }    
             break;
        }
    }
     
     /// <summary>
     /// A non-null value appends its text to "num_02_00", so '5' gives "num_02_005". Null clears
     /// the sprite name.
     /// </summary>
     void setspriteName(UISprite spr,object c) {  
        if(c!=null) { 
           string suffix="";
            suffix="num_02_00";
            spr.spriteName=suffix+c.ToString();
        }else {
            spr.spriteName=string.Empty;
        }
     }

     /// <summary>
     /// Clears all rank digit sprites.
     /// </summary>
     void setZero() {
         foreach(UISprite  spr in rans) {
             spr.spriteName=string.Empty;
         }
     }
	
	void Update () {
	}
}

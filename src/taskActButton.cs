/*
 * Acts as one shortcut row whose behaviour depends on its GameObject name, prop1 to prop8 without
 * prop4. The name selects the label text and the action run when the Button child is clicked. For
 * prop5 and prop7 it also decides whether the button is enabled. Setup runs once, on the first
 * enable.
 */
using UnityEngine;

public class taskActButton : MonoBehaviour
{
    public GameObject goBtn;
    private int inded;
    void OnEnable()
    {
        INI();
    }

    private void INI()
    {
        // inded limits setup to the first enable. FindIni must come first because the other three
        // steps use goBtn, which it replaces with the child named Button.
        if (inded == 0)
        {
            inded = 1;
            FindIni();
            setListen();
            localset();
            JudgeBtn();
        }
    }

	void localset()
	{
		string language = GameAppCs.SP.GetLocalizeStr();
        // The row's own UILabel gets the name-specific text; names not listed keep their current
        // text.
        UILabel m1 = transform.GetComponent<UILabel>();
        switch (this.name)
        {
            case "prop1": m1.text = CacheManager.languageConfigMap[language + "5343"].Desc; break;
            case "prop2": m1.text = CacheManager.languageConfigMap[language + "5344"].Desc; break;
            case "prop3": m1.text = CacheManager.languageConfigMap[language + "5345"].Desc; break;
            case "prop5": m1.text = CacheManager.languageConfigMap[language + "5348"].Desc; break;
            case "prop6": m1.text = CacheManager.languageConfigMap[language + "5349"].Desc; break;
            case "prop7": m1.text = CacheManager.languageConfigMap[language + "5350"].Desc; break;
            case "prop8": m1.text = CacheManager.languageConfigMap[language + "5524"].Desc; break;
            default: break;
        }
        UILabel l1 = goBtn.transform.Find("Label").GetComponent<UILabel>();
        l1.text = CacheManager.languageConfigMap[language + "5342"].Desc;
		
	}
    private void FindIni()
    { 
        goBtn =this.transform.Find("Button").gameObject;
    }
    private void setListen()
    {
        UIEventListener.Get(goBtn.gameObject).onClick = OnClik;
        
    }

    void OnClik(GameObject obj)
    {
        switch (this.name)
        {
            case "prop1":GameAppCs.SP.GotoMap(); break;
            case "prop2":  
                 GameAppCs.SP.Ui2dManager.HidenUIByName2(RewardActive.NAME);
                // GetGoodsCode returning 0 means nothing can be produced; any other value is used
                // directly as the ProducePos suffix.
                int goodscode=  BubbleManager.SP.GetGoodsCode();
                if (goodscode==0)         //  没有可以生产的
                {
                    // With no goods to produce, the camera target cycles through the stored
                    // positions 2, 13, 14 and 15. The ifs are not chained, but all test the value
                    // read before any write, so only one rewrites the key: reading 13 stores 14
                    // and moves to ProducePos13. With no key yet, 2 is stored and used, so the
                    // first two visits both use ProducePos2.
                    int camePos = 2;
                    if (PlayerPrefs.HasKey("camePos"))                      //  切换0_0
                    {
                        camePos = PlayerPrefs.GetInt("camePos");
                        if (camePos == 2)
                        {
                            PlayerPrefs.DeleteKey("camePos");
                            PlayerPrefs.SetInt("camePos", 13);
                        }
                        if (camePos == 13)
                        {
                            PlayerPrefs.DeleteKey("camePos");
                            PlayerPrefs.SetInt("camePos", 14);
                        }
                        if (camePos == 14)
                        {
                            PlayerPrefs.DeleteKey("camePos");
                            PlayerPrefs.SetInt("camePos", 15);
                        }
                        if (camePos == 15)
                        {
                            PlayerPrefs.DeleteKey("camePos");
                            PlayerPrefs.SetInt("camePos", 2);
                        }
                    }
                    else
                    {
                        PlayerPrefs.SetInt("camePos", 2);
                    }
                     
                    GameAppCs.SP.game2d.setFunctionPos("ProducePos" + camePos);
                }
                else
                {
                    //有就是前往某仓库查看
                    GameAppCs.SP.game2d.setFunctionPos("ProducePos" + goodscode); 
                }
                break;
            case "prop3":GameAppCs.SP.Ui2dManager.HidenUIByName2(RewardActive.NAME);
                        GameAppCs.SP.game2d.setFunctionPos("tradePos"); break;
            // prop5 and prop7 both request the PvP list.
            case "prop5":  HttpSendManager.SP.getPvpList(); break;
            case "prop6": HttpSendManager.SP.sendBuyExpore(); break;
            case "prop7":HttpSendManager.SP.getPvpList(); break;
            case "prop8": GameAppCs.SP.Ui2dManager.HidenUIByName2(RewardActive.NAME); HttpSendManager.SP.SendRefleshequip(); break;
            default: break;
        } 
    }


    //界面增添按钮时候请扩展0_0
    private void JudgeBtn()
    {


        // Only prop5 and prop7 depend on the combat function being unlocked; other rows are left
        // as they are.
        switch (this.name)
        {
            
            case "prop5" : 
            case "prop7":  
                if (PlayerFuncManager.SP.IsCombetFunctionUnlock())
                {
                    setBtn(true);
                }
                else
                {
                    setBtn(false);
                }
                break;
            default: break;


        }




    }

    private void setBtn(bool en)
    {
        UISprite s1 = goBtn.transform.Find("Background").GetComponent<UISprite>();
        UISprite s2 = goBtn.transform.Find("Background_1").GetComponent<UISprite>();
        // Disabling the BoxCollider stops clicks, and the grey sprite marks the button as
        // unavailable.
        if (!en)
        {
            s1.spriteName = "HY_01_004";
            s2.spriteName = "HY_01_004";
            goBtn.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            s1.spriteName = "public_01_011";
            s2.spriteName = "public_01_011";
            goBtn.GetComponent<BoxCollider>().enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}

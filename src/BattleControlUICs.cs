/*
 * Drives the battle control bar. OnEnable finds the pause, speed and skip buttons, routes all
 * their clicks to one handler, fills localized labels, restores the saved speed, and shows an
 * animated progress bar for instance battles outside the newbie guide. Pausing, speed changes and
 * skipping go through FightManager. The chosen speed is stored in PlayerPrefs under BattleSpeed,
 * so it carries over to later battles. Whether the skip button shows depends on the user's
 * remaining skip count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleControlUICs : UIBaiscCs 
{
    private UIButton mPause;
    private UIButton mRate;
    private UIButton mSkip;

    public GameObject progressAll;
    public UILabel progressLable;
    public UISprite progressIcon;
    public UISlider progress;

    /// <summary>
    /// stateText1 labels the button while the battle runs, stateText2 while it is paused.
    /// </summary>
    private string stateText1 = string.Empty;
    private string stateText2 = string.Empty;

    /// <summary>
    /// The rate button toggles between 1 and 2; a stored value other than these stays unchanged on
    /// click.
    /// </summary>
    private int speed = 1;

    public static string NAME = "BattleControlUICs";


    void OnEnable()
    {
        GameObject control = transform.GetChild(0).FindChild("TopRight").gameObject;
        mPause = control.transform.FindChild("Pause").GetComponent<UIButton>();
        mRate = control.transform.FindChild("Rate").GetComponent<UIButton>();
        // The skip button is looked up by name across the whole scene and cached, so later enables
        // reuse it.
        if (mSkip == null)
        {
            mSkip = GameObject.Find("Skip").GetComponent<UIButton>();
        }

        control.transform.FindChild("Pause").transform.FindChild("Play").gameObject.SetActive(false);
        control.transform.FindChild("Pause").transform.FindChild("Pause").gameObject.SetActive(true);
       

        UIEventListener.Get(mPause.gameObject).onClick = OnClickSelectCard;
        UIEventListener.Get(mRate.gameObject).onClick = OnClickSelectCard;
        UIEventListener.Get(mSkip.gameObject).onClick = OnClickSelectCard;

        // Localized text keys are the language prefix followed by a numeric id.
        string lang = GameAppCs.SP.GetLocalizeStr();


        Debug.Log(CacheManager.languageConfigMap[lang + 10143].Desc);
        mSkip.gameObject.transform.FindChild("Label").transform.GetComponent<UILabel>().text = CacheManager.languageConfigMap[lang + 20042].Desc;
        mRate.gameObject.transform.FindChild("Label").transform.GetComponent<UILabel>().text = CacheManager.languageConfigMap[lang + 20043].Desc;
        mPause.gameObject.transform.FindChild("Label").transform.GetComponent<UILabel>().text = CacheManager.languageConfigMap[lang + 20046].Desc;
        stateText1 = CacheManager.languageConfigMap[lang + 20046].Desc;
        stateText2 = CacheManager.languageConfigMap[lang + 20045].Desc;

        mRate.transform.FindChild("1").gameObject.SetActive(true);
        mRate.transform.FindChild("2").gameObject.SetActive(false);

        // Restores the last chosen speed, defaulting to 1, and applies it unless the battle is
        // paused.
        speed = PlayerPrefs.GetInt("BattleSpeed", 1);

        ChangeSpeed();

        if (FightManager.SP.isBattleDef && !NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID !=23)
        {
            progressAll.SetActive(true);
            StartCoroutine(ChangeProgressIcon());
            ChangeProgressLable();
        }

        // setSkipBtnState may show the button, but the next line hides it, so it stays hidden
        // until setSkipBtnState is called again.
        setSkipBtnState();

        mSkip.gameObject.SetActive(false);
    }

    private IEnumerator ChangeProgressIcon()
    {
        int i = 1;
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            // Cycles sprite frames 1 to 6, one every 0.2 s, for as long as the coroutine runs.
            if (i == 7)
            {
                i = 1;
            }
            progressIcon.spriteName = "Tyrannosaurus_concept_01_08_H0010000_" + i;
            i++;
        }
    }


    private void ChangeProgressLable()
    {
        // Progress is counted in tenths: a value of 7 sets the slider to 0.7 and the label to 70%.
        progress.value = (float)FightManager.SP.instancevo.progress * 0.1f;
        string lang = GameAppCs.SP.GetLocalizeStr();
        progressLable.text = CacheManager.languageConfigMap[lang + 10262].Desc + " " + FightManager.SP.instancevo.progress * 10 + "%";
    }

    private void OnClickSelectCard(GameObject obj)
    {
        if (mPause.gameObject == obj)
        {
            UnityEngine.Debug.Log("按下了暂停");
            // Both branches call FightPause; the current pause state only decides which icon and
            // label the button shows afterwards.
            if (FightManager.SP.GetIsPause())
            {
                obj.transform.FindChild("Play").gameObject.SetActive(false);
                obj.transform.FindChild("Pause").gameObject.SetActive(true);
                obj.transform.FindChild("Label").GetComponent<UILabel>().text = stateText1;
                FightManager.SP.FightPause();
            }
            else
            {
                obj.transform.FindChild("Play").gameObject.SetActive(true);
                obj.transform.FindChild("Pause").gameObject.SetActive(false);
                obj.transform.FindChild("Label").GetComponent<UILabel>().text = stateText2;
                FightManager.SP.FightPause();
            }
        }
        else if (mRate.gameObject == obj)
        {
           Debug.Log("按下了加速1");
           // The new speed is saved even when ChangeSpeed skips applying it because the battle is
           // paused.
           if (speed == 1)
           {
               speed = 2;
           }
           else if (speed == 2)
           {
               speed = 1;
           }
           
           ChangeSpeed();
           PlayerPrefs.SetInt("BattleSpeed", speed);
           
          
        }
        else if (mSkip.gameObject == obj)
        {
            Debug.Log("按下了跳过");      
            // Disabling the collider stops further clicks from skipping again.
            mSkip.GetComponent<BoxCollider>().enabled = false;
            FightManager.SP.FightSkip();
            // Skips made during the newbie guide do not spend a skip charge.
            if (!NewbieGuideManager.Instance.isGuide)
            {
                HttpSendManager.SP.reduceOneSkipTimes();
            }
        }
    }

    public void setSkipBtnState()
    {
        // With a positive skip count the button shows the remaining count, except during the
        // guide, where the count label is blank.
        if (CacheManager.SP.userVo.Skiptime > 0)
        {
            mSkip.gameObject.SetActive(true);
            string lang = GameAppCs.SP.GetLocalizeStr();
            string text = CacheManager.languageConfigMap[lang + 5455].Desc + "  ";
            if(!NewbieGuideManager.Instance.isGuide)
            {
                mSkip.transform.Find("laseSkiptime").GetComponent<UILabel>().text = text + CacheManager.SP.userVo.Skiptime.ToString();
            }
            else
            {
                mSkip.transform.Find("laseSkiptime").GetComponent<UILabel>().text = string.Empty;
            }
            
        }
        else {
            mSkip.gameObject.SetActive(false);
        }
        
    }

    private void ChangeSpeed()
    {
        // While paused, neither the icon nor the fight speed changes.
        if (!FightManager.SP.GetIsPause())
        {
            if (speed == 1)
            {
                mRate.transform.FindChild("1").gameObject.SetActive(true);
                mRate.transform.FindChild("2").gameObject.SetActive(false);
            }
            else
            {
                mRate.transform.FindChild("2").gameObject.SetActive(true);
                mRate.transform.FindChild("1").gameObject.SetActive(false);
            }
            FightManager.SP.FightAddSpeed(speed);
        }
    }

    
    
}

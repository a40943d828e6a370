/*
 * Runs a tabbed message panel with five buttons and five views. On first use, Ini pairs each
 * button with its view, attaches one click handler to all buttons, sets localized labels and
 * selects tab 0. SetState restyles the buttons, activates the chosen view and sets whether the
 * territory button is shown. On enable the panel may jump to the territory view and refreshes four
 * of its views. Close clears the competition and report content, resets a ChatManager flag and
 * hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Message主界面
/// </summary>
public class warMessage : UIBaiscCs
{
    /// <summary>
    /// close按钮
    /// </summary>
    public UIButton Close;
    /// <summary>
    /// CompetMess打开按钮
    /// </summary>
    public UIButton ButtonCompetition;
    /// <summary>
    /// RankMess打开按钮
    /// </summary>
    public UIButton ButtonRankCom;
    /// <summary>
    /// RankTemMess打开按钮
    /// </summary>
    public UIButton ButtonRankTerr;
    /// <summary>
    /// TerrMess打开按钮
    /// </summary>
    public UIButton ButtonTerritory;
    /// <summary>
    /// MainReport打开按钮
    /// </summary>
    public UIButton ButtonReport;
    /// <summary>
    /// CompetMess
    /// </summary>
    public CompetMess MainCompetition;
    /// <summary>
    /// RankMess
    /// </summary>
    public RankMess MainRanking;
    /// <summary>
    /// RankTerrMess
    /// </summary>
    public RankTerrMess MainRankTerr;
    /// <summary>
    /// MainReport
    /// </summary>
    public reportMessage MainReport;
    /// <summary>
    /// TerrMess
    /// </summary>
    public TerrMess MainTerritory;

    int go = 0;
    int a = 0;
    /// <summary>
    /// Set to 1 by Ini once the one-time setup has run.
    /// </summary>
    int c = 0;

    /// <summary>
    /// butts and views are parallel lists: index i of one pairs with index i of the other, and
    /// SetState's index selects both (0 competition, 1 rank, 2 rank territory, 3 report, 4
    /// territory).
    /// </summary>
    protected List<UIButton> butts = new List<UIButton>();
    protected List<GameObject> views = new List<GameObject>();

    public static string NAME = "warMessage";
    #region 界面初始化
    void Ini()
    {
        if (c == 0)
        {
            findIni();
            setlisten();
            localset();
            // c is set before SetState(0) because SetState calls Ini; setting it afterwards would
            // make Ini and SetState call each other without end.
            c = 1;
            SetState(0);
        }
    }
    void findIni()
    {
        // Only butts is cleared here; views is filled just once because Ini guards this call.
        butts.Clear();
        butts.Add(ButtonCompetition);
        butts.Add(ButtonRankCom);
        butts.Add(ButtonRankTerr);
        butts.Add(ButtonReport);
        butts.Add(ButtonTerritory);
        views.Add(MainCompetition.gameObject);
        views.Add(MainRanking.gameObject);
        views.Add(MainRankTerr.gameObject);
        views.Add(MainReport.gameObject);
        views.Add(MainTerritory.gameObject);
    }
    void generate()
    {
        // MainReport is not refreshed here; its rows are rebuilt by its own OnEnable when its view
        // is activated.
        MainCompetition.StartIni();
        MainRanking.StartIni();
        MainRankTerr.StartIni();
        MainTerritory.StartIni();
    }
    void JudgeBtn()
    {
        // The territory button is shown only at Battlelevel 25 or above; this check runs on every
        // click, on every SetState and on enable.
        if (CacheManager.SP.userVo.Battlelevel < 25)
        {
            ButtonTerritory.gameObject.SetActive(false);
        }
        else
        {
            ButtonTerritory.gameObject.SetActive(true);
        }
    }
    //按钮监听
    void setlisten()
    {
        UIEventListener.Get(Close.gameObject).onClick = Onclick;
        UIEventListener.Get(ButtonCompetition.gameObject).onClick = Onclick;
        UIEventListener.Get(ButtonRankCom.gameObject).onClick = Onclick;
        UIEventListener.Get(ButtonRankTerr.gameObject).onClick = Onclick;
        UIEventListener.Get(ButtonTerritory.gameObject).onClick = Onclick;
        UIEventListener.Get(ButtonReport.gameObject).onClick = Onclick;
    }
    //监听按钮回调
    void Onclick(GameObject obj)
    {
        JudgeBtn();
        if (obj == Close.gameObject)
        {
            // Closing clears the competition children and the report rows; delet(0) also resets
            // the report flags to "none".
            MainCompetition.deleteChilds();
            MainReport.delet(0);
            ChatManager.SP.isOccupy = 0;
            GameAppCs.SP.Ui2dManager.HidenUIByName2(warMessage.NAME);
        }
        else if (obj == ButtonCompetition.gameObject)
        {
            SetState(0);
        }
        else if (obj == ButtonRankCom.gameObject)
        {
            SetState(1);
        }
        else if (obj == ButtonRankTerr.gameObject)
        {
            SetState(2);
        }
        else if (obj == ButtonReport.gameObject)
        {
            SetState(3);
        }
        else if (obj == ButtonTerritory.gameObject)
        {
            // When bullyucode is not "none", the territory view opens with 2 passed to
            // MainTerritory.SetAct.
            if (CacheManager.SP.userVo.bullyucode != "none")
            {
                SetState(4, 2);
            }
            else
            {
                SetState(4);
            }
        }
    }
    /// <summary>
    /// 设置Btn是否被选择
    /// </summary>
    /// <param name="b"></param>
    private void SetButtons(int b)
    {
        for (int i = 0; i < butts.Count; i++)
        {
            // Inactive buttons, such as a hidden territory button, keep their previous look.
            if (butts[i].gameObject.activeInHierarchy == true)
            {
                UISprite BeSelectedButton = butts[i].gameObject.transform.FindChild("back").GetComponentInChildren<UISprite>();
                UISprite NotBeSelectedButton = butts[i].gameObject.transform.FindChild("Background").GetComponentInChildren<UISprite>();
                UILabel label = butts[i].transform.Find("Label").GetComponent<UILabel>();

                // The selected button shows its "back" sprite at the button's scale, shrinks
                // "Background" to 0.01 and makes its label fully opaque; the other buttons get the
                // reverse, with label alpha 0.6.
                if (i == b)
                {
                    BeSelectedButton.transform.localScale = butts[i].transform.localScale;
                    NotBeSelectedButton.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                    label.alpha = 1;
                }
                else
                {
                    label.alpha = 0.6f;
                    BeSelectedButton.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                    NotBeSelectedButton.transform.localScale = butts[i].transform.localScale;
                }
            }
        }
    }
    /// <summary>
    /// 设置主界面状态
    /// </summary>
    /// <param name="i"></param>
    /// 
    public void SetState(int i, int ind = 0)
    {
        Ini();
        // SetButtons runs before JudgeBtn, so the styling uses the territory button's visibility
        // from the previous check.
        SetButtons(i);
        setViews(i, ind);
        JudgeBtn();
    }

    void setViews(int k, int ind = 0)
    {
        // Only view k stays active; a k outside 0–4 hides every view.
        for (int i = 0; i < views.Count; i++)
        {
            if (i == k)
            {
                views[i].gameObject.SetActive(true);
            }
            else
            {
                views[i].gameObject.SetActive(false);
            }
        }
        if (k == 4)
        {
            MainTerritory.SetAct(ind);
        }
    }
    #endregion
    void Start()
    {

    }
    void OnEnable()
    {
        Ini();
        // c is always 1 after Ini; a result of "F" or a bullyucode other than "none" opens the
        // territory view with index 2 on each enable.
        if (c==1)
        {
            if (warReportData.SP.result == "F")
            {
                SetState(4, 2);
            }
            else  if (CacheManager.SP.userVo.bullyucode != "none")
            {
                SetState(4, 2);
            }
        }
        generate();
        JudgeBtn();
    }

    void battleBack()
    {

    }


    void localset()
    {
        // Each label's text is looked up by the locale string followed by a code.
        string local = GameAppCs.SP.GetLocalizeStr();
        UILabel lablcompe = ButtonCompetition.GetComponentInChildren<UILabel>();
        UILabel lablRankCom = ButtonRankCom.GetComponentInChildren<UILabel>();
        UILabel lablrank = ButtonRankTerr.GetComponentInChildren<UILabel>();
        UILabel lablrecord = ButtonReport.GetComponentInChildren<UILabel>();
        UILabel lablterr = ButtonTerritory.GetComponentInChildren<UILabel>();
        lablcompe.text = CacheManager.languageConfigMap[local + "5108"].Desc;
        lablRankCom.text = CacheManager.languageConfigMap[local + "5246"].Desc;
        lablrank.text = CacheManager.languageConfigMap[local + "5109"].Desc;
        lablterr.text = CacheManager.languageConfigMap[local + "5110"].Desc;
        lablrecord.text = CacheManager.languageConfigMap[local + "5111"].Desc;
    }
    void Update()
    {
    }

}

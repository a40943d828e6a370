/*
 * Shows one of two survive-challenge panels: the dragon choose view, or the team view with each
 * dragon's name and life bar and the highest level reached. OnEnable forces the choose view while
 * the team is empty, and otherwise follows SurviveManager.showView. The buttons go to the
 * formation scene in survive mode, open a confirmation popup for giving up, or close back to the
 * world.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 生存挑战：1 选龙页，2 队伍页（生命值、最高关卡、挑战、放弃）
/// </summary>
public class LiveChallenge : UIBaiscCs
{
    public static string NAME = "LiveChallenge";

    public LiveChooseView chooseView;
    public GameObject teamView;
    public UILabel stepLabel;
    //队伍条目模板：子物体"Label"名字，"Life"生命条
    public GameObject teamItemOrg;
    public UIGrid teamGrid;
    public GameObject fightBtn;
    public GameObject giveUpBtn;
    public GameObject closeBtn;

    private List<GameObject> teamItems = new List<GameObject>();

    void Start()
    {
        UIEventListener.Get(fightBtn).onClick = OnClik;
        UIEventListener.Get(giveUpBtn).onClick = OnClik;
        UIEventListener.Get(closeBtn).onClick = OnClik;
    }

    void OnEnable()
    {
        showView(SurviveManager.SP.upDragList.Count == 0 ? 1 : SurviveManager.SP.showView);
        SurviveManager.SP.ShowIcons();
    }

    public void showView(int view)
    {
        chooseView.gameObject.SetActive(view == 1);
        // Any view value other than 1 shows the team panel.
        teamView.SetActive(view != 1);
        if (view == 1)
        {
            chooseView.Refresh();
        }
        else if (SurviveManager.SP.upDragList.Count == 0)
        {
            //刚加入队伍：重新获取生存数据，回包后以队伍页打开
            SurviveManager.SP.showView = 2;
            HttpSendManager.SP.SendGetSurvive();
        }
        else
        {
            RefreshTeam();
        }
    }

    private void RefreshTeam()
    {
        // Old rows are destroyed before the rebuild, so repeated refreshes do not pile up.
        for (int i = 0; i < teamItems.Count; i++)
        {
            Destroy(teamItems[i]);
        }
        teamItems.Clear();
        // A negative highLevel is shown as 0.
        stepLabel.text = Mathf.Max(SurviveManager.SP.highLevel, 0).ToString();
        foreach (SurviveDragVo vo in SurviveManager.SP.upDragList)
        {
            GameObject obj = NGUITools.AddChild(teamGrid.gameObject, teamItemOrg);
            obj.transform.Find("Label").GetComponent<UILabel>().text = CacheManager.battleDragonConfigMap[vo.battledragoncode].dragon_name;
            // The life bar is dragonLife / maxDragonLife, so 30 of 120 gives 0.25; a max of 0 or
            // less shows an empty bar instead of dividing by zero.
            obj.transform.Find("Life").GetComponent<UISprite>().fillAmount = vo.maxDragonLife > 0 ? vo.dragonLife / (float)vo.maxDragonLife : 0f;
            obj.SetActive(true);
            teamItems.Add(obj);
        }
        teamGrid.Reposition();
    }

    private void OnClik(GameObject obj)
    {
        if (obj == fightBtn)
        {
            //去布阵，布阵界面的战斗按钮发起生存战斗
            SurviveManager.SP.survive2Formation = true;
            // FormationCs checks survive2Formation to work on the survive team instead of the
            // normal formation, so it must be set before switching scenes.
            FightManager.SP.inBattle = true;
            GameAppCs.SP.GotoFormation();
        }
        else if (obj == giveUpBtn)
        {
            // The popup arguments are positional: "d", two nulls, the button label, then "OK",
            // "Cancel" and "delsurviveDragon". LiveChooseView uses the same layout.
            ArrayList ar = new ArrayList();
            ar.Add("d");
            ar.Add(null);
            ar.Add(null);
            ar.Add(giveUpBtn.GetComponentInChildren<UILabel>().text);
            ar.Add("OK");
            ar.Add("Cancel");
            ar.Add("delsurviveDragon");
            GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, 7, true, ar);
        }
        else if (obj == closeBtn)
        {
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
            // Closing hides this UI and returns to the player's own world, looked up by ucode.
            GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
        }
    }

    /// <summary>
    /// 确认放弃：结算本次挑战
    /// </summary>
    public void Recall_down()
    {
        HttpSendManager.SP.SendSurviveFightMark();
    }
}

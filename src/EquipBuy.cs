/*
 * Drives an equipment-buy screen that shows a three-slot or six-slot grid, picked from
 * EquipData.SP.refreshHit.Count. Each grid has two copies, one in each of two clipped panels. A
 * refresh plays a bar sweep whose clip offsets reveal the incoming copy over the outgoing one.
 * ChangePage then swaps the now/other roles of pages and panels. A refresh click either takes the
 * free path when equCount is above zero, or builds an EquipAction.refleshequip request and opens a
 * confirm popup showing the diamond cost. ChangePageType has to run before RecallRefresh when the
 * slot count changes, because the sweep shows and animates whatever otherPage is at that moment.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;

public class EquipBuy:UIBaiscCs {
    public static string NAME = "EquipBuy";

    public EveryIcons threePage;   
    public EveryIcons sixPage;
    public EveryIcons threePage_1;
    public EveryIcons sixPage_1;
    public GameObject closeBtn;
    public GameObject refreshBtn;
    public UILabel unstabel;      //绑定钻石
    public UILabel power;        //本身钻石
    public UILabel money;         //金币
    public UILabel freeTime;      //免费刷新次数
    public UILabel nextTime;      //刷新需要的钻石
    public List<UISprite> Lights;

    public UILabel titleLabel;
    public UILabel refreshLabel;
    public UILabel nextTimeLabel;
    public UILabel freeTimeLabel;

    public GameObject rayBar;
    public UIPanel eqpPanel;
    public UIPanel eqpPanel_1;

    private EveryIcons nowPage;
    private EveryIcons otherPage;

    private UIPanel nowPanel;
    private UIPanel otherPanel;

    private const float oriBarX = -761.8259f;

    private float nowPanelOffsetX = 100;
    private float otherPanelOffsetX = -1604.87f;
    private int num = 0;

    WeaponIni weaponIni;

    private bool isChangePageType = false;

	/// <summary>
	/// Texts are set once per instance, in Awake, by joining the locale prefix with a numeric key
	/// (prefix plus "15284" for the title). OnEnable does not set them again.
	/// </summary>
	void Awake(){
		string language = GameAppCs.SP.GetLocalizeStr ();
		
		titleLabel.text = CacheManager.languageConfigMap[language + "15284"].Desc;
        refreshLabel.text = CacheManager.languageConfigMap[language + "15339"].Desc;
		nextTimeLabel.text = CacheManager.languageConfigMap[language + "15340"].Desc;
        freeTimeLabel.text = CacheManager.languageConfigMap[language + "15341"].Desc;
	}

    /// <summary>
    /// Runs on every show. WeaponIni is created before freeTimeset, which reads the free count
    /// through it. setvalue(true) must come before PlayAnimationPos, which iterates nowPage.pages.
    /// </summary>
    void OnEnable() {
        weaponIni = new WeaponIni();
        userInfoset();
        setvalue(true);
        setListn();
        freeTimeset();
        PlayAnimationPos();
        StartCoroutine(GuidEquip());
    }

    /// <summary>
    /// After half a second, and only during guide step 6, sets clickNo to 2 and aims a 390 by 102
    /// touch area at the refresh button, nudged 0.2 units right. RecallRefresh later moves the
    /// guide on to clickNo 3.
    /// </summary>
    IEnumerator GuidEquip()
    {
        yield return new WaitForSeconds(0.5f);
        if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 6)
        {
            NewbieGuideManager.Instance.HideMask();
            NewbieGuideManager.Instance.nowGuide.clickNo = 2;
            Vector3 pos = refreshBtn.transform.position + new Vector3(0.2f,0,0);
            NewbieGuideManager.Instance.SetTouchArea(pos, new Vector2(390, 102), NewbieGuideManager.PostionType.UIPosition, true);
        }
    }

    /// <summary>
    /// Both buttons share Onclik. onClick is assigned rather than added to, so repeated OnEnable
    /// calls replace the handler instead of stacking copies.
    /// </summary>
    void setListn() {
        UIEventListener.Get(closeBtn).onClick = new UIEventListener.VoidDelegate(Onclik);
        UIEventListener.Get(refreshBtn).onClick = new UIEventListener.VoidDelegate(Onclik);
    }

    void Onclik(GameObject obj)
    {
        if (obj == closeBtn)
            closefun();
        if (obj == refreshBtn)
            refreshfun();
    }

    /// <summary>
    /// Uses the "A3" medal tier, or falls back to "A" when no "A3" medal applies (5). The task is
    /// reported when the tier exceeds equCount by at least 5. Example: an active A3 silver medal
    /// gives 11; with equCount 6 the gap is 5 and the task is sent; with equCount 7 the gap is 4
    /// and it is not.
    /// </summary>
    void checkMedal() {
        int levelbase = getmedalsOk("A3");
        if (levelbase == 5) {
            levelbase = getmedalsOk("A");
        }
		int s = levelbase - CacheManager.SP.equCount;
		if (s >= 5) {
			HttpSendManager.SP.activeTaskInfo(true, EnumTask.System.提升荣誉勋章InEquip.AsInt());
		}
    }

    /// <summary>
    /// Returns the best tier among medals with state 1 whose name is str plus a suffix: 13 for
    /// gold, 11 for silver, 9 for copper, and 5 when none applies. Gold sets 13 outright, while
    /// silver and copper only raise the value, so the result is the maximum whatever the list
    /// order. An empty list yields 5.
    /// </summary>
    int getmedalsOk(string str) {
        long currsec = TimeIni.SP.currentTime;
        int nowMedalLevel = 5;
        if (CacheManager.SP.userVo.medals.Count > 0) {
            foreach (MedalVo medalvo in CacheManager.SP.userVo.medals) {
                if (medalvo.state == 1) {
                    if (medalvo.medal == (str + "_GOLD_Forever")) {
                        nowMedalLevel = 13;
                    } else if (medalvo.medal == (str + "_GOLD_30D")) {
                        // A timed medal counts while elapsed time is below dueSec. Example:
                        // startsec 1000, dueSec 500 → at currsec 1400, 400 − 500 < 0 counts; at
                        // 1500 the result is 0 and it no longer counts.
                        if (((currsec - medalvo.startsec) - medalvo.dueSec) < 0) {
                            nowMedalLevel = 13;
                        }
                    } else if (medalvo.medal == (str + "_SILVER_Forever")) {
                        if (nowMedalLevel <= 11) nowMedalLevel = 11;
                    } else if (medalvo.medal == (str + "_SILVER_30D")) {
                        if (((currsec - medalvo.startsec) - medalvo.dueSec) < 0) {
                            if (nowMedalLevel <= 11) nowMedalLevel = 11;
                        }
                    } else if (medalvo.medal == (str + "_COPPER_Forever")) {
                        if (nowMedalLevel <= 9) nowMedalLevel = 9;
                    } else if (medalvo.medal == (str + "_COPPER_30D")) {
                        if (((currsec - medalvo.startsec) - medalvo.dueSec) < 0) {
                            if (nowMedalLevel <= 9) nowMedalLevel = 9;
                        }
                    }

                }
            }
        }
        return nowMedalLevel;
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    void closefun()
    {
        // The static open flag is cleared before hiding. During guide step 6 the mask is shown
        // again and stepID set to 2, before GotoWorld is called with userVo.ucode.
        EquipData.open = false;
        GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
        if(NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 6)
        {
            NewbieGuideManager.Instance.ShowMask();
            NewbieGuideManager.Instance.stepID=2;
            TaskManager.SP.needOpenDirect = false;
        }
        GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
    }

    /// <summary>
    /// 刷新武器
    /// </summary>
    void refreshfun()
    {       
        // Input is blocked first. Within this class only RayBarAnimateOver, at the end of a sweep,
        // calls EnableEvent again. checkMedal runs with the equCount value from before this
        // refresh.
        DisableEvent();
        checkMedal();
        int count = CacheManager.SP.equCount;
      
        // A count above zero takes the free path: pay is cleared and ConnServer(true) is called
        // right after the time request. Zero or below sets pay and goes through the paid confirm
        // popup.
        if (count > 0)
        {
            GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BehaviorAction.getCurrentSec", string.Empty, true, false, string.Empty);
            EquipData.pay = false;
            weaponIni.ConnServer(true);
        }
        else
        {
            EquipData.pay = true;
            GoEquipPro();
			HttpSendManager.SP.activeTaskInfo (true, EnumTask.System.轻松购买武器InEquipBuy.AsInt ());
        }
    }

    /// <summary>
    /// Builds {"ucode":…,"buyType":"1","newGuide":…}, with newGuide "1" only during guide step 6
    /// and "0" otherwise. It formats template 5192 with equpFreshDiamondCost for the prompt.
    /// Nothing is sent here; showPop passes the protocol and params on to the popup.
    /// </summary>
    void GoEquipPro()
    {
        string language = GameAppCs.SP.GetLocalizeStr();
        StringBuilder st = new StringBuilder();
        string protocal = "EquipAction.refleshequip";
        string param = string.Empty;

        JsonWriter writer = new JsonWriter(st);
        writer.WriteObjectStart();
        writer.WritePropertyName("ucode");
        writer.Write(CacheManager.SP.userVo.ucode);
        writer.WritePropertyName("buyType");
        writer.Write("1");
        writer.WritePropertyName("newGuide");
        if(NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 6)
        {
            writer.Write("1");
        }
        else
        {
            writer.Write("0");
        }
        writer.WriteObjectEnd();
        param = st.ToString();
        string str = string.Format(CacheManager.languageConfigMap[language + "5192"].Desc,CacheManager.SP.equpFreshDiamondCost);
        showPop(protocal, param, str, "equip_time");
    }

    /// <summary>
    /// Packs seven entries in fixed order: "d", protocol, params, message, the labels from keys
    /// 5181 and 5182, then mark.
    /// </summary>
    void showPop(string protocal, string param, string str, string mark) {
        string language = GameAppCs.SP.GetLocalizeStr();
        ArrayList offerList = new ArrayList();
        offerList.Add("d");
        offerList.Add(protocal);
        offerList.Add(param);
        offerList.Add(str);
        string btn1nameStr = CacheManager.languageConfigMap[language + "5181"].Desc;
        string btn2nameStr = CacheManager.languageConfigMap[language + "5182"].Desc;
        offerList.Add(btn1nameStr);
        offerList.Add(btn2nameStr);
        offerList.Add(mark);
        //弹框
        GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, 7, true, offerList);
    }

    /// <summary>
    /// Hides all four pages, then shows the copy for the current count and pairs it with its twin
    /// as otherPage. Panels always reset to eqpPanel as current, matching the pairing ChangePage
    /// keeps: threePage and sixPage with eqpPanel, the _1 copies with eqpPanel_1. For any count
    /// other than 3 or 6, nowPage and otherPage keep earlier values, null on first show.
    /// </summary>
    public void setvalue(bool isNeedRefresh = true)
    {
        threePage.gameObject.SetActive(false);
        sixPage.gameObject.SetActive(false);
        threePage_1.gameObject.SetActive(false);
        sixPage_1.gameObject.SetActive(false);
        num = EquipData.SP.refreshHit.Count;

        nowPanel = eqpPanel;
        otherPanel = eqpPanel_1;
        if (num == 3)
        {
            threePage.isNeedRefresh = isNeedRefresh;
            threePage.gameObject.SetActive(true);
            nowPage = threePage;
            otherPage = threePage_1;
        }
        else if (num == 6)
        {
            sixPage.isNeedRefresh = isNeedRefresh;
            sixPage.gameObject.SetActive(true);
            nowPage = sixPage;
            otherPage = sixPage_1;
        }
    }

    /// <summary>
    /// During guide step 6, sets clickNo to 3 and aims a 750.4 by 250.12 touch area at the first
    /// item of the current page, so nowPage.pages needs at least one entry. Then it starts the
    /// sweep.
    /// </summary>
    public void RecallRefresh()
    {
        if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 6)
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 3;
            NewbieGuideManager.Instance.SetTouchArea(nowPage.pages[0].transform.position, new Vector2(750.4f, 250.12f), NewbieGuideManager.PostionType.UIPosition, true);
        }
        PlayAnimationShowRayBar();
    }

    /// <summary>
    /// Updates the labels and num without any animation or page swap.
    /// </summary>
    public void RecallBuyEquip()
    {
        userInfoset();
        freeTimeset();
        num = EquipData.SP.refreshHit.Count;
    }

    /// <summary>
    /// Sweep chain: 0.3 s fade-in, then PlayAnimationMoveRayBar (slide plus item pop-in), then
    /// PlayAnimationHideRayBar (0.1 s fade-out), then RayBarAnimateOver (swap pages, restore
    /// input). RayBarMove runs alongside until the slide ends.
    /// </summary>
    void PlayAnimationShowRayBar()
    {
        otherPage.gameObject.SetActive(true);
        rayBar.SetActive(true);
        // Must be reset before RayBarMove starts; the previous sweep left it true, and the loop
        // would otherwise exit at once.
        isPosAnimatOver = false;
        TweenAlpha ta = rayBar.GetComponent<TweenAlpha>();
        // The same TweenAlpha is reused by the fade-out with other values, so duration, from and
        // to are all set again each time.
        ta.ResetToBeginning();
        ta.duration = 0.3f;
        ta.from = 0;
        ta.to = 1;
        ta.SetOnFinished(PlayAnimationMoveRayBar);
        ta.PlayForward();
        StartCoroutine(RayBarMove());
    }

    bool isPosAnimatOver = false;
    /// <summary>
    /// Each frame, offsets both panels' clipping by how far the bar has moved from oriBarX, plus
    /// each panel's fixed base offset. Example: with the bar at -661.8259 (100 past the start),
    /// nowPanel gets 200 and otherPanel gets -1504.87. The first update lands a frame after start,
    /// because the yield comes first.
    /// </summary>
    IEnumerator RayBarMove()
    {
        TweenPosition tp = rayBar.GetComponent<TweenPosition>();
        Vector2 offset = Vector2.zero;
        Vector2 offset2 = Vector2.zero;

        while (!isPosAnimatOver)
        {
            //设置裁剪的偏移位置
            yield return null;
            offset.x = rayBar.transform.localPosition.x - oriBarX + nowPanelOffsetX;
            nowPanel.clipOffset = offset;
            offset2.x = rayBar.transform.localPosition.x - oriBarX + otherPanelOffsetX;
            otherPanel.clipOffset = offset2;
        }
    }

    /// <summary>
    /// Called when the fade-in finishes. It plays the slide from its start and launches the item
    /// pop-in at the same moment. The slide's end triggers the fade-out.
    /// </summary>
    void PlayAnimationMoveRayBar()
    {
        Debug.Log("1  PlayAnimationMoveRayBar");
        
        TweenPosition tp = rayBar.GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        tp.SetOnFinished(PlayAnimationHideRayBar);
        tp.PlayForward();

        PlayAnimationRefresh();
    }

    void PlayAnimationHideRayBar()
    {
        // Ends RayBarMove's loop at its next check, so the clip offsets stay where the slide
        // ended.
        isPosAnimatOver = true;
        Debug.Log("2  PlayAnimationHideRayBar");
        TweenAlpha ta = rayBar.GetComponent<TweenAlpha>();
        ta.duration = 0.1f;
        ta.from = 1;
        ta.to = 0;
        ta.ResetToBeginning();
        ta.SetOnFinished(RayBarAnimateOver);
        ta.PlayForward();
    }

    /// <summary>
    /// Hides the outgoing page, parks the bar back at oriBarX and rewinds its slide. ChangePage
    /// then makes the page just revealed into nowPage before PlayAnimationPos and the return of
    /// input.
    /// </summary>
    void RayBarAnimateOver()
    {
        Debug.Log("3  RayBarAnimateOver");
        nowPage.gameObject.SetActive(false);
        rayBar.SetActive(false);
        rayBar.transform.localPosition = new Vector3(oriBarX, 0, 0);
        ChangePage();
        TweenPosition tp = rayBar.GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        PlayAnimationPos();
        EnableEvent();
    }

    void PlayAnimationPos()
    {
        foreach (PageItemCs handler in nowPage.pages)
        {
            float mapPosTime = UnityEngine.Random.Range(0f, 1.51f);
            Vector3 upMap = new Vector3(handler.gameObject.transform.localPosition.x, handler.gameObject.transform.localPosition.y + 3.5f + mapPosTime, handler.gameObject.transform.localPosition.z);
            Vector3 downMap = new Vector3(handler.gameObject.transform.localPosition.x, handler.gameObject.transform.localPosition.y - 3.5f - mapPosTime, handler.gameObject.transform.localPosition.z);

            float timeall = 0.5f + mapPosTime;
        }
    }

    void PlayAnimationRefresh()
    {
        StartCoroutine(AfterSmall());
    }

    /// <summary>
    /// Waits one frame, stops each light's TweenAlpha and pins it fully opaque, and refreshes the
    /// labels. Then it scales every item of the incoming page from zero to full size.
    /// </summary>
    IEnumerator AfterSmall()
    {
        yield return null;
        foreach (UISprite sprite in Lights)
        {
            TweenAlpha ta = sprite.GetComponent<TweenAlpha>();
            ta.enabled = false;
            sprite.alpha = 1;
        }

        userInfoset();
        freeTimeset();
        float delaySum = 0;

        foreach (PageItemCs handler in otherPage.pages)
        {
            TweenScale ts = handler.gameObject.GetComponent<TweenScale>();
            ts.to = new Vector3(1, 1, 1);
            ts.from = new Vector3(0, 0, 0);
            ts.duration = 0.5f;
            // Reaches 80% of full size at 27.1% of the 0.5 s and about 95% near halfway, then
            // eases to full.
            ts.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.271f, 0.8f), new Keyframe(0.506f, 0.946f), new Keyframe(1, 1));
            ts.ResetToBeginning();
            // Incremented before use, so items start 0.08 s apart from the first: the first after
            // 0.08 s, the third after 0.24 s.
            delaySum = delaySum + 1;
            StartCoroutine(PlayAnimation(ts, delaySum * 0.08f));      
        }
    }

    IEnumerator PlayAnimation(TweenScale ts, float time)
    {
        yield return new WaitForSeconds(time);
        ts.PlayForward();
    }

    /// <summary>
    /// 刷新用户数据  
    /// </summary>
    void userInfoset() {
        // The two diamond values use N0, which adds group separators and drops decimals, e.g.
        // 12345 becomes "12,345" under an en-US culture.
        money.text = ConvertGoldLabel.GetConvertedGoldStr(CacheManager.SP.userVo.Gold);
        power.text = string.Format("{0:N0}", CacheManager.SP.userVo.Diamond);
        unstabel.text = string.Format("{0:N0}", CacheManager.SP.userVo.Diamond_Ustable);
    }

    /// <summary>
    /// While free refreshes remain, the cost label shows "-"; at zero or below it shows
    /// equpFreshDiamondCost.
    /// </summary>
    void freeTimeset()
    {
        freeTime.text = weaponIni.getFreeTime().ToString();
        if (weaponIni.getFreeTime() > 0)
        {
            nextTime.text = "-";
        }
        else
        {
            nextTime.text = CacheManager.SP.equpFreshDiamondCost.ToString();
        }
    }

    public void setBuy()
    {
        // Delegates to the current page, so setvalue must already have set nowPage.
        nowPage.setBuy();
    }

	/// <summary>
	/// Static, so any code can block or restore input. EnableEvent sets upperUICameraAble
	/// regardless of the mode active before DisableEvent.
	/// </summary>
	public static void DisableEvent()
	{
		GameAppCs.SP.ChangeUICameraMouseEvent ((int)CameraMouseEvent.DisableAllCamera);
	}
	
	public static void EnableEvent()
	{
		GameAppCs.SP.ChangeUICameraMouseEvent ((int)CameraMouseEvent.upperUICameraAble);
	}

    /// <summary>
    /// Acts only when refreshHit's count is 3 or 6 and the current page has the other size. It puts
    /// the new size's copy on the opposite panel as otherPage and flags the swap for ChangePage.
    /// Example: nowPage sixPage on eqpPanel, count now 3 → threePage_1 becomes otherPage, and after
    /// the sweep it is nowPage on eqpPanel_1.
    /// </summary>
    public void ChangePageType()
    {
        if (EquipData.SP.refreshHit.Count == 3 && nowPage != threePage && nowPage != threePage_1)
        {
            num = 3;
            isChangePageType = true;
            otherPage.gameObject.SetActive(false);
            if (nowPanel == eqpPanel)
            {
                threePage_1.gameObject.SetActive(true);
                otherPage = threePage_1;
            }
            else
            {
                threePage.gameObject.SetActive(true);
                otherPage = threePage;
            }
        }
        else if (EquipData.SP.refreshHit.Count == 6 && nowPage != sixPage && nowPage != sixPage_1)
        {
            num = 6;
            isChangePageType = true;
            otherPage.gameObject.SetActive(false);
            if (nowPanel == eqpPanel)
            {
                sixPage_1.gameObject.SetActive(true);
                otherPage = sixPage_1;
            }
            else
            {
                sixPage.gameObject.SetActive(true);
                otherPage = sixPage;
            }
        }
    }

    void ChangePage()
    {
        // Panels swap first, because the page choice below reads the new nowPanel.
        if(nowPanel == eqpPanel)
        {
            nowPanel = eqpPanel_1;
            otherPanel = eqpPanel;
        }
        else if(nowPanel == eqpPanel_1)
        {
            nowPanel = eqpPanel;
            otherPanel = eqpPanel_1;
        }

        // The flag is one-shot. With it set, nowPage becomes the other size's copy for the new
        // panel; without it, nowPage simply trades places with its twin.
        if (isChangePageType)
        {
            isChangePageType = false;
            if (nowPage == sixPage || nowPage == sixPage_1)
            {
                if (nowPanel == eqpPanel)
                {
                    nowPage = threePage;
                    otherPage = threePage_1;
                }
                else
                {
                    nowPage = threePage_1;
                    otherPage = threePage;
                }
            }
            else if (nowPage == threePage || nowPage == threePage_1)
            {
                if (nowPanel == eqpPanel)
                {
                    nowPage = sixPage;
                    otherPage = sixPage_1;
                }
                else
                {
                    nowPage = sixPage_1;
                    otherPage = sixPage;
                }
            }
        }
        else
        {
            if (nowPage == sixPage)
            {
                nowPage = sixPage_1;
                otherPage = sixPage;
            }
            else if (nowPage == sixPage_1)
            {
                nowPage = sixPage;
                otherPage = sixPage_1;
            }
            else if (nowPage == threePage)
            {
                nowPage = threePage_1;
                otherPage = threePage;
            }
            else if (nowPage == threePage_1)
            {
                nowPage = threePage;
                otherPage = threePage_1;
            }
        }
    }
}

/*
 * Shows a general confirm/cancel popup whose text, button captions and behaviour come from the
 * ArrayList held in the inherited Data field. Index 0 picks one or two buttons, 1 and 2 usually
 * hold an HTTP action name and its payload, 3 the message, 4 and 5 the button captions, and 6 a
 * mode tag. InitData stores the list, then Show lays out the buttons, applies the talent_Add
 * enable state, switches between the SpecialTip view and the plain tip, and finally calls the base
 * Show. Both buttons feed OnClik, which branches on the tag to send a request, call into another
 * UI, quit the application or close the popup, sometimes after a 0.1 second delay. On each enable,
 * a delayed coroutine also points the newbie guide's touch area at the confirm button during
 * certain guide steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;

public class popForForma : UIBaiscCs
{
    /// <summary>
    /// Key passed to the UI manager when this popup hides itself.
    /// </summary>
    public static string NAME = "popForForma";
    /// <summary>
    /// 弹框打开模式
    /// </summary>
    public enum popFormaType
    {
        POFT_Cir = 7,
    }
    /// <summary>
    /// Confirm button; Show moves it, and setSpecial toggles its collider and background sprites.
    /// </summary>
    public GameObject sureBtn;
    /// <summary>
    /// Alternate content, shown only for the "chargeExplore" tag and handed the whole Data list.
    /// </summary>
    public SpecialTip SpecObj;
    /// <summary>
    /// Plain tip content, hidden while SpecObj is shown.
    /// </summary>
    public GameObject nowTipobj;
    public GameObject closeBtn;
    public UILabel sureLabal;
    public UILabel clsLabal;
    public UILabel detail;


    private int initFlag = 0;

    //设置层
    private void setLayer()
    {
        if (Data[6] != null)
        {
            if (Data[6] == "equip_time" || Data[6].ToString() == "shop")
            {
            }
        }
    }
    //设置特殊时
    private void setSpecial()
    {
        if (Data[6] != null)
        {
            // For talent_Add the confirm button is usable only while cacheMem.isFull is true;
            // otherwise the message turns red and the collider is disabled, so clicks on it never
            // reach OnClik.
            if (Data[6] == "talent_Add")//判断奖励是否允许
            {
                if (cacheMem.isFull)
                {
                    sureBtn.GetComponent<BoxCollider>().enabled = true;
                    detail.color = Color.white;
                    setBtn(true);
                }
                else
                {
                    detail.color = Color.red;
                    sureBtn.GetComponent<BoxCollider>().enabled = false;
                    setBtn(false);
                }
            }
        }
    }
    /// <summary>
    /// Both background sprites are swapped together, so the normal and alternate backgrounds always
    /// show the same enabled or disabled look.
    /// </summary>
    private void setBtn(bool en)
    {
        UISprite spri_o = sureBtn.transform.Find("Background").GetComponent<UISprite>();
        UISprite spri_t = sureBtn.transform.Find("Background_1").GetComponent<UISprite>();
        if (en == true)
        {
            spri_o.spriteName = "public_01_011";
            spri_t.spriteName = "public_01_011";
        }
        else
        {
            spri_o.spriteName = "HY_01_004";
            spri_t.spriteName = "HY_01_004";
        }
    }
    private void OnEnable()
    {
        // The coroutine waits 0.1 seconds before it reads the guide state and the button position.
        StartCoroutine(GuidPop());
    }
    //传递参数
    public void InitData(ArrayList data)
    {
        if (data != null)
        {
            // A null argument keeps the list stored before, so the next Show reuses the previous
            // popup's data.
            Data = data;
        }
        Debug.Log("NI  hao  ");
    }
    private void subShow()
    {
        // Only the "chargeExplore" tag uses SpecialTip; every other tag, and a null tag, shows the
        // plain tip.
        if (Data[6] != null && Data[6].ToString() == "chargeExplore")
        {
            SpecObj.gameObject.SetActive(true);
            SpecObj.show(Data);
            nowTipobj.gameObject.SetActive(false);
        }
        else
        {
            SpecObj.gameObject.SetActive(false);
            nowTipobj.gameObject.SetActive(true);
        }
    }
    //初始化类
    public override void Show()
    {
        // Empty text is used when index 3 is null or empty, so an earlier message does not stay in
        // the label.
        string comDetail = string.Empty;
        if (Data != null)
        {
            if (Data[3] != null && Data[3] != string.Empty)
            {
                comDetail = Data[3] as string;
            }
            detail.text = comDetail;
            string flage = Data[0] as string;
            // "s" means a single button: confirm is centred at x 0, y -200 and close is hidden.
            // Any other value places confirm at x -220 and close at x 220 on the same row.
            if (flage == "s")
            {
                sureBtn.transform.localPosition = new Vector3(0, -200, sureBtn.transform.localPosition.z);
                sureBtn.gameObject.SetActive(true);
                // The caption is built by concatenation, so a null entry gives an empty caption
                // rather than an exception.
                sureLabal.text = string.Empty + Data[4];
                closeBtn.gameObject.SetActive(false);
                UIEventListener.Get(sureBtn.gameObject).onClick = OnClik;
            }
            else
            {
                sureBtn.transform.localPosition = new Vector3(-220, -200, sureBtn.transform.localPosition.z);
                sureBtn.gameObject.SetActive(true);
                sureLabal.text = string.Empty + Data[4];
                // The close button takes its z from the confirm button, so both share one depth.
                closeBtn.transform.localPosition = new Vector3(220, -200, sureBtn.transform.localPosition.z);
                closeBtn.gameObject.SetActive(true);
                if (clsLabal == null)
                {
                    Debug.LogWarning("null------------------------");
                }
                clsLabal.text = string.Empty + Data[5];
                UIEventListener.Get(sureBtn.gameObject).onClick = OnClik;
                UIEventListener.Get(closeBtn.gameObject).onClick = OnClik;
            }
            //基础设置层
            setLayer();
            //被动设置各种特殊状态
            setSpecial();
            //显示界面
            subShow();
            // Base Show runs last, after the buttons, the talent_Add state and the content view
            // are set. With null Data nothing here runs and the popup is not shown.
            base.Show();
        }
    }

    IEnumerator GuidPop()
    {
        yield return new WaitForSeconds(0.1f);
        if (NewbieGuideManager.Instance.isGuide)
        {
            // Guide steps 12 and 13 set different click numbers, 4 and 16, but highlight the same
            // 400 by 100 area slightly offset from the confirm button.
            if (NewbieGuideManager.Instance.newbieGuideID == 12 || NewbieGuideManager.Instance.newbieGuideID == 13)
            {
                if (NewbieGuideManager.Instance.newbieGuideID == 13)
                {
                    NewbieGuideManager.Instance.nowGuide.clickNo = 16;
                }
                else if (NewbieGuideManager.Instance.newbieGuideID == 12)
                {
                    NewbieGuideManager.Instance.nowGuide.clickNo = 4;
                }
                NewbieGuideManager.Instance.SetTouchArea(sureBtn.transform.position + new Vector3(-0.05f, -0.03f, 0), new Vector2(400, 100), NewbieGuideManager.PostionType.UIPosition, true);
            }
        }
        // Guide step 16 uses click number 40 with the same highlighted area.
        if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 16)
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 40;
            NewbieGuideManager.Instance.SetTouchArea(sureBtn.transform.position + new Vector3(-0.05f, -0.03f, 0), new Vector2(400, 100), NewbieGuideManager.PostionType.UIPosition, true);
        }
    }


    /// <summary>
    /// Every click from either button lands here. The branch is chosen by the tag at index 6, and
    /// the clicked object is compared with sureBtn or closeBtn. Branches hide either directly with
    /// HidenUIByName2 or through hideMyUI's 0.1 second delay, and a few confirm branches leave the
    /// popup open.
    /// </summary>
    private void OnClik(GameObject obj)
    {
        if (Data[6] != null)
        {
            //天赋树重置
            if (Data[6] == "talent_R")
            {
                // The reset happens only on confirm and only when both request fields are present;
                // the popup closes for any click in this branch.
                if (obj == sureBtn.gameObject && Data[1] != null && Data[2] != null)
                {
                    // Spent points are zeroed locally and the tree is sent back to its start
                    // before the request goes out.
                    CacheManager.SP.userVo.usepoint = 0;
                    (GameAppCs.SP.Ui2dManager.getUICs(geniusTree.NAME) as geniusTree).backTobegin();
                    GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, Data[1] as string, Data[2] as string, true, false, string.Empty);

                }
                GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
            }//天赋树重置end
            else if (Data[6] == "talent_Add")//天赋树添加
            {
                if (obj == sureBtn.gameObject)
                {
                    (GameAppCs.SP.Ui2dManager.getUICs(geniusTree.NAME) as geniusTree).setgiftText();
                    // Confirm and close both clear the tree's outlines; only confirm also updates
                    // the tree's text and advances the guide.
                    SetZero();
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                    //引导天赋1 结束
                    if (NewbieGuideManager.Instance.isGuide)
                    {
                        if (NewbieGuideManager.Instance.newbieGuideID == 12)
                        {
                            // After confirming, guide step 12 moves to click number 5 and step 13
                            // to 17, and both highlight the tree's save button.
                            NewbieGuideManager.Instance.nowGuide.clickNo = 5;
                            NewbieGuideManager.Instance.SetTouchArea((GameAppCs.SP.Ui2dManager.getUICs(geniusTree.NAME) as geniusTree).save.transform.position, new Vector2(400, 100), NewbieGuideManager.PostionType.UIPosition, true);
                        }
                        else if (NewbieGuideManager.Instance.newbieGuideID == 13)//引导天赋2 结束
                        {
                            NewbieGuideManager.Instance.nowGuide.clickNo = 17;
                            NewbieGuideManager.Instance.SetTouchArea((GameAppCs.SP.Ui2dManager.getUICs(geniusTree.NAME) as geniusTree).save.transform.position,
                                  new Vector2(400, 100), NewbieGuideManager.PostionType.UIPosition, true);
                        }
                    }
                }
                else if (obj == closeBtn.gameObject)
                {
                    SetZero();
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                }
            }//天赋树添加end
            else if (Data[6] == "talent_leave")//天赋树离开
            {
                if (obj == sureBtn.gameObject)
                {
					(GameAppCs.SP.Ui2dManager.getUICs(geniusTree.NAME) as geniusTree).Reset();
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                    // The tree is reset and this popup hidden before GotoWorld runs with the
                    // current user's code.
                    GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
                }
                else if (obj == closeBtn.gameObject)
                {
                    // Cancelling leaves the tree as it is and closes after the delay.
                    StartCoroutine(hideMyUI());
                }
            }//天赋树离开end
            else if (Data[6] == "equip_time")
            {
                if (obj == sureBtn.gameObject && Data[1] != null && Data[2] != null)
                {
                    GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, Data[1] as string, Data[2] as string, true, false, string.Empty);
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                    // A purchase request is sent, then the popup hides and EquipBuy.DisableEvent
                    // is called.
                    EquipBuy.DisableEvent();
                }
                else if (obj == closeBtn.gameObject)
                {
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                }
            }
            else if (Data[6] == "package_sell_dino_confirm")
            {
            }
            else if (Data[6] == "package_sell_bat_dino")
            {
                // Hides on any click.
                GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                if (obj == sureBtn.gameObject)
                {
                }
            }
            else if (Data[6] == "MedalBuy")
            {
                if (obj == sureBtn.gameObject && Data[1] != null && Data[2] != null)
                {
                    GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, Data[1] as string, Data[2] as string, true, false, string.Empty);
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                }
                else if (obj == closeBtn.gameObject)
                {
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                }
            }
            else if (Data[6] == "MedalBuy1")
            {
                // Confirm hands off to MedalBuyUI.ShowPop and does not hide this popup.
                if (obj == sureBtn.gameObject)
                {
                    (GameAppCs.SP.Ui2dManager.getUICs(MedalBuyUI.NAME) as MedalBuyUI).ShowPop();
                }
                else if (obj == closeBtn.gameObject)
                {
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                }
            }
            else if (Data[6] == "shop")
            {
                GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
            }
            else if(Data[6] == "package_buy_ok_info")//购买提示
            {
                GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
            }
            else if(Data[6] == "chargeExplore")
            {
            }
            else if (Data[6] == "challenge")
            {
                if (obj == sureBtn.gameObject && Data[1] != null && Data[2] != null)
                {
                    GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, Data[1] as string, Data[2] as string, true, false, string.Empty);
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                }
                else if (obj == closeBtn.gameObject)
                {
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                }
            }
            else if (Data[6] == "challengeboy")
            {
                if (obj == sureBtn.gameObject)
                {
                    // During guide step 16 the mask is shown and hidden at once before the recall.
                    if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 16)
                    {
                        NewbieGuideManager.Instance.ShowMask();
                        NewbieGuideManager.Instance.HideMask();
                    }
                    cacheMem.Pvprecall();
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                }
                else if (obj == closeBtn.gameObject)
                {
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                }
            }
            else if (Data[6] == "quitGame")
            {
                if (obj == sureBtn.gameObject)
                {
                    // Notifications are registered and the network connection is closed before the
                    // application quits.
                    LocalizationPushManager.SP.RegisterAllNotification();
                    NetManager.SP.Close();
                    Application.Quit();
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                }
                else if (obj == closeBtn.gameObject)
                {
                    // Cancelling restores the language stored as FontManager's last type.
                    FontManager.SP.ChangeLanguage(FontManager.SP.LastType);
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                }
            }
            else if (Data[6] == "bind")
            {
                if (obj == sureBtn.gameObject)
                {
                    NetManager.SP.Close();
                    Application.Quit();
                }
                // The delayed hide runs for either button.
                StartCoroutine(hideMyUI());
            }
            else if (Data[6] == "powerNone")
            {
                if (obj == sureBtn && Data[1] != null && Data[2] != null)
                {
                    GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, Data[1] as string, Data[2] as string, true, false, string.Empty);
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                }
                else if (obj == closeBtn.gameObject)
                {
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                }
            }
            else if (Data[6].ToString() == "Army_Unlock_EqpBar")
            {
                //解锁装备栏
                if (obj == sureBtn.gameObject)
                {
                    // Writes an object with ucode, slotNum and battledragonid. For example,
                    // Data[1] = 2 and Data[2] = "105" give "slotNum":"2" and "battledragonid":105,
                    // because only the dragon id is parsed to an int. int.Parse throws on a
                    // non-integer string, so index 2 must hold one.
                    StringBuilder sb = new StringBuilder();
                    JsonWriter jw = new JsonWriter(sb);
                    jw.WriteObjectStart();
                    jw.WritePropertyName("ucode"); jw.Write(CacheManager.SP.userVo.ucode);
                    jw.WritePropertyName("slotNum"); jw.Write(Data[1].ToString());
                    jw.WritePropertyName("battledragonid"); jw.Write(int.Parse(Data[2].ToString()));
                    jw.WriteObjectEnd();
                    string jstr = sb.ToString();

                    GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "ProduceAction.unlockSlot", jstr, true, false, string.Empty);
                }
                // Hides on any click; the request is sent only on confirm.
                GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
            }
            else if (Data[6].ToString() == "Eqp_Sell")
            {
                //出售装备
                if (obj == sureBtn.gameObject)
                {
                    StringBuilder sb = new StringBuilder();
                    JsonWriter jw = new JsonWriter(sb);
                    jw.WriteObjectStart();
                    // Here indices 1 and 2 hold the user code and the equipment id, not an action
                    // and payload; the action name is fixed.
                    jw.WritePropertyName("ucode"); jw.Write(Data[1].ToString());
                    jw.WritePropertyName("equipid"); jw.Write(Data[2].ToString());
                    jw.WriteObjectEnd();
                    string jstr = sb.ToString();

                    GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EquipAction.saleequip", jstr, true, false, string.Empty);
                }
                GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
            }
            else if (Data[6].ToString() == "Prop_Sell")
            {
                //出售道具
                if (obj == sureBtn.gameObject)
                {
                    StringBuilder sb = new StringBuilder();
                    JsonWriter jw = new JsonWriter(sb);
                    string jstr = string.Empty;
                    jw.WriteObjectStart();
                    jw.WritePropertyName("ucode"); jw.Write(Data[1].ToString());
                    jw.WritePropertyName("propid"); jw.Write(Data[2].ToString());
                    // One unit is sold, with the count written as the JSON string "1".
                    jw.WritePropertyName("count"); jw.Write("1");
                    jw.WriteObjectEnd();
                    jstr = sb.ToString();

                    GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "PropAction.sellProp", jstr, true, false, string.Empty);
                    // On confirm, the PackagePopPropOtherCs popup is also hidden.
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(PackagePopPropOtherCs.NAME);
                }
                GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
            }
            else if (Data[6].ToString() == "Prop_Sell_AllOne")
            {
                //出售道具（所有道具打包混合）
                if (obj == sureBtn.gameObject)
                {
                    StringBuilder sb = new StringBuilder();
                    JsonWriter jw = new JsonWriter(sb);
                    string jstr = string.Empty;
                    jw.WriteObjectStart();
                    jw.WritePropertyName("ucode"); jw.Write(Data[1].ToString());
                    // Index 2 is written as a single string value under "propids", not as a JSON
                    // array.
                    jw.WritePropertyName("propids"); jw.Write(Data[2].ToString());
                    jw.WriteObjectEnd();
                    jstr = sb.ToString();

                    GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "PropAction.sellPropByIds", jstr, true, false, string.Empty);
                }
                GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
            }
            else if (Data[6].ToString() == "GetVersion")
            {
                // Runs for either button: it opens a fixed URL, then closes the network connection
                // and quits.
                LocalizationPushManager.SP.RegisterAllNotification();
                Application.OpenURL("market://details?id=com.example.DinoRaider");
                NetManager.SP.Close();
                Application.Quit();
            }
            else if (Data[6] == "SweepBattle")
            {
                // Confirm calls SelectGkCs.RecallSweep and leaves the popup open; any other click
                // closes it.
                if (obj == sureBtn.gameObject)
                {
                    (GameAppCs.SP.Ui2dManager.getUICs(SelectGkCs.NAME) as SelectGkCs).RecallSweep();
                }
                else
                {
                    GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                }
            }
            else if (Data[6] == "CreateEvalue")
            {
                if (obj == sureBtn.gameObject)
                {
                    // After the request is sent, the user is marked as having evaluated in the
                    // cached user data and a fixed URL is opened. The popup hides after the delay
                    // for either button.
                    HttpSendManager.SP.SendAddEvaluate();
                    CacheManager.SP.userVo.HasEvalued = 1;
                    Application.OpenURL("market://details?id=com.example.DinoRaider");
                }
                StartCoroutine(hideMyUI());
            }
            else if (Data[6] == "AddsurviveDragon")
            {
                // Confirm calls back into LiveChallenge's chooseView; the delayed hide runs for
                // either button.
                if (obj == sureBtn.gameObject)
                {
                    (GameAppCs.SP.Ui2dManager.getUICs(LiveChallenge.NAME) as LiveChallenge).chooseView.Recall_Up_Delete();
                }
                StartCoroutine(hideMyUI());
            }
            else if (Data[6] == "delsurviveDragon")
            {
                // Confirm calls LiveChallenge.Recall_down; the delayed hide runs for either
                // button.
                if (obj == sureBtn.gameObject)
                {
                    (GameAppCs.SP.Ui2dManager.getUICs(LiveChallenge.NAME) as LiveChallenge).Recall_down();
                }
                StartCoroutine(hideMyUI());
            }
        }
        else
        {
            // For an untagged popup, confirm sends the request from indices 1 and 2 when both are
            // present, and the popup then hides after the delay for either button.
            if (obj == sureBtn.gameObject && Data[1] != null && Data[2] != null)
            {
                GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, Data[1] as string, Data[2] as string, true, false, string.Empty);
            }
            StartCoroutine(hideMyUI());
        }
        
    }

    /// <summary>
    /// Waits 0.1 seconds before hiding; used by the branches that close with a delay.
    /// </summary>
    IEnumerator hideMyUI()
    {
        yield return new WaitForSeconds(0.1f);
        GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);

    }

    /// <summary>
    /// Finds every LesItem, LevelItem and LupItem under the talent tree UI and turns their outlines
    /// off; both talent_Add buttons call it.
    /// </summary>
    private void SetZero()
    {
        LesItem[] les = ((geniusTree)GameAppCs.SP.Ui2dManager.getUICs(geniusTree.NAME)).GetComponentsInChildren<LesItem>();
        LevelItem[] le = ((geniusTree)GameAppCs.SP.Ui2dManager.getUICs(geniusTree.NAME)).GetComponentsInChildren<LevelItem>();
        LupItem[] lup = ((geniusTree)GameAppCs.SP.Ui2dManager.getUICs(geniusTree.NAME)).GetComponentsInChildren<LupItem>();
        for (int i = 0; i < le.Length; i++)
        {
            le[i].SetoutLine(false);
        }
        for (int j = 0; j < les.Length; j++)
        {
            les[j].SetoutLine(false);
        }
        for (int l = 0; l < lup.Length; l++)
        {
            lup[l].SetoutLine(false);
        }
    }

}

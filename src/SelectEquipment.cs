/*
 * Drives an equipment-selection screen in which weapon cards sit on a horizontal ring around a
 * centre point. The card turned into the front slot is the one shown in the detail labels and
 * offered for purchase. On the first Update it looks up its labels and buttons, builds the ring
 * from the count in EquipData.SP.refreshHit, writes localized captions and fills the details.
 * After that, clicking a card (CollisionHit then check) or dragging and releasing (OnDrag, Update,
 * OnPress) stores a target slot in place, moves the static index and sets go to 3; each later
 * Update then advances the ring until the cards snap into their slots and show_is_Active redraws
 * the details. The buy button charges gold on the cached user record and marks the front card as
 * taken, refresh resets the cards and either calls WeaponIni.ConnServer or opens a confirmation
 * popup with a JSON request, and close hides the screen, returns to the world and destroys this
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;

/// @cond Ignored
public class SelectEquipment : UIBaiscCs {

    /// <summary>
    /// Frame counter for one rotation direction. Antispin_Clockwise adds one per frame, and the
    /// ring angle grows by count·spinSpeed·0.7 radians (0.4 on the six-card path), so at spinSpeed
    /// 0.5 each frame turns 0.35 rad. It is not reset between rotations.
    /// </summary>
    private int count = 0;
    /// <summary>
    /// Frame counter for spin_Clockwise. It enters the angle with a minus sign, so the two counters
    /// together set the ring's net offset as (count − cou_d) times the step.
    /// </summary>
    private int cou_d = 0;

    /// <summary>
    /// Anchor for the ring. SetCirclePoint puts the centre R units along +z from it, and FindIni
    /// reassigns it from the child path Panel/Outline/Show_place.
    /// </summary>
    public Transform showTransfrom;
    /// <summary>
    /// Card prefab cloned for every ring slot. FindIni takes it from the UI map and tags it "weap",
    /// which is the tag CollisionHit looks for on the clones.
    /// </summary>
    public PageItemCs1 weaponBack;

    /// <summary>
    /// World position of the card last hit by the ray; check reads it to find which slot was
    /// clicked.
    /// </summary>
    protected Vector3 varTrans;
    //装备主面板 
    private int show_1=0;
    /// <summary>
    /// Detail panel found by the global name SelectEquip. It is hidden while the ring turns and
    /// shown again when the cards snap.
    /// </summary>
    protected GameObject child;
    public UILabel L_1;public UILabel L_2;public UILabel L_3;public UILabel L_4;public UILabel L_5;
    /// @cond Ignored
    public UILabel L_2_1;public UILabel L_3_1;public UILabel L_4_1;public UILabel L_5_1;
    /// @endcond
    /// @cond Ignored
    public UILabel L_2_01;public UILabel L_3_01; public UILabel L_4_01; public UILabel L_5_01;
    /// @endcond
    public UILabel R_1;public UILabel R_2;public UILabel R_3;
    /// @cond Ignored
    public UILabel R_1_1;public UILabel R_2_1;public UILabel R_3_1;
    /// @endcond
    /// @cond Ignored
    public UILabel sale;public UILabel freetime;public UILabel playerLevel;public UILabel userMoney;public UILabel power;public UILabel unstablepower;
    /// @endcond
    private WeaponIni weaponIni;
    //装备选中的位置
    private static int index = 0;

    /// <summary>
    /// Cards in creation order, so back[i] starts at Around_Pos[i]. The rotation snap puts back[i]
    /// at Around_Pos[(index + i) % c_num].
    /// </summary>
    protected List<PageItemCs1> back = new List<PageItemCs1>();
    protected List<int> listInfo = new List<int>();
    /// <summary>
    /// Ring centre computed by SetCirclePoint; every slot and rotation position is an offset from
    /// it.
    /// </summary>
    protected Vector3 Point_pos = new Vector3();
    /// <summary>
    /// Ring radius in world units; the slot tests in check scale with it.
    /// </summary>
    private float R = 2f;
    /// <summary>
    /// Fixed slot positions filled by getWeaponIni. Slot 0 is the front slot used for selection,
    /// buying and the details.
    /// </summary>
    protected List<Vector3> Around_Pos = new List<Vector3>();
    /// <summary>
    /// Rotation state: 1 is idle, 2 is set briefly by a ray hit, and 3 makes Update call
    /// SpinWithGameObj_ByHIT every frame.
    /// </summary>
    private int go = 1;
    /// <summary>
    /// Slot number of the card being brought forward, as classified by check or set by OnPress; it
    /// selects the rotation direction.
    /// </summary>
    private int place;
    private string childname = "SelectEquip";

    //装备窗口按钮
    public Transform window;
    /// <summary>
    /// Child names looked up under window by JointIni; each name string pairs with the transform
    /// field that follows it.
    /// </summary>
    private string buy_url = "Buy-Button";
    protected Transform buy;
    private string refresh_url = "Refreash-Button";
    protected Transform refresh;
    private string close_url = "Close-Button";
    protected Transform close;
    /// <summary>
    /// Key used by Close to hide this screen through the UI manager.
    /// </summary>
    [HideInInspector]
    public static string NAME = "SelectEquipment";

    /// <summary>
    /// Localize prefix evaluated once when the component is constructed. Lookups concatenate it
    /// with a number, so beg + 5192 is a string key, not a sum.
    /// </summary>
    private string beg = GameAppCs.SP.GetLocalizeStr();

    /// <summary>
    /// Protocol and JSON body for the refresh request; GoEquipPro reassigns both before each popup.
    /// </summary>
    private string protocal = string.Empty;
    private string parame = string.Empty;
    /// <summary>
    /// Reused buffer for the JSON writer; GoEquipPro empties it by setting Length to 0.
    /// </summary>
    private StringBuilder build = new StringBuilder();

    /// <summary>
    /// Index in back of the card FindWeapon found in the front slot, with -1 meaning none.
    /// BuyWeapon relies on FindWeapon having set it earlier in the same call.
    /// </summary>
    private int ok = -1;

    /// <summary>
    /// Scales the per-frame angle step in both rotation methods.
    /// </summary>
    private float spinSpeed = .5f;

    /// <summary>
    /// Gates mouse clicks in Update. CollisionHit clears it, and either a front card found by
    /// show_is_Active or a new drag sets it again.
    /// </summary>
    private bool can = true;

    //set circle center
    //设置圆心位置
    public void SetCirclePoint()
    {
        // With R = 2 and the anchor at (x, y, z), the centre is (x, y, z + 2). Slot 0 sits at
        // angle 0, which is the centre minus R on z, so it lands exactly on the anchor.
        Vector3 vec = new Vector3();//定义一个局部变量 设置圆心值
        vec = showTransfrom.position;//把点的位置（框的中点）赋值给vec
        print(showTransfrom.position.x + "      " + showTransfrom.position.z);
        vec.z += R;
        vec.x = vec.x;
        Point_pos = vec;

    }

    //add for ui pre-created
    private void JointIni()
    {
        // Must run after FindIni, which assigns window. The three transforms found here are also
        // read by the guide steps and by sshow.
        buy = window.FindChild(buy_url);
        refresh = window.FindChild(refresh_url);
        close = window.FindChild(close_url);

     UIEventListener.Get(buy.gameObject).onClick = BuyWeapon;
     UIEventListener.Get(refresh.gameObject).onClick = RefreshWeapon;
     UIEventListener.Get(close.gameObject).onClick = Close;
     // Only buy and refresh get press feedback; close has a click handler only.
     UIEventListener.Get(buy.gameObject).onPress = sshow;
     UIEventListener.Get(refresh.gameObject).onPress = sshow;
    }


     /// <summary>
     /// Press feedback: the child Image sprite is fully visible while the button is held and hidden
     /// on release. Presses on any other object fall through both checks and change nothing.
     /// </summary>
     private void sshow(GameObject obj, bool sta)
    {
        if (obj == buy.gameObject)
        {
            UISprite sp = buy.FindChild("Image").GetComponent<UISprite>();
            if (sta)
            {
                sp.alpha = 1.0f;
            }
            else 
            {
                sp.alpha = 0.0f;
            }
            return;
        }
        if (obj == refresh.gameObject)
        {
            UISprite sp = refresh.FindChild("Image").GetComponent<UISprite>();
            if (sta)
            {
                sp.alpha = 1.0f;
            }
            else
            {
                sp.alpha = 0.0f;
            }
            return;
        }
    }

    //购买
    private void BuyWeapon(GameObject buy)
    {
        // FindWeapon also stores the front card's position in back in ok, which is used below to
        // mark that card as bought.
        int weaponInfo = FindWeapon();
        if (weaponInfo != 0)
        {
            CacheManager.SP.select = weaponInfo;
            EquipConfig back = CacheManager.equipConfigMap[weaponInfo];
            if (back != null)
            {
                // Buying needs buy_gold to be no more than the current gold. For example, gold 500
                // and price 300 leaves 200; otherwise the store screens open instead.
                if (back.buy_gold <= CacheManager.SP.userVo.Gold)
                {
                    CacheManager.SP.userVo.Gold -= (int)back.buy_gold;
                    WeaponOpe ope = new WeaponOpe();

                    // Setting loc to 1 removes the card from FindWeapon's search, so it cannot be
                    // bought again until set() resets it.
                    this.back[this.ok].loc = 1;
                    this.ok = -1;
                    // Redraws the currency labels with the new gold.
                    userInfoset();

                    // In guide step 6, the touch area moves to the close button after a purchase.
                    if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 6)
                    {
                        NewbieGuideManager.Instance.SetTouchArea(close.position, new Vector2(108, 108), NewbieGuideManager.PostionType.UIPosition, true);
                    }
                }
                else 
                {
                    GoStore();
                }
            }
        }
    }
  
    /// <summary>
    /// Builds a body of the form {"ucode":&lt;user code&gt;,"buyType":"1"} and passes it to showPop
    /// with the protocol name and a localized message. This method only opens the popup.
    /// </summary>
    private void GoEquipPro()
    {
        protocal = "EquipAction.refleshequip";
        parame = string.Empty;
        build.Length = 0;
        JsonWriter write = new JsonWriter(build);
        write.WriteObjectStart();
        write.WritePropertyName("ucode");
        write.Write(CacheManager.SP.userVo.ucode);
        write.WritePropertyName("buyType");
        write.Write("1");
        write.WriteObjectEnd();
        parame = build.ToString();
        string str = CacheManager.languageConfigMap[beg + 5192].Desc;//刷新装备？
        showPop(protocal , parame,str, "equip_time");
    }

    //开机商店
    private void GoStore()
    {
        // Used when gold is short: opens the charge item layer, then the charge screen.
        UI_2DManagerCs.SP.ShowUIByName2(ChargeUI_Item.NAME, false, 1, false, null);
        UI_2DManagerCs.SP.ShowUIByName2(ChargeUI.NAME, true, 3, true, null);
    }

    private void set()
    {
        // Marks every card buyable again. RefreshWeapon calls it on each path so bought flags do
        // not carry over to new cards.
        for (int i = 0; i < back.Count; i++)
        {
            back[i].loc = 0;
        }
    }

    private void RefreshWeapon(GameObject refresh)
    {
        // With fewer than six cards, the free count shown in the freetime label decides the path.
        // int.Parse throws if the label is not a plain number, so it must hold the value
        // show_is_Active writes.
        if (back.Count < 6) 
        {
            int time = int.Parse(freetime.text);
            // With free refreshes left, WeaponIni.ConnServer is called with true; with none left,
            // the paid confirmation popup is shown instead.
            if (time> 0)
            {
                set();
                weaponIni.ConnServer(true);
                if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 6)
                {
                    NewbieGuideManager.Instance.SetTouchArea(buy.position, new Vector2(390, 102), NewbieGuideManager.PostionType.UIPosition, true);
                }
            }
            else
            {
                set();
                GoEquipPro();
            }
        }
        else
        {
            set();
            // With six or more cards, the free count is not consulted and ConnServer gets false.
            weaponIni.ConnServer(false);
        }
    }

    private void showPop(string protocal, string param, string str, string mark)
    {
        // The popup receives this list by position, so keep the order of the seven entries: tag,
        // protocol, body, message, two button captions, mark.
        ArrayList list = new ArrayList();
        list.Add("d");
        list.Add(protocal);
        list.Add(param);
        list.Add(str);
        list.Add("OK");
        list.Add("Cancel");
        list.Add(mark);
        GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, 7, true, list);
    }

    
    //关闭
    void Close(GameObject close)
    {
        Debug.Log("we  are   Closing closing  closing.....");

        // Clears the open flag that OnEnable sets.
        EquipData.open = false;

        GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
        // When the screen closes during guide step 6, the guide moves to step 2 with the mask
        // shown.
        if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 6)
        {
            NewbieGuideManager.Instance.ShowMask();
            NewbieGuideManager.Instance.stepID = 2;
            TaskManager.SP.needOpenDirect = false;
        }
        
        // Destroy comes last. The static index survives it and is reset only when getWeaponIni
        // runs again.
        GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
        Destroy(gameObject);
    }

    //find weapon which is in the middle position in list Around_Pos
    public int FindWeapon() 
    {
        // Unity's Vector3 == compares approximately, and cards are snapped exactly onto
        // Around_Pos, so only a card resting in slot 0 matches; bought cards (loc 1) are skipped.
        // It returns the config code, or 0 when no card qualifies or the card's Data is not an
        // EquipConfig.
        for (int i = 0; i < back.Count; i++) 
        {
            if (back[i].gameObject.transform.position == Around_Pos[0] && back[i].loc == 0)
            {
                ok = i;
                Debug.Log("您所选择的武器为  " + i + " 号");

                EquipConfig econfig = back[i].Data as EquipConfig;
                if (econfig != null)
                {
                    return econfig.code;
                }

                
            }
        }
        return 0;
    }

    private bool isTouch = false;
    private bool isLeft = false;
    private bool isRight = false;
    private bool isPress = false;
    private int indexx = 0;

    /// <summary>
    /// Receives the drag delta. A horizontal step beyond 0.5 in either direction records that
    /// direction, which Update turns into indexx and OnPress uses on release. A drag also
    /// re-enables clicks.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        if (!isTouch)
        {
            if (delta.x > 0.5)
            {
                Debug.Log("向右");

                isRight = true;

            }
            else if (delta.x < -0.5)
            {
                Debug.Log("向左");

                isLeft = true;
            }

            isPress = true;
            can = true;
        }
    }
    /// <summary>
    /// Runs every Update and sets 1 for right, 2 for left. indexx keeps its previous value when
    /// neither flag is set.
    /// </summary>
    private void test_H_Is_L_or_R()
    {
        if (isRight)
        {
            indexx = 1;
        }
        else if (isLeft)
        {
            indexx = 2;
        }
    }



    /// <summary>
    /// On release, sets a target slot and starts the rotation. With three cards and index 0, a
    /// right drag uses place 2, giving index (0 − 2 + 3) % 3 = 1 and the Antispin path; a left drag
    /// uses place 1, giving index 2 and the spin_Clockwise path. With six cards, right uses place 5
    /// and left uses place 1.
    /// </summary>
    void OnPress(bool ispressed)//松开按钮的事件
    {
        if (!ispressed)//是否松开
        {
            if (indexx == 1)//右
            {
                if (c_num == 3)
                {
                    place = 2;
                    index = (index - place + 3) % 3;
                    Debug.Log("place  " + place);
                    Debug.Log("index right " + index);
                    go = 3;
                }
                if (c_num == 6)
                {
                    place = 5;
                    index = (index - place + 6) % 6;
                    Debug.Log("place  " + place);
                    Debug.Log("index right " + index);
                    go = 3;
                }
            }
            else if (indexx == 2)//左
            {
                if (c_num == 3)
                {
                    place = 1;
                    index = (index - place + 3) % 3;
                    Debug.Log("place  " + place);
                    Debug.Log("index+ left " + index);
                    go = 3;
                }
                if (c_num == 6)
                {
                    place = 1;
                    index = (index - place + 6) % 6;
                    Debug.Log("place  " + place);
                    Debug.Log("index+ left " + index);
                    go = 3;
                }
            }
            // Clears all drag flags and blocks clicks until a new drag or show_is_Active sets can
            // again.
            isPress = ispressed;
            isTouch = false;
            isLeft = false;
            isRight = false;
            can = false;
        }
    }

    //检查是否有满足条件的物体转到最中间位置
    public void show_is_Active()
    {
        // Needs at least one entry in refreshHit. It then shows the detail panel, and for the card
        // resting in slot 0 it re-enables clicks, clears the set-bonus rows and fills the details.
        if (EquipData.SP.refreshHit.Count > 0) 
        {
            child.gameObject.SetActive(true);
            for (int i = 0; i < back.Count; i++) 
            {
                if (back[i].gameObject.transform.position == Around_Pos[0])
                {
                    can = true;
                    EquipConfig current = null;
                    // Clearing first matters because gotopro appends to the labels.
                    ACLear();
                    if (current != null)
                    {
                        if (current.set_id != 0) 
                        {
                            EquipGroupConfig groupCon = CacheManager.equipGroupConfigMap[current.set_id];
                            L_1.text = groupCon.name;
                            string tea_1 = string.Empty; string tea_2 = string.Empty; string tea_3 = string.Empty; string tea_4 = string.Empty; string tea_5 = string.Empty;
                            string tea_6 = string.Empty; string tea_7 = string.Empty; string tea_8 = string.Empty; string tea_9 = string.Empty; string tea_10 = string.Empty;
                            string tea_11 = string.Empty; string tea_12 = string.Empty; string tea_13 = string.Empty; string tea_14 = string.Empty; string telp_1 = string.Empty;
                            string telp_2 = string.Empty; string telp_3 = string.Empty; string telp_4 = string.Empty; string telp_5 = string.Empty; string telp_6 = string.Empty;

                            if (groupCon.data_one != null && groupCon.data_one != string.Empty)
                            {
                                // Each group entry is a comma list. Field 0 is the piece count
                                // that picks the row in gotopro, field 1 is a property id for
                                // setPropString, and field 2 is the value, wrapped in the colour
                                // tag [CE01F8]…[-].
                                string[] sequal = groupCon.data_one.Split(',');
                                tea_1 = setPropString(int.Parse(sequal[1])) + "\n"; 
                                tea_7 = "[CE01F8]" + sequal[2] + "[-]\n";
                                tea_13 = sequal[0];
                                gotopro(tea_1, tea_7, tea_13);

                            }
                            if (groupCon.data_two != null && groupCon.data_two != string.Empty)
                            {
                                string[] sequal = groupCon.data_two.Split(',');
                              tea_2 = setPropString(int.Parse(sequal[1])) + "\n";
                              tea_8 = "[CE01F8]" + sequal[2] + "[-]\n";
                              tea_12 = sequal[0];

                              gotopro(tea_2, tea_8, tea_12);
                            }
                            if (groupCon.data_three != null && groupCon.data_three != string.Empty)
                            {
                                string[] sequal = groupCon.data_three.Split(',');
                              tea_3 = setPropString(int.Parse(sequal[1])) + "\n"; 
                              tea_9 = "[CE01F8]" + sequal[2] + "[-]\n";
                              tea_11 = sequal[0];
                              gotopro(tea_3, tea_9, tea_11);

                            }
                            if (groupCon.data_four != null && groupCon.data_four != string.Empty)
                            {
                                string[] sequal = groupCon.data_four.Split(',');
                                tea_4 = setPropString(int.Parse(sequal[1])) + "\n" ;
                                tea_10 = "[CE01F8]" + sequal[2] + "[-]\n";
                                tea_14 = sequal[0];
                                gotopro(tea_4, tea_10, tea_14);

                            }
                            if (groupCon.data_five != null && groupCon.data_five != string.Empty)
                            {
                                string[] sequal = groupCon.data_five.Split(',');
                                tea_5 = setPropString(int.Parse(sequal[1])) + "\n"; 
                                tea_11 = "[CE01F8]" + sequal[2] + "[-]\n";
                                telp_1 = sequal[0];
                                gotopro(tea_5, tea_11, telp_1);


                            }
                            if (groupCon.data_six != null && groupCon.data_six != string.Empty)
                            {
                                string[] sequal = groupCon.data_six.Split(',');
                              tea_6 =setPropString(int.Parse(sequal[1])) + "\n"; 
                              tea_12 = "[CE01F8]" + sequal[2] + "[-]\n";
                              telp_6 = sequal[0];
                              gotopro(tea_6, tea_12, telp_6);

                            }

                        }

                        // Types 1, 2 and 3 have fixed captions; any other type leaves the caption
                        // empty.
                        string type = string.Empty;

                        if (current.type == 1)
                        {
                            type = "普通武器";
                        }
                        else if (current.type == 2)
                        {
                            type = "必杀武器";
                        }
                        else if (current.type == 3)
                        {
                            type = "强化模块";
                        }
                        R_1.text = "装备名称 " + current.name + " " + type;
                        R_1_1.text = "Lv " + current.lvl;
                        // Two property rows: names go to R_2 and values to R_2_1. The value label
                        // is emptied when both values are 0.
                        string tw = setPropString(current.property_add_1) + "\n" + setPropString(current.property_add_2);
                        string sf = "[CE01F8]" + current.property_num_1 + "\n[CE01F8]" + current.property_num_2+"[-]";
                        // R_3 is overwritten only when there is an additional skill; otherwise it
                        // keeps its earlier text, such as the caption set in localSet.
                        if (current.additional_id !=0)
                        {
                            SkillConfig sc = CacheManager.skillConfigMap[current.additional_id];
                            R_3.text = sc.Name + "\n [077BEC]装备简介： " + current.desc +"[-]";

                        }
                        
                        R_2.text = tw;
                        if (current.property_num_1 == 0 && current.property_num_2 == 0) 
                        {
                            R_2_1.text = string.Empty;
                        }
                        else
                        {
                            R_2_1.text = sf;
                        }

                        sale.text = current.buy_gold + "";//合成消耗汉堡
                        // The free count written here is the value RefreshWeapon later parses.
                        freetime.text = weaponIni.getFreeTime() + ""; //免费刷新次数
                        playerLevel.text = string.Empty + CacheManager.SP.userVo.Battlelevel;//人物等级
                        userInfoset();
                    }
                }
            }
        }
    }

    ////设置用户金钱等信息
    private void  userInfoset()
    {
        // N0 formats whole numbers with group separators; for example, 1234567 becomes 1,234,567
        // under an English culture.
        userMoney.text = string.Format("{0:N0}", CacheManager.SP.userVo.Gold);
        power.text = string.Format("{0:N0}", CacheManager.SP.userVo.Diamond);
        unstablepower.text = string.Format("{0:N0}", CacheManager.SP.userVo.Diamond_Ustable);
       
    }
    //装备信息被套属性消除
    private void ACLear()
    {
        // Empties bonus rows 2 to 5 and their titles; L_1 is not cleared here.
        L_2_1.text = string.Empty; L_3_1.text = string.Empty; L_4_1.text = string.Empty; L_5_1.text = string.Empty;
        L_2.text = string.Empty; L_2_01.text = string.Empty;
        L_3.text = string.Empty; L_3_01.text = string.Empty;
        L_4.text = string.Empty; L_4_01.text = string.Empty;
        L_5.text = string.Empty; L_5_01.text = string.Empty;
    }

    /// <summary>
    /// s2 is the piece count: 2, 3 and 4 use their own rows, and any other value uses the row for
    /// 5. Text is appended, so two entries with the same count stack in one row, and ACLear must
    /// run before the first call.
    /// </summary>
    private void gotopro(string s, string s1, string s2) 
    {
        int integer=int.Parse(s2);
        if (integer == 2) 
        {
            L_2_1.text = "2Pieces Bonus";
            string temp2 = L_2.text;
            L_2.text = temp2 + s;
            string temp2_1 = L_2_01.text;
            L_2_01.text = temp2_1 + s1;
    
        }
        else if (integer == 3)
        {
            L_3_1.text = "3Pieces Bonus";
            string temp3 = L_3.text;
            L_3.text = temp3 + s;
            string temp3_1 = L_3_01.text;
            L_3_01.text = temp3_1+ s1;

        }
        else if (integer == 4)
        {
            L_4_1.text = "4Pieces Bonus";
            string temp4 = L_4.text ;
            L_4.text = temp4 + s;
            string temp4_1 =L_4_01.text;
            L_4_01.text = temp4_1+ s1;

        }
        else
        {
            L_5_1.text = "5Pieces Bonus";
            string temp5 = L_5.text;
            L_5.text = temp5 + s;
            string temp5_1 = L_5_01.text;
            L_5_01.text = temp5_1 + s1;

        }
    }
    //解析属性
    private string setPropString(int i) 
    {
        // Ids 1 to 10 map to fixed property captions; 0 and any other id give an empty string.
        string nameing = string.Empty;
        if (i == 0)
        {
            nameing = string.Empty;
        }
        else if (i == 1)
        {
            nameing = "生命 ";
        }
        else if (i == 2)
        {
            nameing = "普通攻击 ";
        }
        else if (i == 3)
        {
            nameing = "普通防御 ";
        }
        else if (i == 4)
        {
            nameing = "必杀攻击";
        }
        else if (i == 5)
        {
            nameing = "必杀防御 ";
        }
        else if (i == 6)
        {
            nameing = "暴击值 ";
        }
        else if (i == 7)
        {
            nameing = "防暴值 ";
        }
        else if (i == 8)
        {
            nameing = "暴击倍率 ";
        }
        else if (i == 9)
        {
            nameing = "速度 ";
        }
        else if (i == 10)
        {
            nameing = "蓄能 ";
        }

        return nameing;
    }

    //获取武器初始化信息
    private void ini()
    {
        // Order matters: the centre must exist before getWeaponIni lays out the slots, and
        // show_is_Active needs the cards.
        SetCirclePoint();//设置中心圆点

        getWeaponIni();//获取武器初始化值

        child = GameObject.Find("SelectEquip");//装备面板
        child.SetActive(true);
        show_is_Active();
        // JointIni runs last, after FindIni has set window.
        JointIni();
    }

    /// <summary>
    /// Unlike ini, this reuses the existing cards, reloading only their data before redrawing the
    /// details.
    /// </summary>
    public void recall()//重置
    {
        setWeaponRecall();
        show_is_Active();
    }


    private void setWeaponRecall()//重置PageItemCs装备物体信息
    {
        // Each card gets Type 3 and null Data, then InitLoad reloads it.
        for (int i = 0; i < back.Count; i++)
        {
            back[i].Type = 3;
            EquipConfig ss = null;
            back[i].Data = ss;
            back[i].InitLoad();
        }
    }

    //获取武器
    private void getWeaponIni()
    {
        // The number of entries in refreshHit sets the layout. A count of 0 or 3 gives three cards
        // 120° apart (2·acos(0.5) = 2π/3), 6 gives six cards 60° apart, and any other count
        // creates none. Both lists and the static index are reset first.
        c_num = EquipData.SP.refreshHit.Count;//这里指定生成武器个数了
        child = GameObject.Find("SelectEquip");//装备面板
        Around_Pos.Clear();
        back.Clear();//如果存在则清空两个队列
        index = 0;
        if (c_num == 0)//3个队列  代表为多少武器  就生成多少
        {
            for (int i = 0; i < 3; i++)//生成的装备数量
            {
                Vector3 vecss = Point_pos;//圆心位置
                //两公式 设置圆心位置随时间变化          
                 vecss.x = Point_pos.x + R * Mathf.Sin(2 * i * Mathf.Acos(0.5f));

                 vecss.z = Point_pos.z - R * Mathf.Cos(2 * i * Mathf.Acos(0.5f));
                Around_Pos.Add(vecss);
                GameObject oj = (GameObject)Instantiate(weaponBack.gameObject, Around_Pos[i], showTransfrom.rotation);
                PageItemCs1 pi = oj.GetComponent<PageItemCs1>();
                oj.name = "PageItem" + i;
                pi.Type = 3;
                pi.InitLoad();

                // Assigning parent keeps the world position passed to Instantiate, so the card
                // stays on its slot; scale is copied from the anchor.
                oj.transform.parent = showTransfrom.gameObject.transform.parent;
                oj.transform.localScale = showTransfrom.gameObject.transform.localScale;
                back.Add(pi);

            }
        }
        //前四关  显示3个   
        else if (c_num == 3)//点击refresh 生成三个装备
        {
            for (int i = 0; i < 3; i++)//生成的装备数量
            {
                Vector3 vecss = Point_pos;//圆心位置 两公式 设置圆心位置随时间变化          
                 vecss.x = Point_pos.x + R * Mathf.Sin(2 * i * Mathf.Acos(0.5f));
                 vecss.z = Point_pos.z - R * Mathf.Cos(2 * i * Mathf.Acos(0.5f));
                Around_Pos.Add(vecss);
                GameObject oj = (GameObject)Instantiate(weaponBack.gameObject, Around_Pos[i],showTransfrom.rotation);
                PageItemCs1 pi = oj.GetComponent<PageItemCs1>();
                oj.name = "PageItem" + i;
                EquipConfig data = null;

                pi.Data = data;
                pi.Type = 3;
                pi.InitLoad();

                oj.transform.parent = showTransfrom.gameObject.transform.parent;
                oj.transform.localScale = showTransfrom.gameObject.transform.localScale;
                back.Add(pi);

            }
        }
        else if (c_num == 6) 
        {
            for (int i = 0; i < 6; i++)//生成的装备数量
            {

                Vector3 vecss = Point_pos;//圆心位置 两公式 设置圆心位置随时间变化          
                 // Six slots at i·π/3. For R = 2, slot 1 is at (cx + 1.732, cz − 1) and slot 3 is
                 // behind the centre at (cx, cz + 2).
                 vecss.x = Point_pos.x + R * Mathf.Sin(i * Mathf.Acos(0.5f));
                 vecss.z = Point_pos.z - R * Mathf.Cos(i * Mathf.Acos(0.5f));
                Around_Pos.Add(vecss);
                GameObject oj = (GameObject)Instantiate(weaponBack.gameObject, Around_Pos[i],showTransfrom.rotation );//生成物体
                oj.name = "PageItem" + i;
                PageItemCs1 pi = oj.GetComponent<PageItemCs1>();
                EquipConfig data =null;


                pi.Data =data;
                pi.Type = 3;
                pi.InitLoad();

                oj.transform.parent = showTransfrom.gameObject.transform.parent;
                oj.transform.localScale = showTransfrom.gameObject.transform.localScale;
                back.Add(pi);

            }
        }
    }

    /// <summary>
    /// On a re-enable after the first Update, child is already set and the details are redrawn. On
    /// the first enable, the setup in Update does this instead.
    /// </summary>
    void OnEnable()//禁止的武器
    {
        if (child != null)
        {
            show_is_Active();
        }
        // A new WeaponIni is created on each enable; RefreshWeapon and show_is_Active use this
        // instance.
        weaponIni = new WeaponIni();
        EquipData.open = true;
        StartCoroutine(GuidWeapon());
    }

    IEnumerator GuidWeapon()
    {
        // refresh is assigned only by JointIni during the first Update, and this guide step reads
        // it after the half-second wait.
        yield return new WaitForSeconds(.5f);

        if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 6)
        {
            NewbieGuideManager.Instance.HideMask();
            NewbieGuideManager.Instance.SetTouchArea(refresh.position, new Vector2(390, 102), NewbieGuideManager.PostionType.UIPosition, true);
        }
    }

    //加上提示语
    private void localSet()
    {
        // The locals named beg, buy, refresh and freetime hide the fields of the same name, so
        // those fields are not changed here. Labels are found by absolute path under this object's
        // name.
        string beg = GameAppCs.SP.GetLocalizeStr();

        UILabel select =GameObject.Find(gameObject.name+ "/Swindow/Bg/Sprite/Label").GetComponent<UILabel>();
        UILabel buy = GameObject.Find(gameObject.name + "/Swindow/Buy-Button/Label").GetComponent<UILabel>();
        UILabel refresh = GameObject.Find(gameObject.name + "/Swindow/Refreash-Button/Label").GetComponent<UILabel>();
        UILabel freetime = GameObject.Find(gameObject.name + "/Swindow/SelectEquip/CostInfo/free").GetComponent<UILabel>();
        UILabel player_unstable = GameObject.Find(gameObject.name + "/Swindow/SelectEquip/CostInfo/playerNa").GetComponent<UILabel>();
        UILabel player_level = GameObject.Find(gameObject.name + "/Swindow/SelectEquip/CostInfo/playerLe").GetComponent<UILabel>();

        select.text = CacheManager.languageConfigMap[beg+ 5100].Desc;
        buy.text =CacheManager.languageConfigMap[beg+ 5101].Desc;
        refresh.text =CacheManager.languageConfigMap[beg+ 5102].Desc;
        freetime.text =CacheManager.languageConfigMap[beg+ 5103].Desc;
        player_unstable.text =CacheManager.languageConfigMap[beg+ 5115].Desc;
        player_level.text = CacheManager.languageConfigMap [beg + 5396].Desc;
        R_3.text = CacheManager.languageConfigMap[beg + 5104].Desc;
        R_2.text = CacheManager.languageConfigMap[beg + 5105].Desc;

    }

    //装备找到界面上的部分
    private void FindIni()
    {
        //防止2D 
        GameAppCs.SP.Ui2dManager.HidenUIByName2(PageItemCs1.NAME);

        // The prefab comes from the UI manager's map and is tagged so its clones respond to
        // CollisionHit.
        weaponBack = (UI_2DManagerCs.SP.uiMap["PageItemCs1"].obj as GameObject).GetComponent<PageItemCs1>();
        weaponBack.tag = "weap";

 

        // Every later step depends on these child paths. If one is missing, Find returns null and
        // the GetComponent call throws.
        showTransfrom = base.gameObject.transform.Find("Panel/Outline/Show_place").GetComponent<Transform>();

        L_2_1 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Left2").GetComponent<UILabel>();
        L_3_1 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Left3").GetComponent<UILabel>();
        L_4_1 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Left4").GetComponent<UILabel>();
        L_5_1 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Left5").GetComponent<UILabel>();
        
        L_2_01 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Left2_1").GetComponent<UILabel>();
        L_3_01 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Left3_1").GetComponent<UILabel>();
        L_4_01 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Left4_1").GetComponent<UILabel>();
        L_5_01 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Left5_1").GetComponent<UILabel>();
        R_1_1 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Right1").GetComponent<UILabel>();
        R_2_1 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Right_Label2_1").GetComponent<UILabel>();
        R_3_1 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Right3").GetComponent<UILabel>();



        L_1 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Left_Label1").GetComponent<UILabel>();
        L_2 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Left_Label2").GetComponent<UILabel>();
        L_3 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Left_Label3").GetComponent<UILabel>();
        L_4 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Left_Label4").GetComponent<UILabel>();
        L_5 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Left_Label5").GetComponent<UILabel>();

        R_1 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Right_Label1").GetComponent<UILabel>();
        R_2 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Right_Label2").GetComponent<UILabel>();
        R_3 = base.gameObject.transform.Find("Swindow/SelectEquip/labeldetail/Right_Label3").GetComponent<UILabel>();


        sale = base.gameObject.transform.Find("Swindow/SelectEquip/CostInfo/Sprice").GetComponent<UILabel>();
        freetime = base.gameObject.transform.Find("Swindow/SelectEquip/CostInfo/Sfreetime").GetComponent<UILabel>();

        playerLevel = base.gameObject.transform.Find("Swindow/SelectEquip/CostInfo/playerLevel").GetComponent<UILabel>();
        userMoney = base.gameObject.transform.Find("Swindow/topleft/deta/Susermoney").GetComponent<UILabel>();

        power = base.gameObject.transform.Find("Swindow/topleft/deta/Spower").GetComponent<UILabel>();

        unstablepower = base.gameObject.transform.Find("Swindow/topleft/deta/unstable").GetComponent<UILabel>();

        window = base.gameObject.transform.Find("Swindow").GetComponent<Transform>();
    }


    void Start()
    {
    }
    /// <summary>
    /// Stays 0 until the one-time setup in Update has run.
    /// </summary>
    int loc = 0;
    /// <summary>
    /// On the first frame it moves this object 3 units toward −z, then runs FindIni, ini, localSet
    /// and show_is_Active in that order. Later frames handle clicks, continue a rotation while go
    /// is 3, and update the drag direction.
    /// </summary>
    void Update()//检测鼠标位置 
    {
        if (loc == 0)//back load once.......
        {
            Vector3 vec = gameObject.transform.position;
            vec.z -= 3;
            gameObject.transform.position = vec;
            FindIni();
            ini();
            loc = 1;
            localSet();
            show_is_Active();
        }

        if (Input.GetMouseButtonDown(0))//单击鼠标左键  
        {
            // Clicks are ignored while can is false, for example between a hit and the end of its
            // rotation.
            if (can) 
            {
                CollisionHit();
            }
            Debug.Log("鼠标已点击"+can);
        }

        if (go == 3)
        {
            SpinWithGameObj_ByHIT(place);
        }

        test_H_Is_L_or_R();
    }

    /// <summary>
    /// With three cards, place 1 turns with spin_Clockwise, place 2 with Antispin_Clockwise, and
    /// place 0 ends the rotation. With six cards, places 1 and 2 use spin_Clockwise, and every
    /// other value, 0 included, takes the Antispin path.
    /// </summary>
    private void SpinWithGameObj_ByHIT(int place_1)
    {
        if (c_num == 3)
        {
            if (place_1 == 0)
            {
                go = 1;//打到物体中间
            }
            if (place_1 == 1)
            {
                spin_Clockwise();
            }
            else if (place_1 == 2)
            {
                Antispin_Clockwise();
            }
        }
        else if (c_num == 6) 
        {
            if (place_1 == 0)
            {
                go = 1;
            }
            if (place_1 < 3 && place_1 > 0)
            {
                spin_Clockwise();
            }
            else
            {
                Antispin_Clockwise();
            }
        }

        }
    /// <summary>
    /// Card count of the current layout, copied from refreshHit by getWeaponIni; the rotation and
    /// slot code handle only 3 and 6.
    /// </summary>
    int c_num = 0;
    //顺时针转动
    private void spin_Clockwise()
    {
        // Each frame moves all cards one step along the ring with a falling angle offset. Once
        // back[0] is within 1 unit (x–z distance) of Around_Pos[index], cards snap to slots (index
        // + i) % c_num. When every card has snapped, the details return and go goes back to 1.
        Vector3 vecss = Point_pos;//圆心位置
        int all = 0;

        if (c_num == 3)
        {
            for (int i = 0; i < 3; i++)
            {
                child.gameObject.SetActive(false);
                vecss.x = Point_pos.x + R * Mathf.Sin((2 * i) * Mathf.Acos(0.5f) + count * spinSpeed * 0.7f - cou_d * spinSpeed * .7f);
                vecss.z = Point_pos.z - R * Mathf.Cos((2 * i) * Mathf.Acos(0.5f) + count * spinSpeed * 0.7f - cou_d * spinSpeed * .7f);
                // The test reads back[0] after the i = 0 iteration may already have moved it, so
                // later cards in the same frame use its new position.
                bool booing = Mathf.Sqrt(Mathf.Pow(back[0].transform.position.x - Around_Pos[index % c_num].x, 2) + Mathf.Pow(back[0].transform.position.z - Around_Pos[index].z, 2)) < 1;
                if (booing)
                {
                    back[i].transform.position = Around_Pos[(index + i) % c_num];
                    all++;
                }
                else
                {
                    back[i].transform.position = vecss;
                    // Any card that does not snap resets the tally, so only a frame in which every
                    // card snaps ends the rotation.
                    all = 0;
                }
            }
            if (all == 3)
            {
                child.gameObject.SetActive(true);
                show_is_Active();
                go = 1;

            }
            // cou_d grows once per frame, so at the default speed the offset keeps falling by
            // spinSpeed·0.7 = 0.35 rad per frame.
            cou_d++;
        }
        else if (c_num == 6)
        {
            for (int i = 0; i <= 5; i++)
            {
                child.gameObject.SetActive(false);
                vecss.x = Point_pos.x + R * Mathf.Sin(i * Mathf.Acos(0.5f) + count * spinSpeed * .7f - cou_d * spinSpeed * 0.7f);
                vecss.z = Point_pos.z - R * Mathf.Cos(i * Mathf.Acos(0.5f) + count * spinSpeed * .70f - cou_d * spinSpeed * 0.7f);
                bool booing = Mathf.Sqrt(Mathf.Pow(back[0].transform.position.x - Around_Pos[index % c_num].x, 2) + Mathf.Pow(back[0].transform.position.z - Around_Pos[index].z, 2)) < 1;
                if (booing)
                {
                    back[i].transform.position = Around_Pos[(index + i) % c_num];
                    all++;
                }
                else
                {
                    back[i].transform.position = vecss;
                    all = 0;
                }
            }
            if (all == c_num)
            {
                child.gameObject.SetActive(true);
                show_is_Active();
                go = 1;

            }
            cou_d++;
        }
    }
    //逆时针转动
    private void Antispin_Clockwise()
    {
        // Same loop as spin_Clockwise, but the angle offset grows instead of falling. The six-card
        // path uses the factor 0.4, which is 0.2 rad per frame at speed 0.5.
        Vector3 vec = Point_pos;//圆心位置
        int all = 0;
        if (c_num == 3)
        {
            for (int i = 0; i < 3; i++)
            {
                child.gameObject.SetActive(false);
                vec.x = Point_pos.x + R * Mathf.Sin((2 * i) * Mathf.Acos(0.5f) + count * spinSpeed * 0.7f - cou_d * spinSpeed * .7f);
                vec.z = Point_pos.z - R * Mathf.Cos((2 * i) * Mathf.Acos(0.5f) + count * spinSpeed * 0.7f - cou_d * spinSpeed * .7f);
                bool judge = Mathf.Sqrt(Mathf.Pow(back[0].transform.position.x - Around_Pos[index].x, 2) + Mathf.Pow(back[0].transform.position.z - Around_Pos[index].z, 2)) < 1;
                if (judge)
                {
                    back[i].transform.position = Around_Pos[(index + i) % c_num];
                    all++;
                }
                else
                {
                    back[i].transform.position = vec;
                    all = 0;
                }
            }
            if (all == 3)
            {
                child.gameObject.SetActive(true);
                show_is_Active();
                go = 1;
            }
            count++;
        }
        else if (c_num == 6) 
        {
            for (int i = 0; i <= 5; i++)
            {
                child.gameObject.SetActive(false);
                vec.x = Point_pos.x + R * Mathf.Sin((i) * Mathf.Acos(0.5f) + count * spinSpeed * .4f - cou_d * spinSpeed * .4f);
                vec.z = Point_pos.z - R * Mathf.Cos((i) * Mathf.Acos(0.5f) + count * spinSpeed * .4f - cou_d * spinSpeed * .4f);
                bool booing = Mathf.Sqrt(Mathf.Pow(back[0].transform.position.x - Around_Pos[index].x, 2) + Mathf.Pow(back[0].transform.position.z - Around_Pos[index].z, 2)) < 1f;
                if (booing)
                { 
                    back[i].transform.position = Around_Pos[(index + i) % c_num];
                    all++;
                }
                else
                {
                    back[i].transform.position = vec;
                    all = 0;
                }
            }
            if (all == 6)
            {
                child.gameObject.SetActive(true);
                show_is_Active();
                go = 1;
            }
            count++;
        }
    }

    /// <summary>
    /// Casts a ray from the main camera through the mouse, up to 5000 units. A hit on a card tagged
    /// "weap" records its position, runs check and blocks further clicks; a hit on anything else
    /// sets go to 1, and a miss changes nothing.
    /// </summary>
    private void CollisionHit()//眼睛看的点  与物体的碰撞  射线 起点到终点
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);//  返回从摄像机的输出的光线

        RaycastHit hit;//获取射线投射时发生碰撞的信息
        if (Physics.Raycast(ray, out hit, 5000f))//判断射线与碰撞器是否碰撞 真为碰撞
        {
            if (hit.collider.CompareTag("weap"))//判断碰撞器是否tag 为weap
            {
                go = 2;

                if (go == 2)
                {
                    varTrans = hit.collider.gameObject.transform.position;//把物体的位置赋给变量   碰撞器的位置

                    check();

                    can = false;
                }
            }
            else
            {
                go = 1;
            }
        }
    }//射线碰撞判断 用于开始转动   
    /// <summary>
    /// Classifies the clicked card by its offset from the centre (a on x, b on z) and stores its
    /// slot in place; the card must lie within 0.01·R of the centre's height. With R = 2 and three
    /// cards, slot 1 sits at a = 1.732, b = 1, which passes a &gt; 1, b &gt; 0, |b| &lt; 1.4, so
    /// place is 1.
    /// </summary>
    private void check()
    {
        float a = varTrans.x - Point_pos.x;
        float b = varTrans.z - Point_pos.z;
        float c = varTrans.y - Point_pos.y;
        if (c_num == 3) 
        {
            if (Mathf.Abs(c) < 0.01f * R)//保持在同一y平面上 转动
            {
                if (Mathf.Abs(a) < 0.1f * R && Mathf.Abs(b) > 0.7f * R && b < 0)
                {
                    place = 0;
                }
                else if (a > 0.5f * R && b > 0 && Mathf.Abs(b) < 0.7f * R)
                {
                    place = 1;
                }
                else if (a < -0.5f * R && b > 0 && Mathf.Abs(b) < 0.7f * R)
                {
                    place = 2;
                }

                // With index 0 and place 1, index becomes 2. The rotation then stops with back[0]
                // in slot 2, back[1] in slot 0 and back[2] in slot 1, bringing the card that was
                // in slot 1 to the front. If no branch matched, place keeps its earlier value.
                index = (index - place + 3) % 3;//index向左转

                go = 3;
            }
        }
        else if(c_num == 6 && Mathf.Abs(c) < 0.01f * R)
        {
            // For R = 2, the six slots are: 1 at (1.732, −1), 2 at (1.732, 1), 3 at (0, 2), 4 at
            // (−1.732, 1) and 5 at (−1.732, −1). Each is matched by the sign and size tests below.
            if (Mathf.Abs(a) < 0.1f * R && Mathf.Abs(b) > 0.7f * R && b < 0)
            {
                place = 0;
            }
          
            else if (a > 0.5f * R && b <0 && Mathf.Abs(b) < 0.7f * R)
            {
                place = 1;
            }
            else if (a > 0.5f * R && b > 0 && Mathf.Abs(b) < 0.7f * R)
            {
                place = 2;
            }
            else if (Mathf.Abs(a) < 0.1f * R && Mathf.Abs(b) > 0.7f * R && b > 0)
            {
                place = 3;
            }
         
            else if (a < -0.5f * R && b >0 && Mathf.Abs(b) < 0.7f * R)
            {
                place = 4;
            }
            else if (a <- 0.5f * R && b <0 && Mathf.Abs(b) < 0.7f * R)
            {
                place = 5;
            }
            index = (index - place + c_num) % c_num;//index向左转
            go = 3;
            return;
        }

    }


}
/// @endcond

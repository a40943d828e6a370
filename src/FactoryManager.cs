/*
 * Drives factory production by building LitJson request bodies and sending them through
 * GameAppCs.SP.SendHttpMsg to BulidingAction endpoints, then applying the replies in handlers that
 * update CacheManager user and world data, timers and UI. The static instance behind SP holds the
 * shared state: vo for the current building, goodCode and ruleID for the next production order,
 * and isNoPrompt with iNeedMoney for speed-ups. These fields must be set before the sends that
 * read them. ShowBulidBack picks the next step from vo's bulidstate and duesec, and StartProduct
 * and EndProduct replace vo with newer building data.
 */
using UnityEngine;
using LitJson;
using System.Text;

public class FactoryManager : MonoBehaviour
{

    public FactoryManager()
    {
    }

    /// <summary>
    /// Many methods read fields through SP rather than this, so they see this static instance's
    /// state.
    /// </summary>
    private static FactoryManager manager = new FactoryManager();
    public static FactoryManager SP { get { return manager; } }



    //5个工厂里货物资源key(1~24)
    public int resourceCode { get; set; }
    /// <summary>
    /// Replaced by StartProduct with a clone built from the reply and by EndProduct with the map
    /// entry, so later sends use the newest building id.
    /// </summary>
    public BuildVo vo { get; set; }
    public int goodCode { get; set; }
    public int ruleID { get; set; }
    private int lastExp;
    private int nowExp;
    private int lastStar;
    private int nowStar;
    /// <summary>
    /// When true, GetCostDiamond sends the speed-up request directly instead of opening the
    /// confirmation UI.
    /// </summary>
    public bool isNoPrompt;
    /// <summary>
    /// Overwritten by each GetCostDiamond reply and then sent as the "diamond" value of the
    /// speed-up request.
    /// </summary>
    public int iNeedMoney = 1;

    /// <summary>
    /// Sets Storecode to the highest level granted by the talents present, starting from 1. Each
    /// branch only raises the level, so order does not matter: talents econ_4 and econ_2 give 3,
    /// and no matching talent leaves 1.
    /// </summary>
    public void GetLVFromTree()
    {
        int storeLevel = 1;
        for (int i = 0; i < CacheManager.SP.userVo.talents.Count; i++)
        {
            if (CacheManager.SP.userVo.talents[i].talentname == "econ_2")
            {
                if (storeLevel < 2)
                    storeLevel = 2;
            }
            else if (CacheManager.SP.userVo.talents[i].talentname == "econ_4")
            {
                if (storeLevel < 3)
                    storeLevel = 3;
            }
            else if (CacheManager.SP.userVo.talents[i].talentname == "econ_6")
            {
                if (storeLevel < 4)
                    storeLevel = 4;
            }
            else if (CacheManager.SP.userVo.talents[i].talentname == "econ_8")
            {
                if (storeLevel < 5)
                    storeLevel = 5;
            }
            else if (CacheManager.SP.userVo.talents[i].talentname == "econ_9")
            {
                if (storeLevel < 6)
                    storeLevel = 6;
            }
        }
        // CheckStorageFull later uses Storecode as the key into warehouseConfigMap, so it must
        // exist there.
        CacheManager.SP.userVo.Storecode = storeLevel;
    }

    //向服务器发送协议 停止工厂生产
    public void SendEndProduct()
    {
        // The body has the form {"bulidingid":"<id>","ucode":...}; the "" + prefix sends the id as
        // a string.
        StringBuilder s = new StringBuilder();
        JsonWriter w = new JsonWriter(s);
        w.WriteObjectStart();
        w.WritePropertyName("bulidingid"); w.Write("" + vo.bulidingid);
        w.WritePropertyName("ucode"); w.Write(CacheManager.SP.userVo.ucode);
        w.WriteObjectEnd();
        string optsJson = s.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.endProduct", optsJson, true, false, string.Empty);
    }

    //显示工厂
    public void ShowBulid(int _id)
    {
        Debug.Log("dev:         请求显示工厂协议！每点一次，触发一次");
        StringBuilder s = new StringBuilder();
        JsonWriter w = new JsonWriter(s);
        w.WriteObjectStart();
        w.WritePropertyName("bulidingid");
        w.Write("" + _id);
        w.WriteObjectEnd();
        string optsJson = s.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.showBulid", optsJson, true, false, string.Empty);
    }
    /// <summary>
    /// The branch is chosen from vo: state 3 with time left shows the countdown; state 3 at zero
    /// collects goods if there is room; state 2 opens the factory UI; state 1 with negative duesec
    /// asks the server again. Any other combination does nothing.
    /// </summary>
    public void ShowBulidBack()
    {
        Debug.Log("点到了工厂");
        if (vo.duesec > 0 && vo.bulidstate == 3)
        {
            Debug.Log("dev:生产中，开始倒计时，显示倒计时界面");

            GameAppCs.SP.Ui2dManager.ShowUIByName2(FactoryAccu.NAME, true, 4, true, null);

            // BeginFactoryAccu starts a countdown only for building codes 2, 13, 14 and 15.
            BeginFactoryAccu(vo.bulidingcode, vo.duesec);
        }
        else if (vo.duesec == 0 && vo.bulidstate == 3)
        {
            if (BubbleManager.SP.goodsMap.ContainsKey(vo.bulidingcode))
            {
                // The bubble animation plays before the storage check, so it runs even when the
                // collect request is not sent.
                BubbleManager.SP.goodsMap[vo.bulidingcode].bubbleGoods.GoodsMove();
            }

            // CheckStorageFull returns true when the output fits, so true sends endProduct and
            // false shows a message.
            if(CheckStorageFull())
                FactoryManager.SP.SendEndProduct();
            else
            {
                string _str = GameAppCs.SP.GetLocalizeStr();
                // The key is the locale prefix from GetLocalizeStr followed by "10257".
                string _content = CacheManager.languageConfigMap[_str + "10257"].Desc;
                FriendManager.SP.ShowPop(_content);
            }
            if (NewbieGuideManager.Instance.isGuide)
            {
                if (NewbieGuideManager.Instance.newbieGuideID == 10)
                { //领取教程
                    // Guide 10 moves to its second click here, and while any guide is active the
                    // touch area is placed at the same fixed world point.
                    NewbieGuideManager.Instance.nowGuide.clickNo = 2;
                }
                //判断是不是在教程中
                NewbieGuideManager.Instance.SetTouchArea(new Vector3(14f, 17.5f, 0f), new Vector2(130, 130), NewbieGuideManager.PostionType.WordPosition, true);
            }
        }
        else if (vo.bulidstate == 2)
        {
            Debug.Log("dev:显示工厂界面");
            /*显示打开工厂界面 */
            UI_2DManagerCs.SP.ShowUIByName2(FactoryUI.NAME, true, 2, true, null);
        }
        else if (vo.duesec < 0 && vo.bulidstate == 1)
        {
            Debug.Log("dev:     建筑状态为1 ");

            StringBuilder s = new StringBuilder();
            JsonWriter w = new JsonWriter(s);
            w.WriteObjectStart();
            w.WritePropertyName("bulidingid");
            w.Write("" + vo.bulidingid);
            w.WriteObjectEnd();
            string optsJson = s.ToString();
            GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.showBulid", optsJson, true, false, string.Empty);
        }
    }

    /// <summary>
    /// Each supported building code has its own timer field on GameAppCs, so several factories can
    /// count down at once. A zero timer means no countdown is running, so it sets the time and the
    /// flag and starts that factory's countdown. Otherwise it only overwrites the remaining time,
    /// which keeps a second countdown from starting. Other codes are ignored.
    /// </summary>
    public void BeginFactoryAccu(int _buildCode, int _time)
    {
        //解决多个工厂同时计时问题
        switch (_buildCode)
        {
            case 2:
                if (GameAppCs.SP.FactoryTime2 == 0)
                {
                    GameAppCs.SP.FactoryTime2 = _time;
                    GameAppCs.SP.isFactoryOver2 = true;
                    GameAppCs.SP.FactoryAccu2();
                }
                else
                {
                    GameAppCs.SP.FactoryTime2 = _time;
                }
                break;
            case 13:
                if (GameAppCs.SP.FactoryTime13 == 0)
                {
                    GameAppCs.SP.FactoryTime13 = _time;
                    GameAppCs.SP.isFactoryOver13 = true;
                    GameAppCs.SP.FactoryAccu13();
                }
                else
                {
                    GameAppCs.SP.FactoryTime13 = _time;
                }
                break;
            case 14:
                if (GameAppCs.SP.FactoryTime14 == 0)
                {
                    GameAppCs.SP.FactoryTime14 = _time;
                    GameAppCs.SP.isFactoryOver14 = true;
                    GameAppCs.SP.FactoryAccu14();
                }
                else
                {
                    GameAppCs.SP.FactoryTime14 = _time;
                }
                break;
            case 15:
                if (GameAppCs.SP.FactoryTime15 == 0)
                {
                    GameAppCs.SP.FactoryTime15 = _time;
                    GameAppCs.SP.isFactoryOver15 = true;
                    GameAppCs.SP.FactoryAccu15();
                }
                else
                {
                    GameAppCs.SP.FactoryTime15 = _time;
                }
                break;
        }
    }

    /// <summary>
    /// For example, with Volume 100 and 90 goods stored, a yield of 10 gives 100 &gt;= 100 and
    /// returns true, while a yield of 11 returns false. A product id absent from productMap counts
    /// as 0 stored. A rulecode or Storecode missing from its config map throws
    /// KeyNotFoundException.
    /// </summary>
    public bool CheckStorageFull()
    {
        //已生产的
        int currentvolume = 0;
        if (CacheManager.SP.worldVo.productMap.ContainsKey(vo.currentproductid))
        {
            currentvolume = CacheManager.SP.worldVo.productMap[vo.currentproductid].Count;
        }
        //每次生产
        int Product_yield = CacheManager.ruleConfigMap[vo.rulecode].Product_yield;
        //总的仓库量
        int Volume = CacheManager.warehouseConfigMap[CacheManager.SP.userVo.Storecode].Volume;

        // The comparison is inclusive, so output that exactly fills the warehouse is still
        // allowed.
        if (Volume >= currentvolume + Product_yield)
        {
            return true;
        }
        return false;
    }


    //发送获取单次加速钻石数或单次生产数
    public void SendGetCostDiamond()
    {
        StringBuilder s = new StringBuilder();
        JsonWriter w = new JsonWriter(s);
        w.WriteObjectStart();
        w.WritePropertyName("bulidingid");
        w.Write("" + FactoryManager.SP.vo.bulidingid);
        w.WriteObjectEnd();
        string optsJson = s.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.getCostDiamond", optsJson, true, false, string.Empty);
    }

    //获取单次加速钻石数或单次生产数
    public void GetCostDiamond(JsonData jsonData)
    {
        // The whole reply is parsed as one integer, so a non-numeric reply throws FormatException
        // before anything is sent.
        FactoryManager.SP.iNeedMoney = int.Parse(jsonData.ToString());
        if (FactoryManager.SP.isNoPrompt)
        {
            Debug.Log("dev:点击加速生产");
            StringBuilder s = new StringBuilder();
            JsonWriter w = new JsonWriter(s);
            w.WriteObjectStart();
            w.WritePropertyName("bulidingid");
            w.Write("" + FactoryManager.SP.vo.bulidingid);
            w.WritePropertyName("ucode");
            w.Write(CacheManager.SP.userVo.ucode);
            w.WritePropertyName("diamond");
            w.Write("" + FactoryManager.SP.iNeedMoney);

            w.WriteObjectEnd();
            string optsJson = s.ToString();
            GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.qucickDoBuliding", optsJson, true, false, string.Empty);

        }
        else
        {
            // With prompts on, only the confirmation UI opens here, and the speed-up request is
            // left to that UI.
            GameAppCs.SP.Ui2dManager.ShowUIByName2(FactoryConsumptionUI.NAME, true, 7, true, null);
        }
    }

    //显示工厂生产状态
    public void RadomProduct()
    {
        // The factory UI is swapped for the confirmation UI before the request goes out, so the UI
        // changes whether or not the server accepts the order.
        UI_2DManagerCs.SP.HidenUIByName2(FactoryUI.NAME);
        Debug.Log("dev:隐藏工厂，显示货物生产界面");

        UI_2DManagerCs.SP.ShowUIByName2(FactoryConfirm.NAME, true, 2, true, null);

        StringBuilder s = new StringBuilder();
        JsonWriter w = new JsonWriter(s);
        w.WriteObjectStart();
        w.WritePropertyName("bulidingid");
        w.Write("" + FactoryManager.SP.vo.bulidingid);
        w.WritePropertyName("productcode");
        // goodCode and ruleID must already hold the chosen product and rule; they are sent as
        // strings.
        w.Write("" + FactoryManager.SP.goodCode);
        w.WritePropertyName("rulecode");
        w.Write("" + FactoryManager.SP.ruleID);
        w.WritePropertyName("ucode");
        w.Write(CacheManager.SP.userVo.ucode);
        w.WriteObjectEnd();
        string optsJson = s.ToString();

        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.startProduct", optsJson, true, false, string.Empty);

        //增加生成任务进度
        TaskManager.SP.addTaskProcess(6, "" + CacheManager.ruleConfigMap[FactoryManager.SP.ruleID].Product_yield, "" + FactoryManager.SP.goodCode, string.Empty);
    }

    //加速生产的返回
    public void QucickDoBuliding(JsonData jsonData)
    {
        // Handles the speed-up reply: element 0 carries the new gold and diamond values and
        // element 1 the building position.
        if (NewbieGuideManager.Instance.newbieGuideID == 10)
        { // 加速新手引导结束
            BubbleManager.SP.isQucickDoBuliding = false;
        }
        Debug.Log("dev:快速完成返回成功");

        //加速之后立刻显示完成btn
        BubbleManager.SP.RefreshState(3, true);


        JsonData j = jsonData[0];
        //修改金币钻石值												
        if (j != null)
        {
            CacheManager.SP.userVo.Gold = int.Parse(j["gold"].ToString());
            CacheManager.SP.userVo.Diamond_Ustable = int.Parse(j["undiamond"].ToString());
            CacheManager.SP.userVo.Diamond = int.Parse(j["diamond"].ToString());
            ((MainCs)GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME)).setMoneyLabels();
            CacheManager.SP.userVo.Bulidmapexpandcode = int.Parse(j["bulidmapexpandcode"].ToString());
        }

        //生产到一定阶段
        j = jsonData[1];

        // "xy" is a string like "12,5", split into x 12 and y 5 and turned into the buildDataMap
        // key by GetKeyByPoint.
        string[] _tempStr = j["xy"].ToString().Split(",".ToCharArray());
        int _temppoint_x = int.Parse(_tempStr[0]);
        int _temppoint_y = int.Parse(_tempStr[1]);
        int _pos = MapEidterInfo.GetKeyByPoint(_temppoint_x, _temppoint_y);
        if (CacheManager.SP.worldVo.buildDataMap.ContainsKey(_pos))
        {
            BuildVo _tempBuildvo = CacheManager.SP.worldVo.buildDataMap[_pos];
            //开始倒计时
            CGameObject2D _tempg2d = CObjectManager.SP.GetObject2D(_tempBuildvo.bulidingid);
            if (_tempg2d != null)
            {
                // Restarting the building's timer with zeros and setting duesec to 0 puts the
                // entry in the state that ShowBulidBack treats as finished while bulidstate is 3.
                _tempg2d.StartTimerCount(0, 0);
            }
            _tempBuildvo.duesec = 0;

            //关闭倒计时界面
            UI_2DManagerCs.SP.HidenUIByName2(FactoryAccu.NAME);
        }

    }
    //开始生产返回
    public void StartProduct(JsonData jsonData)
    {
        // Handles the startProduct reply: element 0 carries currency and element 1 the building
        // data.
        JsonData j = jsonData[0];
        //修改金币钻石值	
        CacheManager.SP.userVo.Gold = int.Parse(j["gold"].ToString());
        ((MainCs)GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME)).coinLabel.text = string.Format("{0:N0}", CacheManager.SP.userVo.Gold);

        CacheManager.SP.userVo.Diamond = int.Parse(j["diamond"].ToString());
        ((MainCs)GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME)).tokenLabel.text = string.Format("{0:N0}", CacheManager.SP.userVo.Diamond);

        j = jsonData[1];
        // This local vo hides the property, so this.vo below still refers to the building as it
        // was before the reply.
        BuildVo vo = BuildVo.Clone(j, null);
        // The game object id is copied from the previous vo onto the clone.
        vo.cgameobjid = this.vo.cgameobjid;
        // The map key comes from the old vo's position, so the lookup must run before the property
        // is replaced at the end.
        int _key = MapEidterInfo.GetKeyByPoint((int)this.vo.xy.x, (int)this.vo.xy.y);
        if (CacheManager.SP.worldVo.buildDataMap.ContainsKey(_key))
        {
            BuildVo MapBuild = CacheManager.SP.worldVo.buildDataMap[_key];
            if (MapBuild.bulidingid == this.vo.bulidingid)
            {
                // The map entry takes the state of the new vo built from the reply.
                MapBuild.bulidstate = vo.bulidstate;
            }
        }
        else
        {
            Debug.Log("dev:buildDataMap中无此建筑");
        }

        // From here on, SP.vo is the clone built from the reply, not the map entry.
        FactoryManager.SP.vo = vo;
    }
    /// <summary>
    /// Only logs; the reply data is not read.
    /// </summary>
    public void IsProduct(JsonData jsonData)
    {
        Debug.Log("dev:www回调生产未完成！并返回了剩余时间");
    }
    //生产完成返回
    public void EndProduct(JsonData jsonData)
    {
        Debug.Log("dev:生产完成");



        // Element 0 holds the building's position, added exp, new star count and rule code;
        // element 1 holds the product counts.
        JsonData j = jsonData[0];
        //修改经验值
        string[] _tempStrArr = j["xy"].ToString().Split(",".ToCharArray());
        int _temp_x = int.Parse(_tempStrArr[0]);
        int _temp_y = int.Parse(_tempStrArr[1]);
        //本次增加经验
        int _expAdd = int.Parse(j["exp"].ToString());
        int _star = int.Parse(j["star"].ToString());

        int _pos = MapEidterInfo.GetKeyByPoint(_temp_x, _temp_y);

        if (CacheManager.SP.worldVo.buildDataMap.ContainsKey(_pos))
        {
            BuildVo MapBuild = CacheManager.SP.worldVo.buildDataMap[_pos];
            // lastExp and lastStar record the values before this reply, and nowExp and nowStar the
            // values after it.
            lastExp = MapBuild.exp;
            lastStar = MapBuild.star;
            MapBuild.exp += _expAdd;
            // ChangeBuildingStart runs only when the star count moves to 3 from some other value,
            // not on every reply that reports 3 stars.
            if (MapBuild.star != 3 && _star == 3)
            {
                BuildingManager.SP.ChangeBuildingStart(int.Parse(j["bulidingcode"].ToString()), 3);
            }

            MapBuild.star = int.Parse(j["star"].ToString());

            nowExp = MapBuild.exp;
            nowStar = MapBuild.star;
            // A duesec of -1 matches the branch in ShowBulidBack that asks the server again when
            // bulidstate is 1.
            MapBuild.duesec = -1;
            // vo now points at the map entry itself, so later changes to vo also change the cached
            // building.
            this.vo = MapBuild;
        }

        j = jsonData[1];
        int _productid = int.Parse(j["productid"].ToString());
        int _productcode = int.Parse(j["productcode"].ToString());
        int _currentvolume = int.Parse(j["currentvolume"].ToString());

        HttpSendManager.SP.activeTaskInfo(false);//主动拉去任务数据

        if (CacheManager.SP.worldVo.productMap.ContainsKey(_productid))
        {
            ProductVo	 product = CacheManager.SP.worldVo.productMap[_productid];
            // The count is replaced with the server's total rather than increased by the yield.
            product.Count = _currentvolume;
        }

        if (!NewbieGuideManager.Instance.isGuide)
        {
            //显示对话框
            string title = CacheManager.languageConfigMap[10269.ToString()].Desc;
            // The product text is the name followed by the yield, for example " <name> *5" for a
            // rule that yields 5, inserted into the localized message.
            string msg = string.Format(CacheManager.languageConfigMap[10270.ToString()].Desc, " " + CacheManager.productConfigMap[_productcode].Name + " *" + CacheManager.ruleConfigMap[int.Parse(jsonData[0]["rulecode"].ToString())].Product_yield);
            GameAppCs.SP.showInfo.ShowInfo(title, msg);
        }
    }
    /// <summary>
    /// Codes come in blocks of six, each with its own prefix and numbered from 1 within the block:
    /// 14 gives "UITree2" and 19 gives "UIStone1". Codes outside 1 to 24 give an empty string.
    /// </summary>
    public string GetGoodsIconName(int _id)
    {
        if (1 <= _id && _id <= 6)
        {
            return "UIInsect" + (_id);
        }
        else if (7 <= _id && _id <= 12)
        {
            return "UISea" + (_id - 6);
        }
        else if (13 <= _id && _id <= 18)
        {
            return "UITree" + (_id - 12);
        }
        else if (19 <= _id && _id <= 24)
        {
            return "UIStone" + (_id - 18);
        }
        return string.Empty;
    }
}

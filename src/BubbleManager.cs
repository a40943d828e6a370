/*
 * Keeps the bubble pop-ups over world buildings and trade dragons in step with server responses,
 * and drives the mail and friend indicators on the main UI. Each response handler first destroys
 * the bubbles it owns and empties their maps, then calls the matching Create method for each entry
 * it receives. Every Create method shows a UI prefab through ShowUIByName5, parents it under the
 * object's transform and ends with RefreshCamera. Buildings are keyed by building code and located
 * through buildMap, which ChangeBuildMap fills; dragons are keyed by dragon id and located through
 * CacheManager's ecDragonDataMap. All state is shared through the SP instance, and GetGoodsCode
 * reads the goodsMap and timeMap that GetFactoryData leaves behind.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Linq;
using System;

public class BubbleManager : MonoBehaviour
{
    /// <summary>
    /// Holds the one level-up bubble made by CreateBubbleLV; ClearBubbleLV destroys its GameObject
    /// and sets this back to null, while HideBubbleLV leaves the reference set.
    /// </summary>
    public BubbleLV bubbleLV;

    /// <summary>
    /// Countdown bubbles over trade dragons, keyed by dragon id; only CreateBubbleTime adds entries
    /// and ClearBubbleTime empties it.
    /// </summary>
    public Dictionary<int, BubbleTradeData> traderMap = new Dictionary<int, BubbleTradeData>();
    /// <summary>
    /// Collect bubbles over trade dragons, keyed by dragon id; filled by CreateBubbleMoney and
    /// emptied by ClearBubbleMoney.
    /// </summary>
    public Dictionary<int, BubbleMoneyData> moneyMap = new Dictionary<int, BubbleMoneyData>();
    /// <summary>
    /// Sleep bubbles keyed by building code (2, 13, 14 or 15 from GetFactoryData), so there is at
    /// most one per code.
    /// </summary>
    public Dictionary<int, BubbleSleepData> sleepMap = new Dictionary<int, BubbleSleepData>();
    /// <summary>
    /// Goods bubbles keyed by building code; GetGoodsCode returns the code of the first one
    /// enumerated when any exist.
    /// </summary>
    public Dictionary<int, BubbleGoodsData> goodsMap = new Dictionary<int, BubbleGoodsData>();
    /// <summary>
    /// Factory countdowns keyed by building code; entries carry no UI object, only the code and the
    /// remaining seconds, so clearing needs no Destroy.
    /// </summary>
    public Dictionary<int, BubbleTimeData> timeMap = new Dictionary<int, BubbleTimeData>();

    /// <summary>
    /// Building code to the building's outer transform, written by ChangeBuildMap; sleep and goods
    /// bubbles are parented under the child of that transform that has the same name.
    /// </summary>
    private Dictionary<int, Transform> buildMap = new Dictionary<int, Transform>();
    public Vector2 tradeVector2;
    public Vector2 vector2;
    /// <summary>
    /// Cached on the first RefreshCamera call so the scene lookup by path runs once.
    /// </summary>
    private Camera myCamera;
    /// <summary>
    /// Set only when the server reports a positive mail count.
    /// </summary>
    public int mailCount;
    public int friendCount;
    /// <summary>
    /// Countdowns for dragons whose trade config has Load_num of at least 12000, keyed by dragon id
    /// as a string and rebuilt in ascending order of remaining seconds by GetTradeData.
    /// </summary>
    public Dictionary<string, DragonTime> myTimeDic = new Dictionary<string, DragonTime>();

    /// <summary>
    /// Gates the tutorial speed-up request that GetFactoryData sends for building code 2 in guide
    /// step 10.
    /// </summary>
    public bool isQucickDoBuliding = true;

    /// <summary>
    /// The instance behind SP is created once in the static initializer, so every caller of SP
    /// shares these maps and counters.
    /// </summary>
    private static BubbleManager manager = new BubbleManager();
    public static BubbleManager SP
    {
        get { return manager; }
    }

    void Start()
    {
    }
    /// <summary>
    /// Registers UI prefabs with the 2D UI manager's progress loader; TaskPop is queued in both
    /// cases.
    /// </summary>
    public void LoadResource(bool _bool = true)
    {
        GameAppCs.SP.Ui2dManager.AddProgressLoad(TaskPop.NAME, 0, null);
        // With the default true all five bubble prefabs are queued; false queues only BubbleMoney.
        if (_bool)
        {
            GameAppCs.SP.Ui2dManager.AddProgressLoad(BubbleGoods.NAME, 0, null);
            GameAppCs.SP.Ui2dManager.AddProgressLoad(BubbleLV.NAME, 0, null);
            GameAppCs.SP.Ui2dManager.AddProgressLoad(BubbleTime.NAME, 0, null);
            GameAppCs.SP.Ui2dManager.AddProgressLoad(BubbleSleep.NAME, 0, null);
            GameAppCs.SP.Ui2dManager.AddProgressLoad(BubbleMoney.NAME, 0, null);
        }
        else
        {
            GameAppCs.SP.Ui2dManager.AddProgressLoad(BubbleMoney.NAME, 0, null);
        }
    }

    /// <summary>
    /// Builds a JSON object with the user's ucode, the type and the current language and posts it
    /// to RoleAction.refreshState.
    /// </summary>
    public void RefreshState(int _type, bool isClick = true)//请求气泡信息（30000）
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter(stringBuilder);
        jsonWriter.WriteObjectStart();
        jsonWriter.WritePropertyName("ucode");
        jsonWriter.Write(CacheManager.SP.userVo.ucode);

        jsonWriter.WritePropertyName("type");
        // The type goes out as a string, so 3 is sent as "3".
        jsonWriter.Write(_type + string.Empty);

        jsonWriter.WritePropertyName("language");
        jsonWriter.Write(FontManager.SP.nowLanguageType.ToString());

        jsonWriter.WriteObjectEnd();

        string sendJson = stringBuilder.ToString();
        // isClick is passed through unchanged to SendHttpMsg.
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.refreshState", sendJson, isClick);
    }

    public void GetAllData(JsonData jsonData)
    {
    }

    /// <summary>
    /// Turns the mail indicator (slot 2 of MainCs.SetpopScale) on when the count is positive and
    /// off otherwise.
    /// </summary>
    public void GetMailData(JsonData jsonData)//获取（90000）
    {
        // int.Parse throws if emailcount is missing or not numeric; on zero or a negative count
        // mailCount keeps its previous value.
        if (int.Parse(jsonData["emailcount"].ToString()) > 0)
        {
            Debug.LogError("dev:     未读邮件个数为：" + jsonData["emailcount"].ToString());
            mailCount = int.Parse(jsonData["emailcount"].ToString());
            (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).SetpopScale(2, true);

        }
        else
        {
            (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).SetpopScale(2, false);
        }
    }

    /// <summary>
    /// Same pattern as GetMailData for friend requests, but uses slot 0 of SetpopScale and also
    /// sets FriendManager's request flag.
    /// </summary>
    public void GetFriendData(JsonData jsonData)//获取（90000）
    {
        if (int.Parse(jsonData["friendcount"].ToString()) > 0)
        {
            Debug.Log("dev:     好友请求个数为：" + jsonData["friendcount"].ToString());
            friendCount = int.Parse(jsonData["friendcount"].ToString());
            // Lets FriendManager know a request is pending; the else branch clears it so the flag
            // follows each response.
            FriendManager.SP.isHaveRequest = true;
            (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).SetpopScale(0, true);
        
        }
        else
        {
            FriendManager.SP.isHaveRequest = false;
            (GameAppCs.SP.Ui2dManager.getUICs(MainCs.NAME) as MainCs).SetpopScale(0, false);
        }
    }

    /// <summary>
    /// Rebuilds factory bubbles from an array of entries carrying bulidingcode, duesec and state.
    /// State 2 gives a sleep bubble, state 3 with duesec 0 a goods bubble, and state 3 with a
    /// positive duesec a countdown in timeMap plus a factory countdown. Code 2 also advances the
    /// newbie guide.
    /// </summary>
    public void GetFactoryData(JsonData jsonData)//获取（30000）
    {
        // Outside the world scene, or when the data is not an array, nothing is cleared and old
        // bubbles remain.
        if (jsonData.IsArray && Application.loadedLevel == SceneManager.WORLD_SCENE)
        {
            // Clearing first means each response replaces the previous set; an empty array still
            // removes every sleep and goods bubble and every factory countdown.
            ClearBubbleSleep();
            ClearBubbleGoods();
            ClearBubbleTimeForBuild();
            if (jsonData.Count > 0)
            {
                Debug.Log("dev:     工厂信息个数为：" + jsonData.Count);
                for (int i = 0; i < jsonData.Count; i++)
                {
                    string bulidingcode = jsonData[i]["bulidingcode"].ToString();
                    int duesec = int.Parse(jsonData[i]["duesec"].ToString());
                    int state = int.Parse(jsonData[i]["state"].ToString());
                    int buildingID = 0;
                    // Only the codes "2", "13", "14" and "15" are handled; any other code is
                    // skipped.
                    switch (bulidingcode)
                    {
                        case "2":
                            // If several buildings share the code, the last one enumerated wins;
                            // if none matches, buildingID stays 0.
                            foreach (int index in CacheManager.SP.worldVo.buildDataMap.Keys)
                            {
                                if (CacheManager.SP.worldVo.buildDataMap[index].bulidingcode == 2)
                                {
                                    buildingID = CacheManager.SP.worldVo.buildDataMap[index].bulidingid;
                                }
                            }
                            // Must run before CreateGoodsPop, which reads buildMap[code] without
                            // checking that the key exists.
                            ChangeBuildMap(2);
                            if (state == 2)//休眠气泡
                            {
                                CreateSleepPop(2, buildingID);
                                //newbie newbie newbie
                                if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 8 && !NewbieGuideManager.Instance.isOverCheck)
                                {
                                    // A sleeping factory in guide step 8 marks the step as checked
                                    // but not finished.
                                    NewbieGuideManager.Instance.isOverCheck = true;
                                    NewbieGuideManager.Instance.isOver = false;
                                }
                            }
                            else if (state == 3 && duesec == 0)//物产气泡
                            {
                                CreateGoodsPop(2, buildingID);
                                //newbie newbie newbie
                                if (NewbieGuideManager.Instance.isGuide)
                                {
                                    // A finished product in guide step 8 completes the step and
                                    // opens TaskUI.
                                    if (NewbieGuideManager.Instance.newbieGuideID == 8 && !NewbieGuideManager.Instance.isOverCheck)
                                    {
                                        NewbieGuideManager.Instance.isOverCheck = true;
                                        NewbieGuideManager.Instance.isOver = true;
                                        TaskManager.SP.NowGuidComplete = true;
                                        UI_2DManagerCs.SP.ShowUIByName2(TaskUI.NAME, true, 2, true);
                                    }
                                    else if (NewbieGuideManager.Instance.newbieGuideID == 10 && !NewbieGuideManager.Instance.isOverCheck)
                                    {
                                        // In guide step 10 the finished product only marks the
                                        // check; isOver is left as it was.
                                        NewbieGuideManager.Instance.isOverCheck = true;
                                    }
                                }
                            }
                            //newbie newbie newbie
                            else if (NewbieGuideManager.Instance.isGuide)
                            {
                                // Reached for any state that is neither 2 nor finished state 3,
                                // such as a running countdown; in step 10 it asks the server to
                                // finish production at once.
                                if (NewbieGuideManager.Instance.newbieGuideID == 10 && isQucickDoBuliding)
                                {
                                    Debug.Log("dev:点击加速生产");
                                    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                                    LitJson.JsonWriter jsonWriter = new LitJson.JsonWriter(stringBuilder);
                                    jsonWriter.WriteObjectStart();
                                    jsonWriter.WritePropertyName("bulidingid");
                                    jsonWriter.Write(buildingID + string.Empty);

                                    jsonWriter.WritePropertyName("ucode");
                                    jsonWriter.Write(CacheManager.SP.userVo.ucode);

                                    jsonWriter.WritePropertyName("diamond");
                                    // The diamond cost is sent as "0" for this tutorial speed-up.
                                    jsonWriter.Write("0");
                                    jsonWriter.WriteObjectEnd();
                                    string sendJson = stringBuilder.ToString();
                                    // The extra false argument is passed to SendHttpMsg along with
                                    // the click flag; the reply is handled outside this method.
                                    GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.qucickDoBuliding", sendJson, true, false);
                                }
                                else if (NewbieGuideManager.Instance.newbieGuideID == 8 && !NewbieGuideManager.Instance.isOverCheck)
                                {
                                    // Guide step 8 also completes when production is neither
                                    // sleeping nor finished.
                                    NewbieGuideManager.Instance.isOverCheck = true;
                                    NewbieGuideManager.Instance.isOver = true;
                                    TaskManager.SP.NowGuidComplete = true;
                                    UI_2DManagerCs.SP.ShowUIByName2(TaskUI.NAME, true, 2, true);
                                }
                            }
                            // Not an else: a running production counts down in the tutorial too.
                            if (state == 3 && duesec > 0)//倒计时气泡
                            {
                                BubbleTimeData timeData = new BubbleTimeData();
                                timeData.code = 2;
                                timeData.duesecTime = duesec;
                                // timeMap was cleared above, so a code can appear only once per
                                // response; a second entry with the same code would make
                                // Dictionary.Add throw.
                                timeMap.Add(timeData.code, timeData);
                                // Starts FactoryManager's countdown for this building from duesec
                                // seconds.
                                FactoryManager.SP.BeginFactoryAccu(2, duesec);
                            }
                            break;
                        // Codes 13, 14 and 15 follow the same three-way split as code 2, without
                        // the guide handling; their countdown branch is an else, so it runs only
                        // when neither bubble was made.
                        case "13":
                            foreach (int index in CacheManager.SP.worldVo.buildDataMap.Keys)
                            {
                                if (CacheManager.SP.worldVo.buildDataMap[index].bulidingcode == 13)
                                {
                                    buildingID = CacheManager.SP.worldVo.buildDataMap[index].bulidingid;
                                }
                            }
                            ChangeBuildMap(13);
                            if (state == 2)//休眠气泡
                            {
                                CreateSleepPop(13, buildingID);
                            }
                            else if (state == 3 && duesec == 0)//物产气泡
                            {
                                CreateGoodsPop(13, buildingID);
                            }
                            else if (state == 3 && duesec > 0)//倒计时气泡
                            {
                                BubbleTimeData timeData = new BubbleTimeData();
                                timeData.code = 13;
                                timeData.duesecTime = duesec;
                                timeMap.Add(timeData.code, timeData);
                                FactoryManager.SP.BeginFactoryAccu(13, duesec);
                            }
                            break;
                        case "14":
                            foreach (int index in CacheManager.SP.worldVo.buildDataMap.Keys)
                            {
                                if (CacheManager.SP.worldVo.buildDataMap[index].bulidingcode == 14)
                                {
                                    buildingID = CacheManager.SP.worldVo.buildDataMap[index].bulidingid;
                                }
                            }
                            ChangeBuildMap(14);
                            if (state == 2)//休眠气泡
                            {
                                CreateSleepPop(14, buildingID);
                            }
                            else if (state == 3 && duesec == 0)//物产气泡
                            {
                                CreateGoodsPop(14, buildingID);
                            }
                            else if (state == 3 && duesec > 0)//倒计时气泡
                            {
                                BubbleTimeData timeData = new BubbleTimeData();
                                timeData.code = 14;
                                timeData.duesecTime = duesec;
                                timeMap.Add(timeData.code, timeData);
                                FactoryManager.SP.BeginFactoryAccu(14, duesec);
                            }
                            break;
                        case "15":
                            foreach (int index in CacheManager.SP.worldVo.buildDataMap.Keys)
                            {
                                if (CacheManager.SP.worldVo.buildDataMap[index].bulidingcode == 15)
                                {
                                    buildingID = CacheManager.SP.worldVo.buildDataMap[index].bulidingid;
                                }
                            }
                            ChangeBuildMap(15);
                            if (state == 2)//休眠气泡
                            {
                                CreateSleepPop(15, buildingID);
                            }
                            else if (state == 3 && duesec == 0)//物产气泡
                            {
                                CreateGoodsPop(15, buildingID);
                            }
                            else if (state == 3 && duesec > 0)//倒计时气泡
                            {
                                BubbleTimeData timeData = new BubbleTimeData();
                                timeData.code = 15;
                                timeData.duesecTime = duesec;
                                timeMap.Add(timeData.code, timeData);
                                FactoryManager.SP.BeginFactoryAccu(15, duesec);
                            }
                            break;
                        // Unknown building codes get no bubble and no buildMap entry.
                        default:
                            break;
                    }
                }


            }

        }

    }

    /// <summary>
    /// Rebuilds trade dragon bubbles from an array of entries with econdragonid, dragonstate and
    /// duesec: state "4" makes a countdown bubble and state "3" makes a collect bubble. Afterwards
    /// it restores the sprite alpha of dragons whose cached state is neither 3 nor 4.
    /// </summary>
    public void GetTradeData(JsonData jsonData)//获取（40000）
    {
        if (jsonData.IsArray)
        {
            // Both dragon bubble maps are emptied before rebuilding, so duplicate ids can only
            // come from within one response.
            ClearBubbleTime();
            ClearBubbleMoney();
            if (jsonData.Count > 0)
            {
                // myTimeDic is cleared only when entries arrive; an empty array leaves it as it
                // was.
                myTimeDic.Clear();
                for (int i = 0; i < jsonData.Count; i++)
                {
                    if (jsonData[i]["dragonstate"].ToString() == "4")//时间气泡
                    {
                        int econdragonid = int.Parse(jsonData[i]["econdragonid"].ToString());
                        // The dragon must already be in ecDragonDataMap; a missing id throws
                        // KeyNotFoundException.
                        EcondragonVo ecV = CacheManager.SP.worldVo.ecDragonDataMap[econdragonid];
                        if (Application.loadedLevel == SceneManager.WORLD_SCENE)
                        {
                            // Countdown bubbles are made only in the world scene, while collect
                            // bubbles below are made in any scene; ecV.waitsec is the full
                            // duration and duesec the remaining seconds.
                            CreateBubbleTime(econdragonid, ecV.econdragoncode, ecV.waitsec, int.Parse(jsonData[i]["duesec"].ToString()));
                        }

                        // Only dragons whose trade config has Load_num of 12000 or more are
                        // tracked in myTimeDic.
                        if (CacheManager.tradeDragonConfigMap[ecV.econdragoncode].Load_num >= 12000)
                        {
                            DragonTime dt = new DragonTime();
                            dt.duesec = int.Parse(jsonData[i]["duesec"].ToString());
                            // overTime is the local clock plus the remaining seconds, so duesec 90
                            // received now gives an end time 90 seconds from now.
                            dt.overTime = System.DateTime.Now.AddSeconds(dt.duesec);
                            myTimeDic[econdragonid + string.Empty] = dt;
                        }
                    }
                    else if (jsonData[i]["dragonstate"].ToString() == "3")//物产气泡
                    {
                        int econdragonid = int.Parse(jsonData[i]["econdragonid"].ToString());
                        // The dragon id is passed both as the map key and as the bubble's
                        // bulidingid.
                        CreateBubbleMoney(int.Parse(jsonData[i]["econdragonid"].ToString()), int.Parse(jsonData[i]["econdragonid"].ToString()));
                    }
                }

                // Rebuilds the dictionary from entries sorted by ascending duesec, so entries with
                // 30 and 90 seconds are inserted in that order.
                myTimeDic = myTimeDic.OrderBy(p => p.Value.duesec).ToDictionary(r => r.Key, r => r.Value);
            }

            if (Application.loadedLevel == SceneManager.WORLD_SCENE)
            {
                foreach (int index in CacheManager.SP.worldVo.ecDragonDataMap.Keys)
                {
                    // Uses the cached dragonstate rather than the response; these dragons get full
                    // alpha back, undoing the alpha 0 set when a bubble is attached.
                    if (CacheManager.SP.worldVo.ecDragonDataMap[index].dragonstate != 3 && CacheManager.SP.worldVo.ecDragonDataMap[index].dragonstate != 4)
                    {
                        if (CObjectManager.SP.GetObject2D(CacheManager.SP.worldVo.ecDragonDataMap[index].cgameobjid) != null)
                        {
                            Transform child = CObjectManager.SP.GetObject2D(CacheManager.SP.worldVo.ecDragonDataMap[index].cgameobjid).GetTransForm();
                            child.FindChild(child.name).GetComponentInChildren<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
                        }


                    }
                }
            }
        }
    }
    /// <summary>
    /// Stores under _code the transform of the building with that code whose 2D object exists; the
    /// last match wins, and if none is found any earlier entry stays.
    /// </summary>
    private void ChangeBuildMap(int _code)
    {
        foreach (int index in CacheManager.SP.worldVo.buildDataMap.Keys)
        {
            if (CacheManager.SP.worldVo.buildDataMap[index].bulidingcode == _code && CObjectManager.SP.GetObject2D(CacheManager.SP.worldVo.buildDataMap[index].cgameobjid) != null)
            {
                Transform child = CObjectManager.SP.GetObject2D(CacheManager.SP.worldVo.buildDataMap[index].cgameobjid).GetTransForm();
                // Adds on first sight and overwrites afterwards, so repeated refreshes never hit a
                // duplicate key.
                if (!buildMap.ContainsKey(_code))
                {
                    buildMap.Add(_code, child);
                }
                else
                {
                    buildMap[_code] = child;
                }
            }
        }
    }

    //休眠气泡
    public void ClearBubbleSleep()
    {
        if (sleepMap.Count > 0)
        {
            // Clearing the bubble field while enumerating keys is allowed because the dictionary
            // itself is unchanged until Clear after the loop.
            foreach (int _code in sleepMap.Keys)
            {
                if (sleepMap[_code].bubbleSleep != null)
                {
                    Destroy(sleepMap[_code].bubbleSleep.gameObject);
                }
                sleepMap[_code].bubbleSleep = null;
            }
            sleepMap.Clear();
        }
    }

    /// <summary>
    /// Factory countdowns have no UI objects to destroy, so only the map is emptied.
    /// </summary>
    public void ClearBubbleTimeForBuild()
    {
        if (timeMap.Count > 0)
        {
            timeMap.Clear();
        }
    }

    /// <summary>
    /// Shows a sleep bubble for the building and places it at local (0, 1.6) under the named child
    /// of the cached building transform, scaled to 0.01.
    /// </summary>
    private void CreateSleepPop(int _code, int _buildingID)
    {
        BubbleSleepData sleepData = new BubbleSleepData();
        sleepData.code = _code;
        sleepData.bubbleSleep = GameAppCs.SP.Ui2dManager.ShowUIByName5(BubbleSleep.NAME) as BubbleSleep;
        sleepData.bubbleSleep.bulidingid = _buildingID;
        // If the code is already present, the earlier entry is kept and this new bubble is not
        // recorded in sleepMap.
        if (!sleepMap.ContainsKey(_code))
        {
            sleepMap.Add(_code, sleepData);
        }
        Transform trans = null;
        // Unlike CreateGoodsPop this checks the cache; with no cached transform or no matching
        // child the bubble stays unparented.
        if (buildMap.ContainsKey(_code) && buildMap[_code] != null)
            trans = buildMap[_code].FindChild(buildMap[_code].name);
        if (trans != null)
        {
            sleepData.bubbleSleep.transform.parent = trans;
            sleepData.bubbleSleep.transform.localPosition = new Vector3(0, 1.6f);
            sleepData.bubbleSleep.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        }
        RefreshCamera();
    }

    //物产气泡
    public void ClearBubbleGoods()
    {
        if (goodsMap.Count > 0)
        {
            foreach (int _code in goodsMap.Keys)
            {
                if (goodsMap[_code].bubbleGoods != null)
                {
                    Destroy(goodsMap[_code].bubbleGoods.gameObject);
                }
                goodsMap[_code].bubbleGoods = null;
            }
            goodsMap.Clear();
        }
    }
    /// <summary>
    /// Shows a goods bubble for the building and places it like a sleep bubble, at local (0, 1.6)
    /// with scale 0.01.
    /// </summary>
    private void CreateGoodsPop(int _code, int _buildingID)
    {
        // While the login progress screen is active no goods bubble is made and nothing is added
        // to goodsMap.
        if (GameAppCs.SP.Ui2dManager.loadLoginProgress.gameObject.activeSelf)
        {
            return;
        }
        BubbleGoodsData goodsData = new BubbleGoodsData();
        goodsData.code = _code;
        Debug.Log("dev:                 建筑code" + _code);
        goodsData.bubbleGoods = GameAppCs.SP.Ui2dManager.ShowUIByName5(BubbleGoods.NAME) as BubbleGoods;
        goodsData.bubbleGoods.bulidingid = _buildingID;
        // As in CreateSleepPop, a code already in goodsMap keeps its first entry.
        if (!goodsMap.ContainsKey(_code))
        {
            goodsMap.Add(_code, goodsData);
        }



        // Needs buildMap to hold _code; a missing key throws KeyNotFoundException, and a missing
        // named child leaves the bubble at the root.
        goodsData.bubbleGoods.transform.parent = buildMap[_code].FindChild(buildMap[_code].name);
        goodsData.bubbleGoods.transform.localPosition = new Vector3(0, 1.6f);
        goodsData.bubbleGoods.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        RefreshCamera();
    }

    //升级气泡
    public void ClearBubbleLV()
    {
        // Destroys the level-up bubble and drops the reference so CreateBubbleLV can make a fresh
        // one.
        if (bubbleLV != null)
        {
            Destroy(bubbleLV.gameObject);
            bubbleLV = null;
        }
    }
    /// <summary>
    /// Places the level-up bubble over the building at FactoryManager's current map point; the
    /// building at that key must exist in buildDataMap and have a live 2D object, or the lookups
    /// throw.
    /// </summary>
    public void CreateBubbleLV()
    {
        bubbleLV = GameAppCs.SP.Ui2dManager.ShowUIByName5(BubbleLV.NAME) as BubbleLV;
        // Map coordinates are truncated to int before being turned into the buildDataMap key.
        int key = MapEidterInfo.GetKeyByPoint((int)FactoryManager.SP.vo.xy.x, (int)FactoryManager.SP.vo.xy.y);
        int gid = CacheManager.SP.worldVo.buildDataMap[key].cgameobjid;
        Transform trans = CObjectManager.SP.GetObject2D(gid).GetTransForm();
        bubbleLV.transform.parent = trans.FindChild(trans.name);
        if (bubbleLV.transform.parent.FindChild("bubbleLV.transform.parent"))
            bubbleLV.transform.parent.FindChild("bubbleLV.transform.parent").gameObject.SetActive(false);
        // Same offset and scale as the sleep and goods bubbles, so the bubbles share one spot over
        // a building.
        bubbleLV.transform.localPosition = new Vector3(0, 1.6f);
        bubbleLV.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        RefreshCamera();
    }

    /// <summary>
    /// Hides the level-up bubble through the UI manager without destroying it; bubbleLV still
    /// refers to it.
    /// </summary>
    public void HideBubbleLV()
    {
        GameAppCs.SP.Ui2dManager.HidenUIByName2(BubbleLV.NAME);
    }

    //时间气泡
    public void ClearBubbleTime()
    {
        // Destroys every countdown bubble over trade dragons and empties traderMap.
        if (traderMap.Count > 0)
        {
            foreach (int _id in traderMap.Keys)
            {
                if (traderMap[_id].bubbleTime != null)
                {
                    Destroy(traderMap[_id].bubbleTime.gameObject);
                }
                traderMap[_id].bubbleTime = null;
            }
            traderMap.Clear();
        }
    }
    /// <summary>
    /// Creates a countdown bubble for trade dragon _id, records it in traderMap and gives both the
    /// map entry and the component the full and remaining times.
    /// </summary>
    public void CreateBubbleTime(int _id, int _code, int _baseTime, int _surplusTime)
    {
        BubbleTradeData tradeData = new BubbleTradeData();

        tradeData.id = _id;
        tradeData.baseTime = _baseTime;
        tradeData.surplusTime = _surplusTime;

        Debug.Log("dev:                 贸易龙资源ID" + CacheManager.SP.worldVo.ecDragonDataMap[_id].cgameobjid + "    " + _id);
        tradeData.bubbleTime = GameAppCs.SP.Ui2dManager.ShowUIByName5(BubbleTime.NAME) as BubbleTime;
        tradeData.bubbleTime.bulidingid = _id;
        // Dictionary.Add throws on a repeated id, which can only happen if the response lists the
        // same dragon twice.
        traderMap.Add(_id, tradeData);

        CGameObject2D cgObj2D = CObjectManager.SP.GetObject2D(CacheManager.SP.worldVo.ecDragonDataMap[_id].cgameobjid);
        if (cgObj2D != null)
        {
            tradeData.bubbleTime.transform.parent = cgObj2D.GetTransForm();
            // Dragon bubbles sit higher than building bubbles, at local y 2.5 rather than 1.6.
            tradeData.bubbleTime.transform.localPosition = new Vector3(0, 2.5f);
            tradeData.bubbleTime.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        }
        // The id and times are copied to the component even when the dragon object was not found
        // and the bubble stayed unparented.
        tradeData.bubbleTime.id = _id;

        tradeData.bubbleTime.baseTime = _baseTime;
        tradeData.bubbleTime.surplusTime = _surplusTime;
        RefreshCamera();
        if (cgObj2D != null && Application.loadedLevel == SceneManager.WORLD_SCENE)
        {
            Transform child = tradeData.bubbleTime.transform.parent;

            // Hides the dragon sprite, the named child of the dragon's transform, by setting alpha
            // to 0 while the bubble shows; GetTradeData sets it back to 1 once the dragon leaves
            // states 3 and 4.
            child.FindChild(child.name).GetComponentInChildren<SpriteRenderer>().color = new Color(1, 1, 1, 0f);
        }
    }

    //物产气泡
    public void ClearBubbleMoney()
    {
        if (moneyMap.Count > 0)
        {
            foreach (int _id in moneyMap.Keys)
            {
                if (moneyMap[_id].bubbleMoney != null)
                {
                    Destroy(moneyMap[_id].bubbleMoney.gameObject);
                }
                moneyMap[_id].bubbleMoney = null;
            }
            moneyMap.Clear();
        }
    }
    /// <summary>
    /// Creates a collect bubble for trade dragon _id, records it in moneyMap and places it over the
    /// dragon like a countdown bubble.
    /// </summary>
    public void CreateBubbleMoney(int _id, int _buildingID)
    {
        BubbleMoneyData moneyData = new BubbleMoneyData();

        moneyData.id = _id;
        moneyData.bubbleMoney = GameAppCs.SP.Ui2dManager.ShowUIByName5(BubbleMoney.NAME) as BubbleMoney;
        moneyData.bubbleMoney.bulidingid = _buildingID;
        // A repeated id makes Dictionary.Add throw before any placement happens.
        moneyMap.Add(_id, moneyData);

        CGameObject2D cgObj2D = CObjectManager.SP.GetObject2D(CacheManager.SP.worldVo.ecDragonDataMap[_id].cgameobjid);

        // With no 2D object for the dragon the bubble is only logged and left unparented.
        if (cgObj2D == null)
        {
            Debug.Log("dev      没有找到该资源？！");
        }
        else
        {
            moneyData.bubbleMoney.transform.parent = cgObj2D.GetTransForm();

            moneyData.bubbleMoney.transform.localPosition = new Vector3(0, 2.5f);
            moneyData.bubbleMoney.transform.localScale = new Vector3(0.01f, 0.01f, 1);

            if (Application.loadedLevel == SceneManager.WORLD_SCENE)
            {
                Transform child = moneyData.bubbleMoney.transform.parent;
                // In the world scene the dragon object is made active before its sprite is set to
                // alpha 0, matching CreateBubbleTime.
                child.gameObject.SetActive(true);
                child.FindChild(child.name).GetComponentInChildren<SpriteRenderer>().color = new Color(1, 1, 1, 0f);
            }
        }

        RefreshCamera();
    }

    /// <summary>
    /// Called at the end of every bubble creation; the BubbleCamera object must exist at that path,
    /// or GetComponent is called on null.
    /// </summary>
    public void RefreshCamera()
    {
        if (myCamera == null)
        {
            myCamera = GameObject.Find("/GameApp/CameraFor3D/BubbleCamera").GetComponent<Camera>();
        }
        // Turning the camera object off and on runs its disable and enable cycle so it picks up
        // newly parented bubbles.
        myCamera.gameObject.SetActive(false);
        myCamera.gameObject.SetActive(true);
    }


    /// <summary>
    /// Puts a territory bubble over the machine object when BullymeDragonCodes is not empty, then
    /// resets FriendManager's ToworldOrFriend to (0, 0).
    /// </summary>
    public void CreateBubbleOccupy(string ucode = "")
    {
        // When x is 1 and the reward has been received, it returns early; this early return and
        // the one below skip the reset at the end.
        if (FriendManager.SP.ToworldOrFriend.x == 1)
        {
            if (CacheManager.SP.userVo.isreceive == 1)
            {
                return;
            }
        }
        else if (FriendManager.SP.ToworldOrFriend.x == 2 && FriendManager.SP.nowVisitFriend != null)
        {
            // When visiting a friend, it stops if this user's bully code is not that friend and
            // the chat role has been robbed.
            if (CacheManager.SP.userVo.bullyucode != FriendManager.SP.nowVisitFriend.rolecode && ChatManager.SP.chatRoleInfo.isrobbed > 0)
            {
                return;
            }
        }
        if (CacheManager.SP.worldVo.BullymeDragonCodes.Count > 0)
        {
            // The scene must contain machine/machine_01_0, or .transform is read from null.
            UnityEngine.Transform trans = GameObject.Find("machine/machine_01_0").transform;
            BubbleMoney bubbleMoney = GameAppCs.SP.Ui2dManager.ShowUIByName5(BubbleMoney.NAME) as BubbleMoney;
            GameObject go = bubbleMoney.gameObject;
            BubbleMoney money = bubbleMoney.GetComponent<BubbleMoney>();
            // The money prefab is reused: its BubbleMoney behaviour is destroyed and BubbleTerr is
            // added in its place; Unity defers the Destroy to the end of the frame.
            Destroy(money);
            go.AddComponent<BubbleTerr>();
            BubbleTerr bterr = go.GetComponent<BubbleTerr>();
            if (Application.loadedLevelName == "World2DScene")
            {
                // In World2DScene a received reward returns here, after the bubble object has
                // already been created.
                if (CacheManager.SP.userVo.isreceive == 1)
                {
                    return;
                }
                bterr.name = "worldBubble";
            }
            else if (Application.loadedLevelName == "WorldFriendScene")
            {
                bterr.name = "friendBubble";
            }
            // Position and scale are set before parenting, and Transform.parent keeps the world
            // position, so the bubble ends up 2 units above the machine.
            bterr.transform.position = trans.position + new Vector3(0, 2, 0);
            bterr.transform.localScale = new Vector3(6, 6, 6);
            bterr.transform.parent = trans;
        }

        // Reached only when neither early return fired, including when no bully codes exist.
        FriendManager.SP.ToworldOrFriend = new Vector2(0, 0);
    }

    /// <summary>
    /// Picks the building code the guide should point at: a finished goods bubble first, then the
    /// factory countdown with the least time left, else 0.
    /// </summary>
    public int GetGoodsCode()
    {
        if (goodsMap.Count > 0)
        {
            // With several goods bubbles this returns the code of the first one the dictionary
            // enumerates.
            return goodsMap.Values.First().code;
        }
        else if (timeMap.Count > 0)
        {
            //按剩余时间排序设置引导值，按时间最小的开始
            Dictionary<int, BubbleTimeData> tempMapDic = timeMap.OrderBy(p => p.Value.duesecTime).ToDictionary(v => v.Key, v => v.Value);

            // With timeMap {13: 120, 14: 30} the sort puts 14 first, so 14 is returned.
            return tempMapDic.Values.First().code;
        }

        // 0 means no factory has a goods bubble or a running countdown.
        return 0;
    }
}

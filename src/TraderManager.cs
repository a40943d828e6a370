/*
 * Tracks trade dragons and their routes on the client and exchanges them with the server. Each
 * request method builds a small JSON object with LitJson's JsonWriter and passes it to
 * GameAppCs.SP.SendHttpMsg with an action name. The matching "on…" handlers take the parsed
 * replies and update traderMap, traderPathMap and dragonDataMap here, plus the dictionaries in
 * CacheManager.SP.worldVo. ShowWin reads the selected dragon's cached state and opens a different
 * window for each state; OnRefleshEconDragon calls it after merging a refresh unless
 * RefleshEconDragon was given false. Product prices go from OnRequestProductPrice through
 * ChangeProductMap into finalProductMap, which ComputeProfit reads together with gainAdd.
 */
using System.Collections.Generic;
using System.Text;
using System.Collections;
using UnityEngine;
using System.Linq;
using LitJson;

public class TraderManager : MonoBehaviour
{
    /// <summary>
    /// Shared instance that SP returns. Several methods read fields as SP.dragoncode, SP.tradeData
    /// or SP.dragonDataMap rather than through this.
    /// </summary>
    static TraderManager manager = new TraderManager();

    public static TraderManager SP
    {
        get { return manager; }
    }

    /// <summary>
    /// Keyed by the dragon id written as a decimal string ("" + econdragonid), so id 12 is stored
    /// under "12". ShowWin and onAddTrader create entries with an empty tradepool, which
    /// loadAndSend later turns into productarr.
    /// </summary>
    public Dictionary<string, TradeData> traderMap = new Dictionary<string, TradeData>();                           //贸易信息map
    /// <summary>
    /// Keyed by battledragonid and rebuilt from empty on each CreateBattleDragon call. Add throws
    /// if two battle dragons share an id within one build.
    /// </summary>
    public Dictionary<int, BattleDragonData> battleDragonMap = new Dictionary<int, BattleDragonData>();
    /// <summary>
    /// Keyed by parking id strings. onBindTrade uses the outparkingid from the reply.
    /// onExtTradePath stores both outparkingid and inparkingid values in this one map, so the two
    /// id kinds share a key space.
    /// </summary>
    public Dictionary<string, TradePath> traderPathMap = new Dictionary<string, TradePath>();                     //贸易信息map

    /// <summary>
    /// Price multiplier per product, keyed by the product's index as a string ("1", "2", …), filled
    /// by OnRequestProductPrice.
    /// </summary>
    public Dictionary<string, float> radomProductMap = new Dictionary<string, float>();                           //随机产品价格map
    /// <summary>
    /// Whole-number price per product index: the config base price times the multiplier, cut toward
    /// zero by the int cast. Base 150 × 1.25 = 187.5 is stored as 187.
    /// </summary>
    public Dictionary<int, int> finalProductMap = new Dictionary<int, int>();                                       //最终结果产品价格map

    /// <summary>
    /// Holds entries under dragon ids and, as onBindTrade and OnDragonLoadAndSend show, under
    /// outparking ids as well. otherID links a dragon entry and a parking entry. type 3 is written
    /// for dragons bound here, and onUnbindTrade treats type 1 specially.
    /// </summary>
    public Dictionary<int, MyData> dragonDataMap = new Dictionary<int, MyData>();                                           //飞行中的贸易龙信息

    /// <summary>
    /// Must be set before ShowWin, unbindTrade and onBindTrade run. In World2DScene, ShowWin
    /// matches it against the keys of ecDragonDataMap.
    /// </summary>
    public int dragonid { get; set; }                                       //点击贸易点的贸易龙id
    /// <summary>
    /// Kept as a string but parsed with int.Parse at the top of ShowWin, so it must hold digits
    /// before the first ShowWin call. ShowWin and onBindTrade overwrite it from the cached dragon.
    /// </summary>
    public string dragoncode;                                               //点击贸易点的贸易龙code
    public int outtradeid { get; set; }                                      //绑定的外贸点ID
    public int inTradeID;                                                     //绑定的贸易点ID
    /// <summary>
    /// ComputeProfit reads tradecode from this and parses it to index tradeDragonConfigMap. Nothing
    /// in this class assigns it.
    /// </summary>
    public TradeData tradeData { get; set; }                     //选中的交易点的数据

    public string friend_ucode;
    /// <summary>
    /// Used instead of dragonid when ShowWin runs in WorldFriendScene.
    /// </summary>
    public int friendTradeDragonid { get; set; }                            //点进好友家的贸易龙
    [HideInInspector]
    public TradeDragonConfig myConfig = null;                               //贸易龙的配置

    public bool isTrading = false;                                             //是否正在贸易
    public Dictionary<int, UnityEngine.GameObject> DownLoadEffect = new Dictionary<int, UnityEngine.GameObject>();                                             //龙下载地图时的特效
    public bool isDownLoadEffect = false;                                      //是否显示特效
    [HideInInspector]
    public bool tempBool = true;
    [HideInInspector]
    public bool tempBool1 = true;
    /// <summary>
    /// Makes ShowWin send the product price request only on its first call for this instance.
    /// </summary>
    private bool isInitialize = false;

    /// <summary>
    /// waitsec and duesec are copied from the cache only for state 4, just before TradeRouteUI
    /// opens.
    /// </summary>
    [HideInInspector]
    public int waitsec;
    [HideInInspector]
    public int duesec;
    public string friendName;
    public string friendType;
    [HideInInspector]
    public bool isClickHarvest;

    /// <summary>
    /// The config and icon lookups at the top use the dragoncode present on entry, and the loop
    /// below may overwrite dragoncode afterward. A non-numeric code, or a Resource_code missing
    /// from sourceConfigMap, throws before any scene logic runs. Other scene names stop after these
    /// lookups.
    /// </summary>
    public void ShowWin()
    {
        if (!isInitialize)
        {
            // Only the first call ever reaches this.
            RadomProductPrice();
            isInitialize = true;
        }

        myConfig = CacheManager.tradeDragonConfigMap[int.Parse(SP.dragoncode)];
        // Both icon names come from the same source config entry, picked by the dragon config's
        // Resource_code: IconName goes to alsName and Icon goes to alsNameDragon.
        alsName = CacheManager.sourceConfigMap[int.Parse(myConfig.Resource_code)].IconName;
        alsNameDragon = CacheManager.sourceConfigMap[int.Parse(myConfig.Resource_code)].Icon;

        if (Application.loadedLevelName == "World2DScene")
        {
            Dictionary<int, EcondragonVo> tempMap = CacheManager.SP.worldVo.ecDragonDataMap;

            foreach (int tempVoKey in tempMap.Keys)
            {
                // Adds a traderMap entry for every cached dragon, not only the selected one.
                // Entries that already exist keep their old state and duesec.
                if (!traderMap.ContainsKey("" + tempMap[tempVoKey].econdragonid))
                {
                    TradeData tempTrader = new TradeData();
                    tempTrader.tradeid = "" + tempMap[tempVoKey].econdragonid;
                    tempTrader.tradecode = "" + tempMap[tempVoKey].econdragoncode;
                    tempTrader.state = tempMap[tempVoKey].dragonstate;
                    tempTrader.duesec = tempMap[tempVoKey].duesec;
                    tempTrader.tradepool = new ArrayList();
                    traderMap.Add(tempTrader.tradeid, tempTrader);
                }

                // Only the dragon whose cache key equals dragonid drives the UI. If none matches,
                // the loop only fills traderMap.
                if (dragonid == tempVoKey)
                {
                    dragoncode = "" + tempMap[tempVoKey].econdragoncode;

                    inTradeID = tempMap[tempVoKey].inparkingid;
                    //先读取数据然后显示不同的UI
                    int state = tempMap[tempVoKey].dragonstate; //读取贸易龙状态
                    // State handling here: 0 and 1 only log, 2 opens TradeUI, 3 starts a harvest
                    // visit when isClickHarvest is set, and 4 loads the return timers and opens
                    // TradeRouteUI. Any other value does nothing.
                    if (state == 0)
                    {
                        Debug.Log("dbg:龙未激活，说明没贸易路线");
                    }
                    else if (state == 1)
                    {
                        Debug.Log("dbg:喂食草料，现在应该没有这个状态了！");

                    }
                    else if (state == 2)
                    {
                        Debug.Log("dbg:龙可以装货，开始装货");
                        UI_2DManagerCs.SP.ShowUIByName2(TradeUI.NAME, true, 2);

                    }
                    else if (state == 3)
                    {
                        Debug.Log("dbg:现在龙可以收获了！开始收获！");
                        // The harvest path sends {"ucode", "friendcode": friend_ucode} to
                        // RoleAction.refreshGame and then moves to the friend's home. friend_ucode
                        // must be a key of FriendManager.SP.friendMap, or the lookup below throws.
                        if (isClickHarvest)
                        {
                            TradeWorldManager.SP.typeFrom = 1;
                            StringBuilder sb = new StringBuilder();
                            JsonWriter wirter = new JsonWriter(sb);
                            wirter.WriteObjectStart();
                            //写用户信息
                            wirter.WritePropertyName("ucode");
                            wirter.Write(CacheManager.SP.userVo.ucode);
                            wirter.WritePropertyName("friendcode");
                            wirter.Write(friend_ucode);
                            wirter.WriteObjectEnd();
                            string data = sb.ToString();
                            GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.refreshGame",
                            data, true);
                            FriendManager.SP.nowVisitFriend = FriendManager.SP.friendMap[friend_ucode];
                            // Keeps x of FriendTypeVec and forces y to 1.
                            FriendManager.SP.FriendTypeVec = new Vector2(FriendManager.SP.FriendTypeVec.x, 1);
                            GameAppCs.SP.GotoFriendHome(friend_ucode, FriendManager.SP.friendMap[friend_ucode].rolename);
                        }
                    }
                    else if (state == 4)
                    {
                        Debug.Log("dbg:现在龙在返回途中,显示返回界面！");
                        // These fields are copied before the window opens so that it can read
                        // them.
                        waitsec = tempMap[tempVoKey].waitsec;
                        duesec = tempMap[tempVoKey].duesec;
                        friendName = tempMap[tempVoKey].friendName;
                        friendType = tempMap[tempVoKey].friendType;
                        GameAppCs.SP.Ui2dManager.ShowUIByName2(TradeRouteUI.NAME, true, 2);
                    }
                }
            }
        }
        else if (Application.loadedLevelName == "WorldFriendScene")
        {
            // Fills traderMap the same way as the home scene, but matches friendTradeDragonid and
            // reacts only to state 4.
            Dictionary<int, EcondragonVo> tempMap = CacheManager.SP.worldVo.ecDragonDataMap;
            foreach (int tempVoKey in tempMap.Keys)
            {
                if (!traderMap.ContainsKey("" + tempMap[tempVoKey].econdragonid))
                {
                    TradeData tempTrader = new TradeData();
                    tempTrader.tradeid = "" + tempMap[tempVoKey].econdragonid;
                    tempTrader.tradecode = "" + tempMap[tempVoKey].econdragoncode;
                    tempTrader.state = tempMap[tempVoKey].dragonstate;
                    tempTrader.duesec = tempMap[tempVoKey].duesec;
                    tempTrader.tradepool = new ArrayList();
                    traderMap.Add(tempTrader.tradeid, tempTrader);
                }

                if (friendTradeDragonid == tempVoKey)
                {
                    dragoncode = "" + tempMap[tempVoKey].econdragoncode;

                    inTradeID = tempMap[tempVoKey].inparkingid;
                    //先读取数据然后显示不同的UI
                    int state = tempMap[tempVoKey].dragonstate; //读取贸易龙状态
                    if (state == 4)
                    {
                        Debug.Log("dbg:现在龙在返回途中,显示返回界面！");
                        waitsec = tempMap[tempVoKey].waitsec;
                        duesec = tempMap[tempVoKey].duesec;
                        friendName = tempMap[tempVoKey].friendName;
                        friendType = tempMap[tempVoKey].friendType;
                        GameAppCs.SP.Ui2dManager.ShowUIByName2(TradeRouteUI.NAME, true, 2);
                    }
                }
            }
        }
    }


    //拉流派图标
    [HideInInspector]
    public string alsName;
    [HideInInspector]
    public string alsNameDragon;
    [HideInInspector]
    public UIAtlas als;
    /// <summary>
    /// Assigns als from LoadManager by name. The as-cast leaves als null when the asset is not a
    /// UIAtlas. The zero-second wait makes the coroutine end after one yield.
    /// </summary>
    IEnumerator LoadSource(string _name)
    {
        als = LoadManager.SP.GetSourceByName(_name) as UIAtlas;
        yield return new WaitForSeconds(0f);
    }

    //随机产品价格
    public void RadomProductPrice()
    {
        // The body is an empty string; this request carries no ucode.
        string data = "";
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.radomProductPrice", data, false);
    }

    /// <summary>
    /// Remembered between RefleshEconDragon and its reply: true makes OnRefleshEconDragon run
    /// ShowWin, false makes it refresh the knapsack window.
    /// </summary>
    private bool isShowWin = true;
    /// <summary>
    /// Body is {"ucode": user code}. The default argument true means a plain call reopens ShowWin
    /// once the reply arrives.
    /// </summary>
    public void RefleshEconDragon(bool _bool = true)
    {
        isShowWin = _bool;
        Debug.Log("dbg:请求贸易龙信息");
        StringBuilder sb = new StringBuilder();
        JsonWriter wirter = new JsonWriter(sb);
        wirter.WriteObjectStart();
        //写用户信息
        wirter.WritePropertyName("ucode");
        wirter.Write(CacheManager.SP.userVo.ucode);
        wirter.WriteObjectEnd();
        string data = sb.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EconAction.refleshEconDragon", data);
    }

    //通过后台得到的产品价格跟生成的区间值，生成最终价格
    public void OnRequestProductPrice(JsonData jsonData)
    {
        Dictionary<int, ProductConfig> temp_map = CacheManager.productConfigMap;
        int count = temp_map.Count;
        // Walks product indices from 1 to the config count, so config keys are expected to run
        // from 1 without gaps. With 3 configs, properties "1", "2" and "3" are read from the
        // reply, and a missing one makes the indexer fail.
        for (int i = 1; i < count + 1; i++)
        {
            string key = "" + i;
            // The property's text goes through float.Parse, so "1.25" becomes the multiplier 1.25.
            // Existing entries are overwritten, new ones added.
            string temp_str = jsonData[key].ToString();
            if (radomProductMap.ContainsKey(key))
            {
                radomProductMap[key] = float.Parse(temp_str);
            }
            else
            {
                radomProductMap.Add(key, float.Parse(temp_str));
            }
        }
        // Prices are recomputed straight away so that finalProductMap matches the multipliers just
        // stored.
        ChangeProductMap();
    }

    //根据随机倍数和每件产品的基础价钱重新刷新产品的价钱
    public void ChangeProductMap()
    {
        Dictionary<int, ProductConfig> temp_map = CacheManager.productConfigMap;
        int count = temp_map.Count;
        for (int i = 1; i < count + 1; i++)
        {
            if (finalProductMap.ContainsKey(i))
            {
                // Needs both productConfigMap[i] and radomProductMap["i"]. If ChangeProductMap
                // runs before any price reply, the string lookup throws.
                finalProductMap[i] = (int)(temp_map[i].Base_price * radomProductMap["" + i]);
            }
            else
            {
                finalProductMap.Add(i, (int)(temp_map[i].Base_price * radomProductMap["" + i]));
            }
        }
    }

    /// <summary>
    /// Only asks the server. traderMap changes when onAddTrader is called with the new id.
    /// </summary>
    public void addTrader(string traderCode)
    {
        Debug.Log("dbg:添加贸易龙");
        StringBuilder sb = new StringBuilder();
        JsonWriter wirter = new JsonWriter(sb);
        wirter.WriteObjectStart();
        wirter.WritePropertyName("ucode");
        wirter.Write(CacheManager.SP.userVo.ucode);
        wirter.WritePropertyName("econdragoncode");
        wirter.Write(traderCode);
        wirter.WriteObjectEnd();
        string data = sb.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EconAction.buyEconDragon", data);
    }

    /// <summary>
    /// Unlike most requests, the body holds only econdragonid and no ucode.
    /// </summary>
    public void delTrader(string id)
    {
        Debug.Log("出售贸易龙");
        StringBuilder sb = new StringBuilder();
        JsonWriter wirter = new JsonWriter(sb);
        wirter.WriteObjectStart();
        wirter.WritePropertyName("econdragonid");
        wirter.Write(id);
        wirter.WriteObjectEnd();
        string data = sb.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EconAction.destoryEconDragon", data);
    }

    /// <summary>
    /// The friend_ucode parameter hides the field of the same name, so the argument value is what
    /// gets sent.
    /// </summary>
    public void bindTrade(string traderid, string out_id, string friend_ucode)
    {
        Debug.Log("dbg:绑定贸易路线");
        StringBuilder sb = new StringBuilder();
        JsonWriter wirter = new JsonWriter(sb);
        wirter.WriteObjectStart();
        wirter.WritePropertyName("ucode");
        wirter.Write(CacheManager.SP.userVo.ucode);
        wirter.WritePropertyName("econdragonid");
        wirter.Write(traderid);
        wirter.WritePropertyName("outparkingid");
        wirter.Write(out_id);
        wirter.WritePropertyName("frienducode");
        wirter.Write(friend_ucode);
        wirter.WriteObjectEnd();
        string data = sb.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EconAction.bindEconLine", data);
    }

    public void unbindTrade()
    {
        Debug.Log("解除绑定贸易点");
        StringBuilder sb = new StringBuilder();
        JsonWriter wirter = new JsonWriter(sb);
        wirter.WriteObjectStart();
        wirter.WritePropertyName("econdragonid");
        // dragonid is an int, so LitJson writes it as a JSON number, while the other requests send
        // ids as strings.
        wirter.Write(dragonid);
        wirter.WriteObjectEnd();
        string data = sb.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EconAction.removeEconLine", data);
    }

    public void feedTrade(string traderid)
    {
        Debug.Log("喂食");
        StringBuilder sb = new StringBuilder();
        JsonWriter wirter = new JsonWriter(sb);
        wirter.WriteObjectStart();
        wirter.WritePropertyName("ucode");
        wirter.Write(CacheManager.SP.userVo.ucode);
        wirter.WritePropertyName("econdragonid");
        wirter.Write(traderid);
        wirter.WriteObjectEnd();
        string data = sb.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EconAction.dragonEat", data);
    }

    public void cllectCoin(string traderid)
    {
        StringBuilder sb = new StringBuilder();
        JsonWriter wirter = new JsonWriter(sb);
        wirter.WriteObjectStart();
        wirter.WritePropertyName("ucode");
        wirter.Write(CacheManager.SP.userVo.ucode);
        wirter.WritePropertyName("econdragonid");
        wirter.Write(traderid);
        wirter.WriteObjectEnd();
        string data = sb.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EconAction.dragonCollectCoin", data);
    }

    public void extTradePath(bool coins)
    {
        Debug.Log("扩展路径");
        StringBuilder sb = new StringBuilder();
        JsonWriter wirter = new JsonWriter(sb);
        wirter.WriteObjectStart();
        wirter.WritePropertyName("ucode");
        wirter.Write(CacheManager.SP.userVo.ucode);
        wirter.WritePropertyName("currencytype");
        // currencytype is "1" when coins is true and "0" otherwise.
        wirter.Write(coins ? "1" : "0");
        wirter.WriteObjectEnd();
        string data = sb.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EconAction.buyOutParking", data);
    }

    public void endRest(string traderid, int dimend)
    {
        Debug.Log("快速修整");
        StringBuilder sb = new StringBuilder();
        JsonWriter wirter = new JsonWriter(sb);
        wirter.WriteObjectStart();
        wirter.WritePropertyName("ucode");
        wirter.Write(CacheManager.SP.userVo.ucode);
        wirter.WritePropertyName("econdragonid");
        wirter.Write(traderid);
        wirter.WritePropertyName("diamond");
        // The diamond count is sent as a string, for example 30 becomes "30".
        wirter.Write(dimend + "");
        wirter.WriteObjectEnd();
        string data = sb.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EconAction.dragonQuickEndRest", data);
    }

    public void loadAndSend(string traderid)
    {
        // Unknown ids return silently without any request.
        if (!traderMap.ContainsKey(traderid))
        {
            return;
        }
        StringBuilder sb = new StringBuilder();
        JsonWriter wirter = new JsonWriter(sb);
        wirter.WriteObjectStart();
        wirter.WritePropertyName("ucode");
        wirter.Write(CacheManager.SP.userVo.ucode);
        wirter.WritePropertyName("econdragonid");
        wirter.Write(traderid);
        wirter.WritePropertyName("gain");
        // gain is TradeUI's nowProfit truncated to int, so 123.9 is sent as "123". If the lookup
        // does not give a TradeUI, the as-cast yields null and this member access throws.
        wirter.Write(((int)(GameAppCs.SP.Ui2dManager.getUICs(TradeUI.NAME) as TradeUI).nowProfit).ToString());
        wirter.WritePropertyName("productarr");
        wirter.WriteArrayStart();
        TradeData temp_trader = traderMap[traderid];
        int count = temp_trader.tradepool.Count;
        for (int i = 0; i < count; i++)
        {
            // Each pool entry becomes {productcode, productnum as a string}. An empty pool sends
            // an empty productarr.
            TradeItem temp_item = temp_trader.tradepool[i] as TradeItem;
            wirter.WriteObjectStart();
            wirter.WritePropertyName("productcode");
            wirter.Write(temp_item.code);
            wirter.WritePropertyName("productnum");
            wirter.Write(temp_item.num + "");
            wirter.WriteObjectEnd();
        }
        wirter.WriteArrayEnd();
        wirter.WriteObjectEnd();
        string data = sb.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "EconAction.dragonLoadAndSend", data);
    }

    //创建经济龙 mapdata
    public void CreateEondragonVo(JsonData jsonData)
    {
        // Input that is not an array is ignored, and entries whose Clone gives null are skipped.
        // The first vo for an id wins: an id already in ecDragonDataMap is not updated here.
        EcondragonVo temp_vo = null;
        int temp_parentid = 0;
        int temp_childid = 0;
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                JsonData _jsonData = jsonData[i];
                temp_vo = EcondragonVo.Clone(_jsonData);
                if (temp_vo != null)
                {
                    if (!CacheManager.SP.worldVo.ecDragonDataMap.ContainsKey(temp_vo.econdragonid))
                    {
                        CacheManager.SP.worldVo.ecDragonDataMap.Add(temp_vo.econdragonid, temp_vo);
                    }
                }
            }
        }
    }

    //创建停靠点数据
    public void CreateInparkingVo(JsonData jsonData)
    {
        InparkingVo temp_vo = null;
        int temp_parentid = 0;
        int temp_childid = 0;
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                JsonData _jsonData = jsonData[i];
                temp_vo = InparkingVo.Clone(_jsonData);
                if (temp_vo != null)
                {
                    // Parking positions are keyed by MapEidterInfo.GetKeyByPoint on the truncated
                    // xy. The first vo for a position wins, and later ones at the same key are
                    // dropped.
                    temp_parentid = (int)temp_vo.xy.x;
                    temp_childid = (int)temp_vo.xy.y;
                    if (!CacheManager.SP.worldVo.InparkingMap.ContainsKey(MapEidterInfo.GetKeyByPoint(temp_parentid, temp_childid)))
                    {
                        CacheManager.SP.worldVo.InparkingMap.Add(MapEidterInfo.GetKeyByPoint(temp_parentid, temp_childid), temp_vo);
                    }
                }
            }
        }
    }

    //创建出家点数据
    //绑进停靠点的经济龙不需要绑定外贸库的信息
    public void CreateOutparkingVo(JsonData jsonData)
    {
        OutparkingVo temp_vo = null;
        int temp_parentid = 0;
        int temp_childid = 0;
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                JsonData _jsonData = jsonData[i];
                temp_vo = OutparkingVo.Clone(_jsonData);
                if (temp_vo != null)
                {
                    // Same position keying and first-wins rule as CreateInparkingVo.
                    temp_parentid = (int)temp_vo.xy.x;
                    temp_childid = (int)temp_vo.xy.y;
                    if (!CacheManager.SP.worldVo.OutparkingMap.ContainsKey(MapEidterInfo.GetKeyByPoint(temp_parentid, temp_childid)))
                    {
                        CacheManager.SP.worldVo.OutparkingMap.Add(MapEidterInfo.GetKeyByPoint(temp_parentid, temp_childid), temp_vo);
                    }

                    if (temp_vo.Econdragonid != -1)
                    {
                        if ((CacheManager.SP.worldVo.ecDragonDataMap.ContainsKey(temp_vo.Econdragonid)))
                        {
                            EcondragonVo xx = CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.Econdragonid];
                        }
                    }

                }
            }
        }
    }


    #region 返回消息
    public int speedNum = 100;
    public Dictionary<int, parkData> parkOut = new Dictionary<int, parkData>();
    public Dictionary<int, parkData> parkIn = new Dictionary<int, parkData>();

    /// <summary>
    /// Expects an array whose items hold "econdragonVo", "friendname" and "friendtype". Known ids
    /// get eight fields copied onto the stored object, so values such as cgameobjid and
    /// econdragoncode on that object stay as they were. Unknown ids are added whole. A reply that
    /// is not an array triggers neither ShowWin nor the knapsack refresh.
    /// </summary>
    public void OnRefleshEconDragon(JsonData jsonData)
    {
        Debug.Log("dbg:收到贸易龙信息返回");
        if (jsonData.IsArray)
        {
            int _count = jsonData.Count;
            for (int i = 0; i < _count; i++)
            {
                EcondragonVo temp_vo = EcondragonVo.Clone(jsonData[i]["econdragonVo"]);
                temp_vo.friendName = jsonData[i]["friendname"].ToString();
                temp_vo.friendType = jsonData[i]["friendtype"].ToString();
                if (CacheManager.SP.worldVo.ecDragonDataMap.ContainsKey(temp_vo.econdragonid))
                {
                    CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].dragonstate = temp_vo.dragonstate;
                    CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].inparkingid = temp_vo.inparkingid;
                    CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].outparkingid = temp_vo.outparkingid;
                    CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].isbind = temp_vo.isbind;
                    CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].duesec = temp_vo.duesec;
                    CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].gain = temp_vo.gain;
                    CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].friendName = temp_vo.friendName;
                    CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].friendType = temp_vo.friendType;
                }
                else
                {
                    CacheManager.SP.worldVo.ecDragonDataMap.Add(temp_vo.econdragonid, temp_vo);
                }
            }
            // The flag saved by RefleshEconDragon picks the follow-up.
            if (isShowWin)
            {
                ShowWin();
            }
            else
            {
                // Guarded because the knapsack window may not be registered when this reply
                // arrives.
                TradeKnapsackUI temp_UI = GameAppCs.SP.Ui2dManager.getUICs(TradeKnapsackUI.NAME) as TradeKnapsackUI;
                if (temp_UI != null)
                    temp_UI.AddItem();
            }
        }
    }

    public void onLoadAndSend(JsonData jsonData)
    {

    }

    /// <summary>
    /// The new entry starts at state 0 and duesec 0 with an empty pool. If the id already exists,
    /// the older entry is kept and the new object is discarded.
    /// </summary>
    public void onAddTrader(string id, string code)
    {
        Debug.Log("dbg:添加贸易龙成功");
        TradeData tempTrader = new TradeData();
        tempTrader.tradeid = id;
        tempTrader.tradecode = code;
        tempTrader.state = 0;
        tempTrader.duesec = 0;
        tempTrader.tradepool = new ArrayList();
        if (!traderMap.ContainsKey(id))
        {
            traderMap.Add(id, tempTrader);
        }
    }

    public void onDelTrader(string id)
    {
        // Only traderMap is touched; the cached EcondragonVo and any model stay.
        if (traderMap.ContainsKey(id)) traderMap.Remove(id);
    }

    public void onBindTrade(string traderid, string in_id, string out_id, string friend_ucode, string friend_name,string friend_type,JsonData jsonData)
    {
        // Reply layout read here: [1] is the out parking (outparkingid, xy, frienducode), [2]
        // carries another xy, and [3] is the dragon vo. Element [0] is not read.
        JsonData tempdata = jsonData[1];
        string temp_str = tempdata["outparkingid"].ToString();                                                                      //获取外贸站点
        string temp = tempdata["xy"].ToString(); //取贸易点出发
        string[] mytemp = temp.Split(",".ToCharArray());
        // xy arrives as "x,y" text, split on the comma and parsed as floats.
        Vector2 temp_xy = new Vector2(float.Parse(mytemp[0]), float.Parse(mytemp[1]));
        string temp2 = jsonData[2]["xy"].ToString(); //取贸易点出发
        string[] mytemp2 = temp2.Split(",".ToCharArray());
        Vector2 temp_xy2 = new Vector2(float.Parse(mytemp2[0]), float.Parse(mytemp2[1]));

        // The int casts truncate, so "12.7,3.2" gives the map key for point (12, 3).
        int temp_parentid = (int)temp_xy.x;
        int temp_childid = (int)temp_xy.y;
        int temp_parentid2 = (int)temp_xy2.x;
        int temp_childid2 = (int)temp_xy2.y;
        int key = MapEidterInfo.GetKeyByPoint(temp_parentid, temp_childid);
        int key2 = MapEidterInfo.GetKeyByPoint(temp_parentid2, temp_childid2);

        // The route is keyed by the out parking id. Creating a route stores the traderid; updating
        // an existing route changes only its id and coordinates, not its traderid.
        if (!traderPathMap.ContainsKey(temp_str))                                                           //添加贸易路线
        {
            TradePath temp_path = new TradePath();
            temp_path.inparkingId = temp_str;
            temp_path.x = temp_parentid;
            temp_path.y = temp_childid;
            temp_path.traderid = traderid;
            traderPathMap.Add(temp_str, temp_path);
        }
        else
        {
            traderPathMap[temp_str].inparkingId = temp_str;
            traderPathMap[temp_str].x = temp_parentid;
            traderPathMap[temp_str].y = temp_childid;
        }
        // Marks the out parking busy with the friend code from the reply. The dragon id comes from
        // the dragonid field, so that field must already name the bound dragon.
        if (CacheManager.SP.worldVo.OutparkingMap.ContainsKey(key))                                           //修改外贸站的状态
        {
            OutparkingVo temp_out = CacheManager.SP.worldVo.OutparkingMap[key];
            temp_out.Isbusy = 1;
            temp_out.Frienducode = jsonData[1]["frienducode"].ToString();
            temp_out.Econdragonid = dragonid;
        }

        // Same six-field merge as the other handlers; friendName and friendType are not copied.
        EcondragonVo temp_vo = EcondragonVo.Clone(jsonData[3]);                                             //更新当前数据
        if (CacheManager.SP.worldVo.ecDragonDataMap.ContainsKey(temp_vo.econdragonid))
        {
            CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].dragonstate = temp_vo.dragonstate;
            CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].inparkingid = temp_vo.inparkingid;
            CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].outparkingid = temp_vo.outparkingid;
            CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].isbind = temp_vo.isbind;
            CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].duesec = temp_vo.duesec;
            CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].gain = temp_vo.gain;

        }
        else
        {
            CacheManager.SP.worldVo.ecDragonDataMap.Add(temp_vo.econdragonid, temp_vo);
        }
        // friendIcon takes friend_type. If traderPathMap has an entry under in_id, it also gets
        // this traderid.
        if (traderMap.ContainsKey(traderid))
        {
            traderMap[traderid].inparking = in_id;
            traderMap[traderid].outparking = out_id;
            traderMap[traderid].friendUcode = friend_ucode;
            traderMap[traderid].friendName = friend_name;
            traderMap[traderid].friendIcon = friend_type;
            if (traderPathMap.ContainsKey(in_id))
            {
                traderPathMap[in_id].traderid = traderid;
            }
        }

        //生成贸易龙
        string traderCode = CacheManager.tradeDragonConfigMap[CacheManager.SP.worldVo.ecDragonDataMap[dragonid].econdragoncode].Resource_code;

        // The object id is drawn before the check and used for the new object either way. nextID
        // is only recorded when the dragon's entry is new.
        int tempGameObjID = CObjectManager.SP.GetNextID();
        if (!SP.dragonDataMap.ContainsKey(dragonid))
        {
            MyData temp_data = new MyData();
            temp_data.ID = dragonid;
            temp_data.nextID = tempGameObjID;
            temp_data.type = 3;
            temp_data.otherID = int.Parse(out_id);
            temp_data.gameObj = null;
            SP.dragonDataMap.Add(dragonid, temp_data);
        }
        // Needs an existing dragonDataMap entry under the out parking id; this links it back to
        // the dragon.
        SP.dragonDataMap[int.Parse(out_id)].otherID = dragonid;
        Vector3 temp_v;
        temp_v = new Vector3();
        // The dragon spawns at the parking's object, looked up by the outparkingid from the reply,
        // so that entry must have a non-null gameObj.
        temp_v = dragonDataMap[int.Parse(temp_str)].gameObj.transform.position;
        Debug.Log("dbg:生成贸易路线成功，开始创建贸易龙");
        CObjectManager.SP.CreateObject2D(dragonid, tempGameObjID, int.Parse(traderCode), temp_v, new Vector3(1f, 1f, 1f), 0, true, dragonid,
           true, EObject2DKind.kind_dragon, true, "s", true, 1, true);
        // Stores the object id on the cached dragon so that later code can find the model from the
        // data.
        CacheManager.SP.worldVo.ecDragonDataMap[dragonid].cgameobjid = tempGameObjID;          //相当于绑定数据
        dragoncode = "" + CacheManager.SP.worldVo.ecDragonDataMap[dragonid].econdragoncode;       //显示UI用的数据
        myConfig = CacheManager.tradeDragonConfigMap[int.Parse(dragoncode)];

        // Uses the default true, so the refresh reply runs ShowWin with the new state.
        RefleshEconDragon();
        GameAppCs.SP.GetTradeDino(tempGameObjID);
    }

    public void onUnbindTrade(string traderid, JsonData jsonData)
    {
        // Reply layout read here: [0] is the dragon vo, [1] holds the out parking xy and [2] the
        // in parking xy. Both positions are truncated to map keys in the same way as onBindTrade.
        int temp_dragonId = int.Parse(jsonData[0]["econdragonid"].ToString());
        int temp_state = int.Parse(jsonData[0]["dragonstate"].ToString());
        int temp_out = int.Parse(jsonData[0]["outparkingid"].ToString());
        int temp_in = int.Parse(jsonData[0]["inparkingid"].ToString());
        //获取停靠点的位置
        string temp1 = jsonData[1]["xy"].ToString(); //取贸易点出发
        string temp2 = jsonData[2]["xy"].ToString(); //取贸易点出发
        string[] mytemp1 = temp1.Split(",".ToCharArray());
        string[] mytemp2 = temp2.Split(",".ToCharArray());
        Vector2 temp_out_xy = new Vector2(float.Parse(mytemp1[0]), float.Parse(mytemp1[1]));
        Vector2 temp_in_xy = new Vector2(float.Parse(mytemp2[0]), float.Parse(mytemp2[1]));

        int temp_outx = (int)temp_out_xy.x;
        int temp_outy = (int)temp_out_xy.y;
        int temp_inx = (int)temp_in_xy.x;
        int temp_iny = (int)temp_in_xy.y;
        int temp_outkey = MapEidterInfo.GetKeyByPoint(temp_outx, temp_outy);
        int temp_inkey = MapEidterInfo.GetKeyByPoint(temp_inx, temp_iny);

        // Frees both parkings by resetting Isbusy, Frienducode and Econdragonid to 0 and "".
        if (CacheManager.SP.worldVo.OutparkingMap.ContainsKey(temp_outkey))                                           //修改外贸站的状态
        {
            OutparkingVo temp_outVo = CacheManager.SP.worldVo.OutparkingMap[temp_outkey];
            temp_outVo.Isbusy = 0;
            temp_outVo.Frienducode = "";
            temp_outVo.Econdragonid = 0;
        }

        if (CacheManager.SP.worldVo.InparkingMap.ContainsKey(temp_inkey))
        {
            InparkingVo temp_outVo = CacheManager.SP.worldVo.InparkingMap[temp_inkey];
            temp_outVo.Isbusy = 0;
            temp_outVo.Frienducode = "";
            temp_outVo.Econdragonid = 0;
        }

        //经济龙数据的状态
        if (CacheManager.SP.worldVo.ecDragonDataMap.ContainsKey(temp_dragonId))
        {
            // The cached dragon returns to state 0 with both parking ids cleared to 0.
            EcondragonVo temp_dragonVo = CacheManager.SP.worldVo.ecDragonDataMap[temp_dragonId];
            temp_dragonVo.dragonstate = 0;
            temp_dragonVo.outparkingid = 0;
            temp_dragonVo.inparkingid = 0;
        }

        // friendName and friendIcon are left as they were; only the route and friend code are
        // cleared.
        if (traderMap.ContainsKey(traderid))
        {
            traderMap[traderid].inparking = "";
            traderMap[traderid].outparking = "";
            traderMap[traderid].friendUcode = "";
        }

        //删除模型
        if (dragonDataMap.ContainsKey(temp_dragonId))
        {
            // For a type 1 entry, the model and entry removed are those of the linked otherID; the
            // entry under temp_dragonId stays in the map. Any other type removes its own model and
            // entry.
            if (dragonDataMap[temp_dragonId].type == 1)
            {
                Debug.Log("删除外贸点上的龙模型");
                CObjectManager.SP.RemoveObject2D(dragonDataMap[dragonDataMap[temp_dragonId].otherID].nextID);
                if (dragonDataMap[dragonDataMap[temp_dragonId].otherID].gameObj != null)
                {

                    Destroy(dragonDataMap[dragonDataMap[temp_dragonId].otherID].gameObj);
                    dragonDataMap[dragonDataMap[temp_dragonId].otherID].gameObj = null;
                }
                dragonDataMap.Remove(dragonDataMap[temp_dragonId].otherID);
            }
            else
            {
                Debug.Log("直接删除龙模型");
                CObjectManager.SP.RemoveObject2D(dragonDataMap[temp_dragonId].nextID);
                if (dragonDataMap[temp_dragonId].gameObj != null)
                {

                    Destroy(dragonDataMap[temp_dragonId].gameObj);
                    dragonDataMap[temp_dragonId].gameObj = null;
                }
                dragonDataMap.Remove(temp_dragonId);
            }
        }
    }

    /// <summary>
    /// Stores the server's duesec and status on a known trader; unknown ids are ignored.
    /// </summary>
    public void onFeedTrade(string traderid, int duesec, int status)
    {
        if (traderMap.ContainsKey(traderid))
        {
            traderMap[traderid].duesec = duesec;
            traderMap[traderid].state = status;
        }
    }

    public void onExtTradePath(JsonData jsonData)
    {
        // Element [1] is an array read twice: first keyed by outparkingid, then by inparkingid,
        // both at the same xy. Every item is therefore read for both fields. Existing keys are
        // left untouched on both passes.
        JsonData tempjsonData = jsonData[1];
        int i = tempjsonData.Count;
        for (int a = 0; a < i; a++)
        {
            string temp_str = tempjsonData[a]["outparkingid"].ToString();//获取外出库的地点表示
            string temp = tempjsonData[a]["xy"].ToString();//获取位置信息
            string[] mytemp = temp.Split(",".ToCharArray());
            Vector2 temp_xy = new Vector2(float.Parse(mytemp[0]), float.Parse(mytemp[1]));

            int temp_parentid = (int)temp_xy.x;
            int temp_childid = (int)temp_xy.y;
            if (!traderPathMap.ContainsKey(temp_str))//生成外贸点数据
            {
                TradePath temp_path = new TradePath();
                temp_path.inparkingId = temp_str;
                temp_path.x = temp_parentid;
                temp_path.y = temp_childid;
                traderPathMap.Add(temp_str, temp_path);
            }
        }

        i = tempjsonData.Count;
        for (int a = 0; a < i; a++)
        {
            string temp_str = tempjsonData[a]["inparkingid"].ToString();
            string temp = tempjsonData[a]["xy"].ToString();//获取位置信息
            string[] mytemp = temp.Split(",".ToCharArray());
            Vector2 temp_xy = new Vector2(float.Parse(mytemp[0]), float.Parse(mytemp[1]));

            int temp_parentid = (int)temp_xy.x;
            int temp_childid = (int)temp_xy.y;
            if (!traderPathMap.ContainsKey(temp_str))
            {
                TradePath temp_path = new TradePath();
                temp_path.inparkingId = temp_str;
                temp_path.x = temp_parentid;
                temp_path.y = temp_childid;
                traderPathMap.Add(temp_str, temp_path);
            }
        }
    }
    public string itemEach = "each";
    public void OnDragonLoadAndSend(JsonData jsonData)
    {
        //改动经济龙状态，马上删除模型，然后马上创建新的模型并改动物品项目
        int temp_dragonId = int.Parse(jsonData[0]["econdragonid"].ToString());
        // Hides the parked model rather than destroying it, and assumes that entry has a non-null
        // gameObj.
        if (dragonDataMap.ContainsKey(temp_dragonId))
        {
            dragonDataMap[temp_dragonId].gameObj.SetActive(false);
        }
        Vector3 temp_v;
        temp_v = new Vector3();
        // The moving dragon starts at the out parking's object, which must already be in
        // dragonDataMap under that id.
        temp_v = dragonDataMap[int.Parse(jsonData[0]["outparkingid"].ToString())].gameObj.transform.position;
        string temp_code = CacheManager.tradeDragonConfigMap[int.Parse(jsonData[0]["econdragoncode"].ToString())].Resource_code;
        int tempGadmeObjID = CObjectManager.SP.GetNextID();
        // MoveDinoID must hold the new object's id before GetMoveDino is called.
        MoveDinoID = tempGadmeObjID;

        Debug.Log("dbg:生成贸易路线成功，开始创建贸易龙");
        CObjectManager.SP.CreateObject2D(tempGadmeObjID, tempGadmeObjID, int.Parse(temp_code), temp_v, new Vector3(1f, 1f, 1f), 0, true, dragonid,
           true, EObject2DKind.kind_dragon, true, "r", true, 1, true);
        GameAppCs.SP.GetMoveDino();
        // Records the moving object per dragon id. A later send for the same dragon keeps the
        // first recorded object id.
        if (!moveDinoDir.ContainsKey(temp_dragonId))
        {
            moveDinoDir.Add(temp_dragonId, MoveDinoID);
        }
        
        
        //更新当前数据
        EcondragonVo temp_vo = EcondragonVo.Clone(jsonData[0]);                                             
        if (CacheManager.SP.worldVo.ecDragonDataMap.ContainsKey(temp_vo.econdragonid))
        {
            CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].dragonstate = temp_vo.dragonstate;
            CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].inparkingid = temp_vo.inparkingid;
            CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].outparkingid = temp_vo.outparkingid;
            CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].isbind = temp_vo.isbind;
            CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].duesec = temp_vo.duesec;
            CacheManager.SP.worldVo.ecDragonDataMap[temp_vo.econdragonid].gain = temp_vo.gain;

        }
        else
        {
            CacheManager.SP.worldVo.ecDragonDataMap.Add(temp_vo.econdragonid, temp_vo);
        }

        //更新产品库的详情
        JsonData tempData = jsonData[1];
        // Each product vo in element [1] replaces or adds the whole entry in productMap by Id.
        int tempCount = tempData.Count;
        for (int i = 0; i < tempCount; i++)
        {
            ProductVo vo = ProductVo.Clone(tempData[i]);
            if (CacheManager.SP.worldVo.productMap.ContainsKey(vo.Id))
            {
                CacheManager.SP.worldVo.productMap[vo.Id] = vo;
            }
            else
            {
                CacheManager.SP.worldVo.productMap.Add(vo.Id, vo);
            }
        }

        // Empties the trade pool once the load is accepted. This throws if traderMap has no entry
        // for the dragon.
        traderMap["" + temp_vo.econdragonid].tradepool.Clear();
        GameAppCs.SP.Ui2dManager.HidenUIByName2(TradeUI.NAME);
        GameAppCs.SP.PlayAudio("Sound_03");
        
    }

    /// <summary>
    /// Gold is set to the server's total, not added to.
    /// </summary>
    public void onCllectCoin(string traderid, int gold, int pveexp)
    {
        CacheManager.SP.userVo.Gold = gold;
        // In a friend's scene, bubble objects whose id equals the parsed traderid are destroyed.
        // The moneyMap entries themselves stay, so the loop over its keys is not disturbed.
        if (Application.loadedLevelName == "WorldFriendScene")
        {
            foreach (int idstr in BubbleManager.SP.moneyMap.Keys)
            {
                if (BubbleManager.SP.moneyMap[idstr].id == int.Parse(traderid))
                {
                    Destroy(BubbleManager.SP.moneyMap[idstr].bubbleMoney.gameObject);
                }
            }
        }
        // Default argument, so the reply reopens ShowWin.
        RefleshEconDragon();
    }

    public void onEndRest(string traderid, int gold)
    {
        Debug.Log("贸易结束，贸易龙已经返回");
    }
    #endregion

    /// /////////////////////////////////////////////////新战斗龙系统
    public Dictionary<int, int> moveDinoDir = new Dictionary<int, int>();
    /// <summary>
    /// Object id of the most recently created moving dragon, set in OnDragonLoadAndSend.
    /// </summary>
    public int MoveDinoID;
    /// <summary>
    /// Spawns one model for each battle dragon in worldVo.dragonDataMap, which is a different map
    /// from this class's dragonDataMap.
    /// </summary>
    public void CreateBattleDragon()
    {
        // Only references are dropped; objects made by an earlier call are not destroyed here.
        ClearBattleDragon();
        Debug.Log("————————————————————开始加载主场景战斗龙信息");
        // Other scenes only get the clear.
        if (Application.loadedLevelName == "World2DScene")
        {
            int tempint = 1;
            Vector3 temp_v = Vector3.zero;
            int temp_code = 0;

            foreach (int tempStr in CacheManager.SP.worldVo.dragonDataMap.Keys)
            {
                int tempGadmeObjID = CObjectManager.SP.GetNextID();
                temp_code = CacheManager.battleDragonConfigMap[CacheManager.SP.worldVo.dragonDataMap[tempStr].battledragoncode].Resource_code;
                // The leading slash makes GameObject.Find look for a root object named "tagert"
                // plus a counter starting at 1, with a child "Point", in dictionary enumeration
                // order. If the marker is missing, temp_v keeps the previous dragon's position, or
                // zero for the first dragon.
                GameObject myTarget = GameObject.Find("/tagert" + tempint + "/Point");
                if (myTarget != null)
                {
                    temp_v = myTarget.transform.position;
                }
                else
                {
                    Debug.Log("dbg:     主界面创建战斗龙时没找到战斗龙的站立位置");
                }
                // Stores the object id on the cached battle dragon and in BattleDragonData, whose
                // target is the root marker and may be null.
                CacheManager.SP.worldVo.dragonDataMap[tempStr].cgameobjid = tempGadmeObjID;
                BattleDragonData tempdata = new BattleDragonData();
                tempdata.id = CacheManager.SP.worldVo.dragonDataMap[tempStr].battledragonid;
                tempdata.cGameObjectID = tempGadmeObjID;
                tempdata.target = GameObject.Find("/tagert" + tempint);
                battleDragonMap.Add(tempdata.id, tempdata);
                CObjectManager.SP.CreateObject2D(CacheManager.SP.worldVo.dragonDataMap[tempStr].battledragonid, tempGadmeObjID, temp_code, temp_v, new Vector3(1f, 1f, 1f), 0, true,
                    CacheManager.SP.worldVo.dragonDataMap[tempStr].battledragonid,
                   true, EObject2DKind.kind_dragon, true, "r", true, tempint, true);
                // The counter advances even when a marker was missing, so later dragons still look
                // for their own numbered marker.
                tempint++;
            }
        }
    }

    private void ClearBattleDragon()
    {
        foreach (int key in battleDragonMap.Keys)
        {
            battleDragonMap[key].target = null;
            battleDragonMap[key].myGameObj = null;
        }
        battleDragonMap.Clear();
    }


    //计算科技树对收益影响的比列
    public float GetGainAdd()
    {
        // Looks only at the first talent named "econ_1". Each level adds 5%, so num "3" returns
        // 0.15. No such talent returns 0, and a num that is not an integer throws.
        TalentVo tempVo = CacheManager.SP.userVo.talents.Where(p => p.talentname == "econ_1").FirstOrDefault();
        if (tempVo != null)
        {
            return int.Parse(tempVo.num) * 0.05f;
        }
        else
        {
            return 0f;
        }
    }
    /// <summary>
    /// ComputeProfit reads this field, not GetGainAdd, so GetGainAdd's result must be stored here
    /// first.
    /// </summary>
    public float gainAdd;

    //计算收益
    public float ComputeProfit(int _itemCode, int _num)
    {
        // Throws if no price has been computed for the product code yet.
        float basePrice = SP.finalProductMap[_itemCode] * _num;
        // profit = base × (1 + dragon Gold_add + gainAdd). Price 187 × 4 = 748; with Gold_add 0.1
        // and gainAdd 0.15 that gives 748 + 74.8 + 112.2 = 935.
        float profit = basePrice + basePrice * CacheManager.tradeDragonConfigMap[int.Parse(SP.tradeData.tradecode)].Gold_add + basePrice * gainAdd;
        Debug.Log("                     " + basePrice * CacheManager.tradeDragonConfigMap[int.Parse(SP.tradeData.tradecode)].Gold_add + "                     " + basePrice * gainAdd);
        return profit;
    }


    //检查某项科技树是否开启
    public bool CheckShow(int _i, int _where = 1)
    {
        // _where 1 reads the user's talents and 2 reads TradeWorldManager.SP.tempVo. Any other
        // value keeps the user's talents set at the start.
        List<TalentVo> temp_talentsVo = CacheManager.SP.userVo.talents;
        if (_where == 1)
        {
            temp_talentsVo = CacheManager.SP.userVo.talents;
        }
        else if (_where == 2)
        {
            temp_talentsVo = TradeWorldManager.SP.tempVo;
        }
        bool Show = false;

        // Without a talent list, only feature 1 shows.
        if (temp_talentsVo == null)
        {
            if (_i == 1)
            {
                Show = true;
            }
        }
        else
        {
            // Feature 1 always shows. Features 2 to 8 need talents econ_3, econ_5, econ_7,
            // econ_10, econ_13, econ_12 and econ_11 in that order, with num above 0. Any other _i
            // returns false.
            switch (_i)
            {
                case 1:
                    Show = true;
                    break;
                // Any matching entry with a positive level is enough, even if another entry with
                // the same name is at 0.
                case 2:
                    for (int i = 0; i < temp_talentsVo.Count; i++)
                    {
                        if (temp_talentsVo[i].talentname == "econ_3")
                        {
                            if (int.Parse(temp_talentsVo[i].num) > 0)
                            {
                                Show = true;
                            }
                        }
                    }
                    break;
                case 3:
                    for (int i = 0; i < temp_talentsVo.Count; i++)
                    {
                        if (temp_talentsVo[i].talentname == "econ_5")
                        {
                            if (int.Parse(temp_talentsVo[i].num) > 0)
                            {
                                Show = true;
                            }
                        }
                    }
                    break;
                case 4:
                    for (int i = 0; i < temp_talentsVo.Count; i++)
                    {
                        if (temp_talentsVo[i].talentname == "econ_7")
                        {
                            if (int.Parse(temp_talentsVo[i].num) > 0)
                            {
                                Show = true;
                            }
                        }
                    }
                    break;
                case 5:
                    for (int i = 0; i < temp_talentsVo.Count; i++)
                    {
                        if (temp_talentsVo[i].talentname == "econ_10")
                        {
                            if (int.Parse(temp_talentsVo[i].num) > 0)
                            {
                                Show = true;
                            }
                        }
                    }
                    break;
                case 6:
                    for (int i = 0; i < temp_talentsVo.Count; i++)
                    {
                        if (temp_talentsVo[i].talentname == "econ_13")
                        {
                            if (int.Parse(temp_talentsVo[i].num) > 0)
                            {
                                Show = true;
                            }
                        }
                    }
                    break;

                // Cases 7 and 8 check econ_12 and econ_11, which is the reverse of their numeric
                // order.
                case 7:
                    for (int i = 0; i < temp_talentsVo.Count; i++)
                    {
                        if (temp_talentsVo[i].talentname == "econ_12")
                        {
                            if (int.Parse(temp_talentsVo[i].num) > 0)
                            {
                                Show = true;
                            }
                        }
                    }
                    break;
                case 8:
                    for (int i = 0; i < temp_talentsVo.Count; i++)
                    {
                        if (temp_talentsVo[i].talentname == "econ_11")
                        {
                            if (int.Parse(temp_talentsVo[i].num) > 0)
                            {
                                Show = true;
                            }
                        }
                    }
                    break;
            }
        }

        return Show;
    }
}

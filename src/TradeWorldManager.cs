/*
 * Keeps the data of one home's trade world in dictionaries and draws it as 2D objects through
 * CObjectManager. The data covers buildings, inner and outer trade points, trade dragons and
 * battle dragons. The Create* methods fill the maps from server JSON arrays, and LoadSource then
 * walks them to spawn objects before calling LoadManager.SP.StartLoad. While loading, myMap links
 * each trade point to the trade dragon parked on it, keeping both the newest object id and the
 * partner's id. SendHarvest passes coin collection for dragons in state 3 to TraderManager.
 * ClearMap empties most maps so a fresh set of Create* calls can follow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// 贸易点主类
/// </summary>
public class TradeWorldManager : MonoBehaviour
{
    #region  属性，变量
    /// <summary>
    /// The single shared instance is built when the class is first used, and SP hands back this
    /// same object every time.
    /// </summary>
    private static TradeWorldManager manager = new TradeWorldManager();

    /// <summary>
    /// 资源加载是否已经完成
    /// </summary>
    public bool isOK;

    /// <summary>
    /// 贸易龙数据
    /// </summary>
    public Dictionary<int, EcondragonVo> ecDragonDataMap = new Dictionary<int, EcondragonVo>();

    /// <summary>
    /// 主界面战斗龙
    /// </summary>
    public Dictionary<int, BattleDragonData> battleDragonMap = new Dictionary<int, BattleDragonData>();

    /// <summary>
    /// 建筑数据
    /// </summary>
    public Dictionary<int, BuildVo> buildDataMap = new Dictionary<int, BuildVo>();

    /// <summary>
    /// 内贸点
    /// </summary>
    public Dictionary<int, InparkingVo> InparkingMap = new Dictionary<int, InparkingVo>();

    /// <summary>
    /// 外贸点.
    /// </summary>
    public Dictionary<int, OutparkingVo> OutparkingMap = new Dictionary<int, OutparkingVo>();

    /// <summary>
    /// 战斗龙
    /// </summary>
    public Dictionary<int, BattledragonVo> dragonDataMap = new Dictionary<int, BattledragonVo>();

    /// <summary>
    /// 待机的战斗龙
    /// </summary>
    public Dictionary<int, BattledragonVo> pkgdragonDataMap = new Dictionary<int, BattledragonVo>();

    /// <summary>
    /// 驻军信息.
    /// </summary>
    public OccupyVo occupyVo = new OccupyVo();

    /// <summary>
    /// These count the outer and inner points loaded in the current pass; LoadSource resets both to
    /// zero, and each count is passed to TraderManager.SP.CheckShow to decide whether that point
    /// gets drawn.
    /// </summary>
    private int tempIntOut = 0;
    private int tempIntIn = 0;
    public bool tempBool = true;
    public List<TalentVo> tempVo = new List<TalentVo>();
    /// <summary>
    /// 内外贸点的对象ID
    /// </summary>
    public List<int> tempPoint = new List<int>();

    /// <summary>
    /// 是否是在贸易界面
    /// </summary>
    public int typeFrom = 0;
    
    /// <summary>
    /// Keyed by trade point id or trade dragon id in one shared key space; type is 1 for an outer
    /// point, 2 for an inner point and 3 for a trade dragon.
    /// </summary>
    public Dictionary<int, MyData> myMap = new Dictionary<int, MyData>();
    #endregion
    public static TradeWorldManager SP
    {
        get
        {
            return manager;
        }
    }

    void Start()
    {

    }

    /// <summary>
    /// Does not touch battleDragonMap, occupyVo or tempPoint; CreateBattleDragon rebuilds
    /// battleDragonMap itself.
    /// </summary>
    public void ClearMap()
    {
        ecDragonDataMap.Clear();
        buildDataMap.Clear();
        InparkingMap.Clear();
        OutparkingMap.Clear();
        dragonDataMap.Clear();
        pkgdragonDataMap.Clear();
        myMap.Clear();
        tempVo.Clear();
    }
    /// <summary>
    /// 加载家园的资源
    /// </summary>
    public void LoadSource()
    {
        Debug.Log("加载好友建筑，龙，内外贸点");

        // The counters restart here so that the CheckShow decisions count only the points of this
        // load.
        tempIntOut = 0;
        tempIntIn = 0;

        // Clears the money bubbles before any inner point is loaded, because LoadInparking adds a
        // fresh bubble for each dragon that is ready to harvest.
        BubbleManager.SP.ClearBubbleMoney();

        foreach (int id in buildDataMap.Keys)
        {
            LoadBuild(buildDataMap[id]);
        }

        foreach (int iid in InparkingMap.Keys)
        {
            LoadInparking(InparkingMap[iid]);
        }

        foreach (int oid in OutparkingMap.Keys)
        {
            LoadOutparking(OutparkingMap[oid]);
        }
        foreach (int eid in ecDragonDataMap.Keys)
        {
            LoadEondragon(ecDragonDataMap[eid]);
        }
        // Battle dragons are built last, from dragonDataMap, after every grid object has taken its
        // id.
        CreateBattleDragon();

        LoadManager.SP.StartLoad();
    }

    /// <summary>
    /// 创建驻军信息
    /// </summary>
    /// <param name="jsonData"></param>
    public void CreateOccupyVo(JsonData jsonData)
    {
        // Replaces the garrison data and then asks HttpSendManager for dragon codes with argument
        // 2.
        occupyVo = OccupyVo.Clone(jsonData);
        HttpSendManager.SP.getDragonCode(2);
    }

    /// <summary>
    /// 创建建筑信息
    /// </summary>
    /// <param name="jsonData"></param>
    public void CreateBuildVo(JsonData jsonData)
    {
        BuildVo buildVo = null;
        int x = 0;
        int y = 0;
        if (jsonData.IsArray)
        {
            // Walks the array backwards and writes through the indexer, so on a shared grid cell
            // the lowest-index item wins: if items 3 and 0 share a cell, item 0 is written last
            // and kept.
            for (int i = jsonData.Count - 1; i >= 0; i--)
            {
                JsonData jsonItem = jsonData[i];
                buildVo = BuildVo.Clone(jsonItem, null);
                if (buildVo != null)
                {
                    x = (int)(buildVo.xy.x);
                    y = (int)(buildVo.xy.y);
                    int key = MapEidterInfo.GetKeyByPoint(x, y);
                    buildDataMap[key] = buildVo;
                }
            }
        }
    }

    /// <summary>
    /// 创建贸易龙信息
    /// </summary>
    /// <param name="jsonData"></param>
    public void CreateEondragonVo(JsonData jsonData)
    {
        EcondragonVo vo = null;
        int x = 0;
        int y = 0;
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {

                JsonData jsonItem = jsonData[i];
                vo = EcondragonVo.Clone(jsonItem);


                if (vo != null)
                {
                    x = (int)(vo.xy.x);
                    y = (int)(vo.xy.y);
                    // Keyed by trade dragon id; when the id repeats, only the first item is kept.
                    if (!ecDragonDataMap.ContainsKey(vo.econdragonid))
                    {
                        ecDragonDataMap.Add(vo.econdragonid, vo);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 创建内贸点信息
    /// </summary>
    /// <param name="jsonData"></param>
    public void CreateInparkingVo(JsonData jsonData)
    {
        InparkingVo vo = null;
        int x = 0;
        int y = 0;
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {

                JsonData jsonItem = jsonData[i];
                vo = InparkingVo.Clone(jsonItem);

                if (vo != null)
                {
                    x = (int)(vo.xy.x);
                    y = (int)(vo.xy.y);
                    // Keyed by grid cell; a later point on a cell that is already taken is
                    // dropped.
                    if (!InparkingMap.ContainsKey(MapEidterInfo.GetKeyByPoint(x, y)))
                    {
                        InparkingMap.Add(MapEidterInfo.GetKeyByPoint(x, y), vo);
                    }
                }
            }

        }
    }

    /// <summary>
    /// 创建外贸点信息
    /// </summary>
    /// <param name="jsonData"></param>
    public void CreateOutparkingVo(JsonData jsonData)
    {
        OutparkingVo vo = null;
        int x = 0;
        int y = 0;
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {

                JsonData jsonItem = jsonData[i];
                vo = OutparkingVo.Clone(jsonItem);


                if (vo != null)
                {
                    x = (int)(vo.xy.x);
                    y = (int)(vo.xy.y);
                    if (!OutparkingMap.ContainsKey(MapEidterInfo.GetKeyByPoint(x, y)))
                    {
                        OutparkingMap.Add(MapEidterInfo.GetKeyByPoint(x, y), vo);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 创建战斗龙信息
    /// </summary>
    /// <param name="jsonData"></param>
    public void CreateDragonVo(JsonData jsonData)
    {
        BattledragonVo dragonVo = null;
        int x = 0;
        int y = 0;

        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {

                JsonData jsonItem = jsonData[i];
                dragonVo = BattledragonVo.Clone(jsonItem);

                // A positive battleorder puts the dragon in the lineup map and anything else puts
                // it in the standby map; Dictionary.Add throws if a battledragonid appears twice.
                if (dragonVo.battleorder > 0)
                {
                    dragonDataMap.Add(dragonVo.battledragonid, dragonVo);
                }
                else
                {
                    pkgdragonDataMap.Add(dragonVo.battledragonid, dragonVo);
                }
            }
        }
    }
   

    /// <summary>
    /// 加载建筑
    /// </summary>
    /// <param name="build"></param>
    public void LoadBuild(BuildVo build)
    {
        // The indexer throws KeyNotFoundException when the building code has no config.
        BuildConfig buildConfig = CacheManager.buildConfigMap[build.bulidingcode];

        int x = (int)(build.xy.x);
        int y = (int)(build.xy.y);
        int cgameobjid = CObjectManager.SP.GetNextID();
        build.cgameobjid = cgameobjid;

        // Resource_code holds one resource per building state, so bulidstate must be a valid index
        // into it.
        int resourcesid = buildConfig.Resource_code[build.bulidstate];




        bool isDetailCollider = true;
        if (build.bulidstate == 1)
        {
            isDetailCollider = false;
        }

        // Buildings turn their grid cell into a screen position using the world's grid width and
        // height, whereas trade points use their raw x and y as the position.
        Vector3 position = MapEidterInfo.GirdToPix(x, y, CacheManager.SP.worldVo.mapEidterInfo.girdW, CacheManager.SP.worldVo.mapEidterInfo.girdH);
        CObjectManager.SP.CreateObject2D(build.bulidingid, cgameobjid, resourcesid, position, new Vector3(1, 1, 1), -1, true, MapEidterInfo.GetKeyByPoint(x, y), true, EObject2DKind.kind_build, isDetailCollider, "r", false, -1, true);

    }

    /// <summary>
    /// 加载内贸点
    /// </summary>
    /// <param name="build"></param>
    public void LoadInparking(InparkingVo build)
    {
        BuildConfig buildConfig = CacheManager.buildConfigMap[build.Bulidingcode];
        int x = (int)(build.xy.x);
        int y = (int)(build.xy.y);
        // A new object id is taken on every load, and nextID in myMap is moved to it so the entry
        // always points at the latest object.
        int cgameobjid = CObjectManager.SP.GetNextID();
        tempPoint.Add(cgameobjid);
        build.cgameobjid = cgameobjid;
        int resourcesid = buildConfig.Resource_code[0];

        Vector3 position = new Vector3(x, y, 0);
        if (!myMap.ContainsKey(build.Inparkingid))
        {
            MyData md = new MyData();
            md.ID = build.Inparkingid;
            md.nextID = cgameobjid;
            md.type = 2;
            md.gameObj = null;
            myMap.Add(build.Inparkingid, md);
        }
        else
        {
            myMap[build.Inparkingid].nextID = cgameobjid;
        }
        tempIntIn++;
        // Only drawing is gated here; the id, the tempPoint entry and the myMap entry above are
        // recorded even when CheckShow says no.
        if (TraderManager.SP.CheckShow(tempIntIn, 2))
        {
            CObjectManager.SP.CreateObject2D(build.Inparkingid, cgameobjid, resourcesid, position, new Vector3(1, 1, 1), -1, true, MapEidterInfo.GetKeyByPoint(x, y), true, EObject2DKind.kind_inparking, true, "r", false, -1, true);

        }
                     
        // A busy point has a trade dragon parked on it, and that dragon is drawn at the point's
        // own position.
        if (build.Isbusy > 0)
        {
            Debug.Log("dbg3:创建贸易龙");
            // If this visit's list has the dragon, it is tracked in myMap. Otherwise it is drawn
            // from the world's input map if listed there, but it gets no myMap entry and no link
            // back to the point.
            if (ecDragonDataMap.ContainsKey(build.Econdragonid))
            {
                EcondragonVo econdragonvo = ecDragonDataMap[build.Econdragonid];
                econdragonvo.cgameobjid = CObjectManager.SP.GetNextID();
                int resourcesid1 = int.Parse(CacheManager.tradeDragonConfigMap[econdragonvo.econdragoncode].Resource_code);

                if (!myMap.ContainsKey(build.Econdragonid))
                {
                    MyData md = new MyData();
                    md.ID = build.Econdragonid;
                    md.nextID = econdragonvo.cgameobjid;
                    md.type = 3;
                    // otherID is set only when the entry is first created; on later loads only
                    // nextID is refreshed.
                    md.otherID = build.Inparkingid;
                    md.gameObj = null;
                    myMap.Add(build.Econdragonid, md);
                }
                else
                {
                    myMap[build.Econdragonid].nextID = econdragonvo.cgameobjid;
                }
                // Links the point back to its dragon, so myMap can be walked in either direction
                // between the pair.
                myMap[build.Inparkingid].otherID = build.Econdragonid;
                CObjectManager.SP.CreateObject2D(econdragonvo.econdragonid, econdragonvo.cgameobjid, resourcesid1, position, new Vector3(1, 1, 1), -1, true, build.Econdragonid, true, EObject2DKind.kind_dragon, true, "s", false, 1, true);
            }
            else
            {
                int inputCode;
                if (CacheManager.SP.worldVo.ecDragonDataInputMap.TryGetValue(build.Econdragonid, out inputCode))
                {
                    int cgameObjid = CObjectManager.SP.GetNextID();
                    int resourcesid1 = int.Parse(CacheManager.tradeDragonConfigMap[inputCode].Resource_code);
                    // The object is keyed by the dragon id and has no myMap entry, so nothing else
                    // in this file can find it later.
                    CObjectManager.SP.CreateObject2D(build.Econdragonid, cgameObjid, resourcesid1, position, new Vector3(1, 1, 1), 0, true, build.Econdragonid, true, EObject2DKind.kind_dragon, true, "s", false, 1, true);
                }
            }

            // The money bubble appears only when visiting a friend's home and the world data shows
            // the dragon in state 3.
            if (CacheManager.SP.isInFriendHome && CheckEcondragon(build.Econdragonid))
            {
                BubbleMoneyData data = new BubbleMoneyData();
                data.id = build.Econdragonid;
                data.bubbleMoney = GameAppCs.SP.Ui2dManager.ShowUIByName5(BubbleMoney.NAME) as BubbleMoney;
                data.bubbleMoney.bulidingid = build.Econdragonid;
                BubbleManager.SP.moneyMap.Add(build.Econdragonid, data);
                BubbleManager.SP.RefreshCamera();
            }
        }
    }

    /// <summary>
    /// 判断是否已经收获
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    private bool CheckEcondragon(int _id)
    {
        // Returns true only when the world data holds the id and its dragonstate is 3; an unknown
        // id gives false.
        if (CacheManager.SP.worldVo.ecDragonDataMap.ContainsKey(_id))
        {
            if (CacheManager.SP.worldVo.ecDragonDataMap[_id].dragonstate == 3)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 加载外贸点
    /// </summary>
    /// <param name="build"></param>
    public void LoadOutparking(OutparkingVo build)
    {
        BuildConfig buildConfig = CacheManager.buildConfigMap[build.Bulidingcode];
        int x = (int)(build.xy.x);
        int y = (int)(build.xy.y);

        int key = MapEidterInfo.GetKeyByPoint(x, y);

        int cgameobjid = CObjectManager.SP.GetNextID();
        tempPoint.Add(cgameobjid);
        build.cgameobjid = cgameobjid;
        int resourcesid = buildConfig.Resource_code[0];

        Vector3 position = new Vector3(x, y, 0);
        if (!myMap.ContainsKey(build.Outparkingid))
        {
            MyData md = new MyData();
            md.ID = build.Outparkingid;
            md.nextID = cgameobjid;
            md.type = 1;
            md.gameObj = null;
            myMap.Add(build.Outparkingid, md);
        }
        else
        {
            myMap[build.Outparkingid].nextID = cgameobjid;
        }

        tempIntOut++;
        if (TraderManager.SP.CheckShow(tempIntOut, 2))
        {
            CObjectManager.SP.CreateObject2D(build.Outparkingid, cgameobjid, resourcesid, position, new Vector3(1, 1, 1), -1, true, MapEidterInfo.GetKeyByPoint(x, y), true, EObject2DKind.kind_outparking, true, "r", false, -1, true);
        }

        // The branch order matters: a busy point whose dragon is not in ecDragonDataMap uses the
        // world's input map, and otherwise the dragon is read from ecDragonDataMap, where the
        // indexer is sure to find it.
        if (build.Isbusy > 0 && !ecDragonDataMap.ContainsKey(build.Econdragonid))
        {
            // As in LoadInparking, a dragon missing from ecDragonDataMap is drawn from the world's
            // input map, without a myMap entry; one in neither map is not drawn.
            int inputCode;
            if (CacheManager.SP.worldVo.ecDragonDataInputMap.TryGetValue(build.Econdragonid, out inputCode))
            {
                int cgameObjid = CObjectManager.SP.GetNextID();
                int resourcesid1 = int.Parse(CacheManager.tradeDragonConfigMap[inputCode].Resource_code);
                CObjectManager.SP.CreateObject2D(build.Econdragonid, cgameObjid, resourcesid1, position, new Vector3(1, 1, 1), 0, true, build.Econdragonid, true, EObject2DKind.kind_dragon, true, "s", false, 1, true);
            }
        }
        else if (build.Isbusy > 0)
        {
            EcondragonVo econdragonvo = ecDragonDataMap[build.Econdragonid];
            econdragonvo.cgameobjid = CObjectManager.SP.GetNextID();
            int resourcesid1 = int.Parse(CacheManager.tradeDragonConfigMap[econdragonvo.econdragoncode].Resource_code);

            if (!myMap.ContainsKey(build.Econdragonid))
            {
                MyData md = new MyData();
                md.ID = build.Econdragonid;
                md.nextID = econdragonvo.cgameobjid;
                md.type = 3;
                md.otherID = build.Outparkingid;
                md.gameObj = null;
                myMap.Add(build.Econdragonid, md);
            }
            else
            {
                myMap[build.Econdragonid].nextID = econdragonvo.cgameobjid;
            }
            // Unlike inner points, outer points never create a money bubble.
            myMap[build.Outparkingid].otherID = build.Econdragonid;
            CObjectManager.SP.CreateObject2D(econdragonvo.econdragonid, econdragonvo.cgameobjid, resourcesid1, position, new Vector3(1, 1, 1), -1, true, build.Econdragonid, true, EObject2DKind.kind_dragon, true, "s", false, 1, true);
        }  
    }

    /// <summary>
    /// 创建战斗龙.
    /// </summary>
    public void CreateBattleDragon()
    {
        // Clears the previous lineup first, since battleDragonMap.Add below would throw on ids
        // that are already there.
        ClearBattleDragon();
        int order = 1;
        int code = 0;
        Vector3 position = Vector3.zero;
        // Dragons take stand slots in the dictionary's enumeration order, starting at slot 1.
        foreach (int key in dragonDataMap.Keys)
        {
            int cgameObjID = CObjectManager.SP.GetNextID();

            code = CacheManager.battleDragonConfigMap[dragonDataMap[key].battledragoncode].Resource_code;

            // For the second dragon this looks up "/tagert2/Point", and order then becomes 3.
            GameObject obj1 = GameObject.Find("/tagert" + (order) + "/Point");
            order++;
                  // When the point is missing, position keeps the value from the previous dragon,
                  // so this dragon stands on that dragon's spot, or at the origin if it is the
                  // first.
                  if (obj1 != null)
                {
                    position = obj1.transform.position;
                }
                 else
                {
                    Debug.Log("dbg:     主界面创建战斗龙时没找到战斗龙的站立位置");
                }
            Debug.Log("dbg:开始创建主界面战斗龙");
            dragonDataMap[key].cgameobjid = cgameObjID;

            BattleDragonData bdd = new BattleDragonData();
            bdd.id = dragonDataMap[key].battledragonid;
            bdd.cGameObjectID = cgameObjID;
            // order has already been incremented, so order - 1 is this dragon's own slot, and the
            // target is the slot root rather than its Point child.
            bdd.target = GameObject.Find("/tagert" + (order - 1));

            // The ids are unique here, because dragonDataMap is keyed by battledragonid.
            battleDragonMap.Add(bdd.id, bdd);

            CObjectManager.SP.CreateObject2D(dragonDataMap[key].battledragonid, cgameObjID, code, position, new Vector3(1, 1, 1), 0, true, dragonDataMap[key].battledragonid, true, EObject2DKind.kind_dragon, true, "r", true, order - 1, true);
        }
    }
    /// <summary>
    /// Drops the scene references held by each entry before clearing the map.
    /// </summary>
    private void ClearBattleDragon()
    {
        foreach (int key in battleDragonMap.Keys)
        {
            battleDragonMap[key].target = null;
            battleDragonMap[key].myGameObj = null;
        }
        battleDragonMap.Clear();
    }

    /// <summary>
    /// 加载贸易龙
    /// </summary>
    /// <param name="build"></param>
    public void LoadEondragon(EcondragonVo build)
    {
        // A trade dragon whose code has no config is skipped without error.
        if (CacheManager.tradeDragonConfigMap.ContainsKey(build.econdragoncode))
        {
            TradeDragonConfig dragonConfig = CacheManager.tradeDragonConfigMap[build.econdragoncode];
            int x = (int)(build.xy.x);
            int y = (int)(build.xy.y);
            int resourcesid = int.Parse(dragonConfig.Resource_code);
        }
    }




    #region trade操作

    public void SendHarvest(InparkingVo vo)
    {
        // Acts only for the inner point TraderManager is trading on at the moment; any other point
        // does nothing.
        if (vo.Inparkingid == TraderManager.SP.inTradeID)
        {
            Debug.Log("dbg:     收获的贸易龙ID" + vo.Econdragonid);

            TraderManager.SP.friendTradeDragonid = vo.Econdragonid;
            // The world data indexer throws KeyNotFoundException if the dragon id is missing, and
            // coins are collected only in state 3, with the id passed as a string.
            if (CacheManager.SP.worldVo.ecDragonDataMap[vo.Econdragonid].dragonstate == 3)
            {
                TraderManager.SP.cllectCoin("" + vo.Econdragonid);
            }
        }
    }

    /// <summary>
    /// Same as the inner point overload, but without the check against the active trade point.
    /// </summary>
    public void SendHarvest(EcondragonVo vo)
    {
        TraderManager.SP.friendTradeDragonid = vo.econdragonid;
        if (CacheManager.SP.worldVo.ecDragonDataMap[vo.econdragonid].dragonstate == 3)
        {
            TraderManager.SP.cllectCoin("" + vo.econdragonid);
        }
    }

    #endregion

    /// <summary>
    /// Gets the talent info.
    /// </summary>
    /// <param name="jsonData">人才信息.</param>
    public void GetTalentInfo(JsonData jsonData)
    {
        // Skips input whose text is the literal "null".
        if (jsonData.ToString() != "null")
        {
            JsonData dataArray = jsonData["items"];
            // The old list is cleared only when the new items array is non-empty, so an empty or
            // missing array leaves the previous talents in place.
            if (dataArray != null && dataArray.IsArray && dataArray.Count > 0)
            {
                tempVo.Clear();
                for (int i = 0; i < dataArray.Count; i++)
                {
                    JsonData dataItem = dataArray[i];

                    TalentVo tvo = new TalentVo();
                    tvo.num = dataItem["num"].ToString();
                    tvo.talentname = dataItem["talentname"].ToString();
                    // Whether two talents count as duplicates depends on how TalentVo defines
                    // equality.
                    if (!tempVo.Contains(tvo))
                    {
                        tempVo.Add(tvo);
                    }
                }
            }
        }
    }

}
public class TradeItem
{
    public string code;
    public int num;
}

public class TradeData
{
    public string tradeid;
    public string tradecode;
    public ArrayList tradepool;
    public int state;
    public int duesec;
    public string inparking;
    public string outparking;
    public string friendUcode;
    public string friendName;
    public string friendIcon;
    public GameObject dragon;
}

/// <summary>
/// CreateBattleDragon fills id, cGameObjectID and target, and ClearBattleDragon nulls target and
/// myGameObj before the entry is dropped.
/// </summary>
public class BattleDragonData
{
    public int id;
    public int code;
    public int formationID;
    public int cGameObjectID;
    public GameObject target;
    public Vector3 myPoint;
    public GameObject myGameObj;
}

public class TradePath
{
    public string inparkingId;
    public int x;
    public int y;
    public bool isbusy;
    public string traderid;
}

public class MyData
{
    public int ID;
    /// <summary>
    /// nextID is the most recent object id given to this point or dragon, and otherID is the id of
    /// its partner point or dragon.
    /// </summary>
    public int nextID;
    public int otherID;
    /// <summary>
    /// LoadOutparking, LoadInparking and the trade dragon branches set this to 1, 2 and 3.
    /// </summary>
    public int type = 1;
    public int parkingCode;
    public GameObject gameObj;
}

public class parkData
{
    public CGameObject2D cg2d;
    public bool isShow;
}

/*
 * Holds the player's account record and the client-side world state, both filled from parsed
 * server JSON (LitJson). UserVo.Clone reads one positional response array into a player record.
 * WorldVo's Create* methods fill dictionaries keyed by grid key or server id. LoadBuilds then
 * walks those dictionaries and creates 2D scene objects through CObjectManager, registering
 * tracking entries in TraderManager.SP.dragonDataMap. Several methods read or write the shared
 * CacheManager.SP.worldVo and CacheManager.SP.userVo rather than the instance they are called on.
 * Data must be loaded first: LoadInparking needs ecDragonDataInputMap filled, and LoadOutparking
 * needs ecDragonDataMap entries whose Config updateEondragon has set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Player account record; Clone overwrites its fields from one server response, and GetTalentInfo
/// in WorldVo fills usepoint and talents on the shared instance.
/// </summary>
public class UserVo
{
    public UserVo()
    {

    }

    public string Count { get; set; }
    public int roleid;

    public string psd;

    public int usepoint;

    public int Skiptime;

    /// <summary>
    /// Clone clears and rebuilds this list only when the response array has more than 8 elements;
    /// otherwise the previous contents stay.
    /// </summary>
    public List<MedalVo> medals = new List<MedalVo>();

    public List<TalentVo> talents = new List<TalentVo>();

    /// <summary>
    /// Keeps "none" until Clone copies the "occupyucode" field.
    /// </summary>
    public string occupyucode = "none";

    public int HasEvalued = -1;

    public string id { get; set; }
    public int Rolecode { get; set; }
    public string Rolename { get; set; }
    public int Pveexp { get; set; }
    public int Pvpexp { get; set; }
    public int Honor { get; set; }
    public int Gold { get; set; }
    public int Diamond { get; set; }
    public int Diamond_Ustable { get; set; }
    public int Storecode { get; set; }
    public int Battlelevel { get; set; }
    public int Bulidmapexpandcode { get; set; }
    public int Parkingmapexpandcode { get; set; }
    public int Roletype { get; set; }
    public int Explorenum { get; set; }
    public int SignTime { get; set; }
    public int IsSign { get; set; }
    /// <summary>
    /// Derived rather than stored: the getter sums Strategy over every deployed dragon in the
    /// shared world's dragonDataMap, and the setter discards its value, so the assignment in Clone
    /// does not change what is read back. Example: two deployed dragons with Strategy 3 and 5 read
    /// as 8; an empty map reads as 0.
    /// </summary>
    public int Strategy {
        get {
            int s = 0;
            foreach (BattledragonVo item in CacheManager.SP.worldVo.dragonDataMap.Values)
            {
                s += item.Strategy;
            }
            return s;
        }
        set {}
    }

    public int Reward0 { get; set; }
    public int Reward1 { get; set; }
    public int Reward2 { get; set; }
    public int PvpGiftstate { get; set; }

    public int BagNum { get; set; }
    public int MaxExploreNum { get; set; }
    public int Isoccupy { get; set; }
    public long occupysec { get; set; }
    public long occupydelgold { get; set; }
    public string bullyucode { get; set; }
    public string bullyname { get; set; }

    public int isreceive { get; set; }

    /// <summary>
    /// Both keep these placeholder values until Clone copies element 0 of the response and the
    /// "ucode" field.
    /// </summary>
    public string userToken = "null";

    public string ucode = "test";

    public int ChallgeCount { get; set; }                                               //挑战次数
    public int ChargeExpCount { get; set; }                                              //购买体力次数
    public long CDpvpTime { get; set; }                                                   //竞技场cd
    public int PowerRegain { get; set; }

    public TimeSpan OnlineRewardRemainSec { get; set; }

	public int OnlineRewardStep { get; set; }

    /// <summary>
    /// Expects json1 to be an array: element 0 is the token, element 1 the role object, element 9
    /// the medal list (read only when Count &gt; 8), element 11 holds "exploreLimt" and element 12
    /// "bullyname". When vo is passed in, that instance is reused and its fields are overwritten in
    /// place.
    /// </summary>
    public static UserVo Clone(JsonData json1, UserVo vo = null)
    {
        if (vo == null)
        {
            vo = new UserVo();
        }
        JsonData json = json1[1];
        vo.userToken = json1[0].ToString();
        // Each field is turned into text and parsed, so a missing key or non-numeric text throws
        // and leaves vo partly updated.
        vo.roleid = int.Parse(json["roleid"].ToString());
        vo.ucode = json["ucode"].ToString();
        vo.Rolecode = int.Parse(json["rolecode"].ToString());

        vo.Rolename = json["rolename"].ToString();
        vo.Pveexp = int.Parse(json["pveexp"].ToString());
        vo.Pvpexp = int.Parse(json["pvpexp"].ToString());
        vo.Honor = int.Parse(json["honor"].ToString());
        vo.Gold = int.Parse(json["gold"].ToString());
        vo.Diamond = int.Parse(json["diamond"].ToString());
        vo.Diamond_Ustable = int.Parse(json["undiamond"].ToString());
        vo.Battlelevel = int.Parse(json["level"].ToString());
        vo.Bulidmapexpandcode = int.Parse(json["bulidmapexpandcode"].ToString());
        vo.Parkingmapexpandcode = int.Parse(json["parkingmapexpandcode"].ToString());
        vo.Explorenum = int.Parse(json["explorenum"].ToString());
        vo.Roletype = int.Parse(json["roletype"].ToString());
        vo.SignTime = int.Parse(json["signtime"].ToString());
        vo.IsSign = int.Parse(json["issign"].ToString());
        vo.Strategy = int.Parse(json["strategy"].ToString());
        vo.PvpGiftstate = int.Parse(json["pvpgiftstate"].ToString());
        vo.Isoccupy = int.Parse(json["isoccupy"].ToString());
        vo.occupysec = long.Parse(json["occupysec"].ToString());
        vo.occupyucode = json["occupyucode"].ToString();
        vo.ChallgeCount = int.Parse(json["rankcount"].ToString());
        vo.bullyucode = json["bullyucode"].ToString();
        vo.ChargeExpCount = int.Parse(json["buyexplorenumcount"].ToString());
        vo.CDpvpTime = long.Parse(json["pvptime"].ToString());
        vo.isreceive = int.Parse(json["isreceive"].ToString());


        // The field's text is wrapped back into JsonData, so IsString holds; only non-empty text
        // other than the literal "null" is scanned for reward digits.
        JsonData type = json["typelistsign"].ToString();
        if ((object)type != null && type.IsString && type.ToString() != string.Empty && type.ToString() != "null")
		{
			string typestr = type.ToString();
			// Each flag is set to 1 if its digit appears anywhere in the text; e.g. "3,7" sets
			// Reward0 and Reward2. The flags are never reset to 0 here, so a reused vo keeps flags
			// set by an earlier response.
			if(typestr.Contains("3"))
				vo.Reward0 = 1;
			if(typestr.Contains("5"))
                vo.Reward1 = 1;
			if(typestr.Contains("7"))
                vo.Reward2 = 1;
        }
        
        // Bag capacity is fixed at 150 whatever the server sends.
        vo.BagNum = 150;
        if (json1.Count > 8)
        {
            JsonData tjson = json1[9];
            vo.medals.Clear();
            // Counts medals whose state is 1; the count decides below whether the tap hint is
            // shown.
            int count = 0;
            for (int i = 0; i < tjson.Count; i++)
            {
                JsonData ejson = tjson[i];
                MedalVo medalVo = new MedalVo();
                medalVo.dueSec = int.Parse(ejson["duesec"].ToString());
                medalVo.price = int.Parse(ejson["price"].ToString());
                medalVo.state = int.Parse(ejson["state"].ToString());
                if (medalVo.state == 1)
                {
                    count++;
                }
                medalVo.medal = ejson["medal"].ToString();
                medalVo.startsec = long.Parse(ejson["startsec"].ToString());
                vo.medals.Add(medalVo);


            }
            // "NeedShowTap" persists across sessions. It starts at 0, and the hint shows only
            // while no medal has state 1 and the key is still 0. Once a medal with state 1 is
            // seen, the key becomes 1 for good. Example: first login with count 0 shows the hint;
            // a later login with count 2 sets the key to 1; any login after that hides it even
            // when count is 0 again.
            if (!PlayerPrefs.HasKey("NeedShowTap"))
            {
                PlayerPrefs.SetInt("NeedShowTap", 0);
            }
            int key = PlayerPrefs.GetInt("NeedShowTap");
            if (count == 0 && key == 0)
            {
                CacheManager.SP.isNeedShowTap = true;
            }
            else
            {
                PlayerPrefs.SetInt("NeedShowTap", 1);
                CacheManager.SP.isNeedShowTap = false;
            }
            

        }
        JsonData data5 = json1[11];
        vo.MaxExploreNum = int.Parse(data5["exploreLimt"].ToString());

        JsonData data55 = json1[12];
        vo.bullyname =  data55["bullyname"].ToString();

        return vo;
    }

}

/// <summary>
/// World state container: one dictionary per entity kind, filled by the Create* methods and turned
/// into scene objects by LoadBuilds.
/// </summary>
public class WorldVo
{
    public WorldVo()
    {

    }

    public int friendBattledragonID;

    public int Id { get; set; }

    public int Code { get; set; }

    public string Name { get; set; }

    public MapEidterInfo Config { get; set; }
    /// <summary>
    /// Grid sizing source for GirdToPix; LoadMapEditerInfo queues its file load while this is null.
    /// </summary>
    public MapEidterInfo mapEidterInfo;
    /// <summary>
    /// Keyed by econdragonid.
    /// </summary>
    public Dictionary<int, EcondragonVo> ecDragonDataMap = new Dictionary<int, EcondragonVo>();//收集级龙
    /// <summary>
    /// Keyed by battledragonid; holds dragons with battleorder &gt; 0, while pkgdragonDataMap holds
    /// those with battleorder of 0 or less.
    /// </summary>
    public Dictionary<int, BattledragonVo> dragonDataMap = new Dictionary<int, BattledragonVo>();//战斗级龙
    public Dictionary<int, BattledragonVo> pkgdragonDataMap = new Dictionary<int, BattledragonVo>();//战斗级龙储藏室
    /// <summary>
    /// Keyed by the grid key MapEidterInfo.GetKeyByPoint gives for the building's cell; the parking
    /// maps use the same key scheme.
    /// </summary>
    public Dictionary<int, BuildVo> buildDataMap = new Dictionary<int, BuildVo>();//建筑
    public Dictionary<int, NpcVo> npcDataMap = new Dictionary<int, NpcVo>();//NPC
    public Dictionary<int, ProductVo> productMap = new Dictionary<int, ProductVo>();//商品
    public Dictionary<int, InparkingVo> InparkingMap = new Dictionary<int, InparkingVo>();//入库停泊点
    public Dictionary<int, OutparkingVo> OutparkingMap = new Dictionary<int, OutparkingVo>();//出库停泊点
    public Dictionary<int, FriendVo> FriendsMap = new Dictionary<int, FriendVo>();//好友
    public Dictionary<int, FriendVo> reqFriendsMap = new Dictionary<int, FriendVo>();//申请列表好友
    public Dictionary<int, FriendVo> blackFriendsMap = new Dictionary<int, FriendVo>();//黑名单好友
    /// <summary>
    /// Maps econdragonid to econdragoncode; LoadInparking uses it to find the sprite for an
    /// occupied in-parking spot.
    /// </summary>
    public Dictionary<int, int> ecDragonDataInputMap = new Dictionary<int, int>();//入库收集级龙图片
    public Dictionary<int, PropVo> PropMap = new Dictionary<int, PropVo>();//道具

    public List<EquipVo> weaponsGet = new List<EquipVo>();//所有获得过的神兵

    public List<int> BullymeDragonCodes = new List<int>();

    /// <summary>
    /// Grid keys newly added by the latest CreateBuildVo call, in the order they were inserted;
    /// each call clears it.
    /// </summary>
    public List<int> indexKeys = new List<int>();

    /// <summary>
    /// 添加建筑
    /// </summary>
    /// <param name="jsonData"></param>
    public void CreateBuildVo(JsonData jsonData)
    {
        BuildVo tempVo = null;
        int x = 0;
        int y = 0;
		if (jsonData.IsArray)
		{
            indexKeys.Clear();

            // Walks the array from last to first, so when two buildings share a cell the later
            // array element is kept. Example: [A at (2,3), B at (2,3)] stores B, and A is dropped.
            for (int i =jsonData.Count-1; i >= 0; i--)
            {
                JsonData json = jsonData[i];
                tempVo = BuildVo.Clone(json, null);
                //显示状态
                if (tempVo != null)
                {
                    // Every loaded building starts hidden; LoadBuild passes this flag to
                    // CreateBuilding.
                    tempVo.isShow = false;
                    x = (int)(tempVo.xy.x);
                    y = (int)(tempVo.xy.y);
                    int key = MapEidterInfo.GetKeyByPoint(x, y); 
                    if(!buildDataMap.ContainsKey(key))
                    {
                        indexKeys.Add(key);
                        buildDataMap.Add(key, tempVo);
                    }
                    // Runs even for a building whose cell key was already taken, so a dropped
                    // duplicate still starts its factory timer.
                    if(tempVo.duesec>0)
                        FactoryManager.SP.BeginFactoryAccu(tempVo.bulidingcode, tempVo.duesec);
                }
            }
		}
    }
    /// <summary>
    /// 入库
    /// </summary>
    /// <param name="jsonData"></param>
    public void CreateInparkingVo(JsonData jsonData)
    {
        InparkingVo tempVo = null;
        int x = 0;
        int y = 0;
        if (jsonData.IsArray)
        {
            // Walks forward, so unlike buildings the first spot listed for a cell is kept.
            for (int i = 0; i < jsonData.Count; i++)
            {
                JsonData json = jsonData[i];
                tempVo = InparkingVo.Clone(json);
                //显示状态
                if (tempVo != null)
                {
                    x = (int)(tempVo.xy.x);
                    y = (int)(tempVo.xy.y);
                    if (!InparkingMap.ContainsKey(MapEidterInfo.GetKeyByPoint(x,y)))
                    {
                        InparkingMap.Add(MapEidterInfo.GetKeyByPoint(x, y), tempVo);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 出库
    /// </summary>
    /// <param name="jsonData"></param>
    public void CreateOutparkingVo(JsonData jsonData)
    {
        OutparkingVo tempVo = null;
        int x = 0;
        int y = 0;
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                JsonData json = jsonData[i];
                tempVo = OutparkingVo.Clone(json);
                //显示状态
                if (tempVo != null)
                {
                    x = (int)(tempVo.xy.x);
                    y = (int)(tempVo.xy.y);
                    if (!OutparkingMap.ContainsKey(MapEidterInfo.GetKeyByPoint(x, y)))
                    {
                        OutparkingMap.Add(MapEidterInfo.GetKeyByPoint(x, y), tempVo);
                    }
                    if(tempVo.Econdragonid!=-1 && ecDragonDataMap.ContainsKey(tempVo.Econdragonid))
                    {
                        EcondragonVo vo = ecDragonDataMap[tempVo.Econdragonid];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keyed by econdragonid, not by cell; an id already present keeps its old entry and the new
    /// data is ignored.
    /// </summary>
    public void CreateEondragonVo(JsonData jsonData)
    {
        EcondragonVo tempVo = null;
        int x = 0;
        int y = 0;
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                JsonData json = jsonData[i];
                tempVo = EcondragonVo.Clone(json);
                //显示状态
                if (tempVo != null)
                {
                    x = (int)(tempVo.xy.x);
                    y = (int)(tempVo.xy.y);
                    if (!ecDragonDataMap.ContainsKey(tempVo.econdragonid))
                    {
                        ecDragonDataMap.Add(tempVo.econdragonid, tempVo);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works on the shared CacheManager.SP.worldVo: destroys each dragon's drags object in both the
    /// collection and deployed maps and clears isInited, so they will be initialised again.
    /// pkgdragonDataMap is not touched.
    /// </summary>
    public void resetEondragon()
    {
        foreach (int key in CacheManager.SP.worldVo.ecDragonDataMap.Keys)
        {
            EcondragonVo data = CacheManager.SP.worldVo.ecDragonDataMap[key];
            data.isInited = false;
            if (data.drags != null)
            {
                data.drags.Destroy();
            }
            data.drags = null;
        }
        foreach (int key in CacheManager.SP.worldVo.dragonDataMap.Keys)
        {
            BattledragonVo data = CacheManager.SP.worldVo.dragonDataMap[key];
            data.isInited = false;
            if (data.drags != null)
            {
                data.drags.Destroy();
            }
            data.drags = null;
        }
    }
    /// <summary>
    /// 更新图片
    /// </summary>
    public void updateEondragon()
    {
        int i = 0;
        foreach (int key in CacheManager.SP.worldVo.ecDragonDataMap.Keys)
        {
            EcondragonVo tempVo = CacheManager.SP.worldVo.ecDragonDataMap[key];
            if (tempVo.Config == null && CacheManager.tradeDragonConfigMap.ContainsKey(tempVo.econdragoncode))
            {
                TradeDragonConfig btc = CacheManager.tradeDragonConfigMap[tempVo.econdragoncode];
                tempVo.Config = btc;
            }
            bool isOccupy = false;
            OutparkingVo vo2 = null;
            foreach (int key2 in CacheManager.SP.worldVo.OutparkingMap.Keys)
            {
                vo2 = CacheManager.SP.worldVo.OutparkingMap[key2];
                if (vo2.Econdragonid == tempVo.econdragonid)
                {
                    //有占领者
                    isOccupy = true;
                    break;
                }
            }
            i++;
        }
    }
    /// <summary>
    /// 获取战斗级龙信息
    /// </summary>
    /// <param name="jsonData"></param>
    public void CreateDragonVo(JsonData jsonData)
    {
        BattledragonVo tempVo = null;
        int x = 0;
        int y = 0;
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                JsonData json = jsonData[i];
                tempVo = BattledragonVo.Clone(json);
                if (tempVo != null && !pkgdragonDataMap.ContainsKey(tempVo.battledragonid))
                {
                    if (tempVo.battleorder > 0)
                    {
                        dragonDataMap.Add(tempVo.battledragonid, tempVo);
                    }
                    else
                    {
                        pkgdragonDataMap.Add(tempVo.battledragonid, tempVo);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Records the code for each in-parking dragon id; the first code seen for an id is kept.
    /// </summary>
    public void CreateInputDragonVo(JsonData jsonData)
    {
        if (jsonData.IsArray)
        {
            if (jsonData.Count > 0)
            {
                for (int i = 0; i < jsonData.Count; i++)
                {
                    int econdragonid = int.Parse(jsonData[i]["econdragonid"].ToString());
                    if (!ecDragonDataInputMap.ContainsKey(econdragonid))
                    {
                        ecDragonDataInputMap.Add(econdragonid, int.Parse(jsonData[i]["econdragoncode"].ToString()));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes into the shared CacheManager.SP.userVo. Input whose text is "null" is ignored. The
    /// talent list is cleared and rebuilt only when "items" holds at least one element, so an empty
    /// list leaves the old talents in place.
    /// </summary>
    public void GetTalentInfo(JsonData jsonData)
    { 
        if (jsonData.ToString()!="null")
        { 
            CacheManager.SP.userVo.usepoint=int.Parse(jsonData["usepoint"].ToString());

            JsonData talents = jsonData["items"];
            if ((object)talents != null && talents.IsArray && talents.Count > 0)
            {
                CacheManager.SP.userVo.talents.Clear();
                for (int i = 0; i < talents.Count; i++)
                {
                    JsonData talentJson = talents[i];
                    TalentVo talent = new TalentVo();
                    talent.num = talentJson["num"].ToString();
                    talent.talentname = talentJson["talentname"].ToString();
                    if (!CacheManager.SP.userVo.talents.Contains(talent))
                    {
                        CacheManager.SP.userVo.talents.Add(talent);
                    }
                }
            }

        }
    }

    /// <summary>
    /// Attaches battle configs where missing and gives each deployed dragon a scene object id once;
    /// an id already set (non-zero) is kept on later calls.
    /// </summary>
    public void updateDragon()
    {
        int i = 0;
        foreach (int key in CacheManager.SP.worldVo.dragonDataMap.Keys)
        {
            BattledragonVo tempVo = CacheManager.SP.worldVo.dragonDataMap[key];
            if (tempVo.Config == null && CacheManager.battleDragonConfigMap.ContainsKey(tempVo.battledragoncode))
            {
                BattleDragonConfig btc = CacheManager.battleDragonConfigMap[tempVo.battledragoncode];
                tempVo.Config = btc;
            }
            if (tempVo.cgameobjid == 0)
            {
                int ca = CObjectManager.SP.GetNextID();
                tempVo.cgameobjid = ca;
            }
            i++;
        }
    }

    /// <summary>
    /// Applies one dragon update from json[0] and moves it to the map that matches its battleorder.
    /// Removing it from both maps first keeps each id in at most one map. Example: id 12 stored
    /// with battleorder now 2 leaves pkgdragonDataMap and enters dragonDataMap.
    /// </summary>
    public void CreateDragonVo1(JsonData json)
    {
        BattledragonVo buildVo = null;
        int x = 0;
        int y = 0;
        if (json.IsArray)
        {
            buildVo = BattledragonVo.Clone(json[0]);
            if (buildVo != null)
            {
                if (buildVo.battleorder > 0)
                {
                    
                    Debug.Log("放龙点：" + buildVo.battleorder);
                    if (pkgdragonDataMap.ContainsKey(buildVo.battledragonid))
                    {
                        pkgdragonDataMap.Remove(buildVo.battledragonid);
                    }
                    if (dragonDataMap.ContainsKey(buildVo.battledragonid))
                    {
                        dragonDataMap.Remove(buildVo.battledragonid);
                    }
                    dragonDataMap.Add(buildVo.battledragonid, buildVo);
                }
                else
                {
                    if (dragonDataMap.ContainsKey(buildVo.battledragonid))
                    {
                        dragonDataMap.Remove(buildVo.battledragonid);
                    }
                    if (pkgdragonDataMap.ContainsKey(buildVo.battledragonid))
                    {
                        pkgdragonDataMap.Remove(buildVo.battledragonid);
                    }
                    pkgdragonDataMap.Add(buildVo.battledragonid, buildVo);
                }
            }
        }
    }

    /// <summary>
    /// Reads json[0] and, when present, json[2] (element 1 is skipped). Each is added or replaced
    /// in dragonDataMap only when its battleorder is above 0; one with order 0 or less is left
    /// wherever it already was.
    /// </summary>
    public void CreateDragonVo2(JsonData json)
    {
        BattledragonVo vo1 = null;
        BattledragonVo vo2 = null;
        int x = 0;
        int y = 0;
        if (json.IsArray)
        {
            vo1 = BattledragonVo.Clone(json[0]);
            if (vo1 != null)
            {
                if (vo1.battleorder > 0)
                {
                    if (dragonDataMap.ContainsKey(vo1.battledragonid))
                    {
                        dragonDataMap.Remove(vo1.battledragonid);
                    }

                    dragonDataMap.Add(vo1.battledragonid, vo1);
                }
            }
            if (json.Count > 2)
            {
                vo2 = BattledragonVo.Clone(json[2]);
                if (vo2 != null)
                {
                    if (vo2.battleorder > 0)
                    {
                        if (dragonDataMap.ContainsKey(vo2.battledragonid))
                        {
                            dragonDataMap.Remove(vo2.battledragonid);
                        }
                        dragonDataMap.Add(vo2.battledragonid, vo2);
                    }
                }
            }
            Debug.LogError("dragonDataMap.Count "+dragonDataMap.Count);
        }
    }

    /// <summary>
    /// 获取店长信息
    /// </summary>
    /// <param name="jsonData"></param>
    public void CreateFriendVo(JsonData jsonData)
    {
        FriendVo tempVo = null;
        int x = 0;
        int y = 0;
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                JsonData json = jsonData[i];
                FriendManager.SP.loadFriend(json);
            }
        }
    }

    /// <summary>
    /// 加载建筑
    /// </summary>
    /// <param name="build"></param>
    public void LoadBuild(BuildVo build)
    {
        if (build.bulidingcode == 9 && CacheManager.SP.userVo.Battlelevel > 3)
        {
            build.isCreateWhenGotoWorld = true;
        }
        if (build.isCreateWhenGotoWorld)
        {
            BuildingManager.SP.CreateBuilding(build, build.isShow, false, false, true, null);
        }
    }

    /// <summary>
    /// The buildConfigMap indexer throws if the building code is unknown. Each call takes a new
    /// object id and creates or updates a type 2 tracker entry keyed by Inparkingid. A busy spot
    /// also spawns its dragon sprite, whose resource comes from ecDragonDataInputMap and
    /// tradeDragonConfigMap; both lookups throw if CreateInputDragonVo or the config lacks that id.
    /// </summary>
    public void LoadInparking(InparkingVo build)
    {
        BuildConfig flg = CacheManager.buildConfigMap[build.Bulidingcode];
        int x = (int)build.xy.x;
        int y = (int)build.xy.y;


        int bc = CObjectManager.SP.GetNextID();
        build.cgameobjid = bc;
        int resCode = flg.Resource_code[0];
        UnityEngine.Vector3 pos = new UnityEngine.Vector3(build.xy.x, build.xy.y, -1);

        // TraderManager's single dictionary is keyed by raw ids of in-parking spots, out-parking
        // spots and collection dragons alike, so equal ids of different kinds share one entry.
        if (!TraderManager.SP.dragonDataMap.ContainsKey(build.Inparkingid))
        {
            MyData d = new MyData();
            d.ID = build.Inparkingid;
            d.nextID = bc;
            d.type = 2;
            d.gameObj = null;
            TraderManager.SP.dragonDataMap.Add(build.Inparkingid, d);
        }
        else
        {
            TraderManager.SP.dragonDataMap[build.Inparkingid].nextID = bc;
        }
        CObjectManager.SP.CreateObject2D(bc, bc, resCode, pos, new UnityEngine.Vector3(1, 1, 1), -1, false, MapEidterInfo.GetKeyByPoint(x, y), false, EObject2DKind.kind_inparking, true,"r",false,-1,true);
        if (build.Isbusy > 0)
        {
            int bc2 = CObjectManager.SP.GetNextID();
            int resCode2 = int.Parse(CacheManager.tradeDragonConfigMap[CacheManager.SP.worldVo.ecDragonDataInputMap[build.Econdragonid]].Resource_code);
            CObjectManager.SP.CreateObject2D(build.Econdragonid, bc2, resCode2, pos, new UnityEngine.Vector3(1, 1, 1), 0, false, build.Econdragonid, false, EObject2DKind.kind_dragon, true,"s",false,1,true);
        }
    }

    /// <summary>
    /// Like LoadInparking but registers a type 1 entry. A busy spot requires its dragon in
    /// ecDragonDataMap with Config set, and a matching sourceConfigMap entry, or the indexers
    /// throw.
    /// </summary>
    public void LoadOutparking(OutparkingVo build)
    {
        BuildConfig flg = CacheManager.buildConfigMap[build.Bulidingcode];
        int x = (int)build.xy.x;
        int y = (int)build.xy.y;
        int key = MapEidterInfo.GetKeyByPoint(x, y);

        int bc = CObjectManager.SP.GetNextID();
        build.cgameobjid = bc;
        int resCode = flg.Resource_code[0];
        UnityEngine.Vector3 pos = new UnityEngine.Vector3(build.xy.x, build.xy.y, -1);

        if (!TraderManager.SP.dragonDataMap.ContainsKey(build.Outparkingid))
        {
            MyData d = new MyData();
            d.ID = build.Outparkingid;
            d.nextID = bc;
            d.type = 1;
            d.gameObj = null;
            TraderManager.SP.dragonDataMap.Add(build.Outparkingid, d);
        }
        else
        {
            TraderManager.SP.dragonDataMap[build.Outparkingid].nextID = bc;
        }
        CObjectManager.SP.CreateObject2D(build.Outparkingid, bc, resCode, pos, new UnityEngine.Vector3(1, 1, 1), -1, false, key, false, EObject2DKind.kind_outparking, true, "r",false,-1,true);
        if (build.Isbusy > 0)
        {
            // The dragon gets a fresh object id each load; its tracker entry is created as type 3
            // with otherID pointing at the spot, and the spot's entry points back through otherID,
            // linking the two both ways.
            EcondragonVo vo = CacheManager.SP.worldVo.ecDragonDataMap[build.Econdragonid];
            vo.cgameobjid = CObjectManager.SP.GetNextID();
            SourceConfig scf = CacheManager.sourceConfigMap[int.Parse(vo.Config.Resource_code)];
            if (TraderManager.SP.dragonDataMap.ContainsKey(build.Econdragonid))
            {
                TraderManager.SP.dragonDataMap[build.Econdragonid].nextID = vo.cgameobjid;
            }
            else
            {
                MyData d = new MyData();
                d.ID = build.Econdragonid;
                d.nextID = vo.cgameobjid;
                d.type = 3;
                d.otherID = build.Outparkingid;
                d.gameObj = null;
                TraderManager.SP.dragonDataMap.Add(build.Econdragonid, d);
            }
            TraderManager.SP.dragonDataMap[build.Outparkingid].otherID = build.Econdragonid;

            CObjectManager.SP.CreateObject2D(vo.econdragonid, vo.cgameobjid, int.Parse(vo.Config.Resource_code), pos, new UnityEngine.Vector3(1, 1, 1), 0, false, build.Econdragonid, false, EObject2DKind.kind_dragon, true, "s",false,1,true);
        }
    }

    public void LoadEondragon(EcondragonVo build)
    {
        if (CacheManager.tradeDragonConfigMap.ContainsKey(build.econdragoncode))
        {
            TradeDragonConfig flg = CacheManager.tradeDragonConfigMap[build.econdragoncode];
            int x = (int)build.xy.x;
            int y = (int)build.xy.y;
            int resCode = int.Parse(flg.Resource_code);
        }
        else
        {
            int resCode = 0;
        }
    }

    /// <summary>
    /// Attaches product configs by code; products with unknown codes keep their current Config.
    /// </summary>
    public void UpdateProductVo()
    {
        foreach (int id in CacheManager.SP.worldVo.productMap.Keys)
        {
            ProductVo productVo = CacheManager.SP.worldVo.productMap[id];
            if (CacheManager.productConfigMap.ContainsKey(productVo.Code))
            {
                var pt = CacheManager.productConfigMap[productVo.Code];
                productVo.Config = pt;
            }
        }
    }
    /// <summary>
    /// 生成商品信息
    /// </summary>
    /// <param name="data"></param>
    public void CreateProductVo(JsonData data)
    {
        if (data.IsArray)
        {
            BuildVo buildv = null;
            ProductVo pv = null;
            int id = 0;
            int storecode = 0;
            int buildingcode = 0;
            for (int i = 0; i < data.Count; i++)
            {
                id = int.Parse(data[i]["productid"].ToString());
                if (productMap.ContainsKey(id))
                {
                    continue;
                }
                else
                {
                    pv = ProductVo.Clone(data[i], null);
                    CacheManager.SP.worldVo.productMap[id] = pv;
                }
            }
        }
    }

    public void InitLoadWorldInfo()
    {
        LoadBuilds();
    }

    /// <summary>
    /// Only queues a load of worldEditor.txt (asset type 5) and does not assign mapEidterInfo, so
    /// each call made while it is still null queues another task.
    /// </summary>
    public void LoadMapEditerInfo()
    {
        if (mapEidterInfo == null)
        {
            CAsset asset = new CAsset();
            List<CAsset> assetList = new List<CAsset>();
            asset.name = "worldEditor";
            asset.type = 5;
            asset.source = LoadManager.localAppSourcePathURL + LoadManager.streamingPath + "map/worldEditor.txt";
            assetList.Add(asset);
            LoadManager.SP.RegisterLoadTask(assetList);
        }
    }
    /// <summary>加载建筑</summary>
    public void LoadBuilds()
    {
        UnityEngine.Vector3 pos;
        int x = 0;
        int y = 0;
        BuildVo tempVo = null;
        foreach (int key in buildDataMap.Keys)
        {
            LoadBuild(buildDataMap[key]);
        }

        foreach (int key in InparkingMap.Keys)
        {
            LoadInparking(InparkingMap[key]);
        }
        foreach (int key in OutparkingMap.Keys)
        {
            LoadOutparking(OutparkingMap[key]);
        }
        foreach (int key in ecDragonDataMap.Keys)
        {
            LoadEondragon(ecDragonDataMap[key]);
        }
        TraderManager.SP.RadomProductPrice();
    }

    /// <summary>网格转像素坐标</summary>
    public Vector2 GirdToPix(float x, float y)
    {
        return new Vector2(0, 0)
        {
            x = x * (mapEidterInfo.girdW / 2),
            y = (y - 1) * (mapEidterInfo.girdH / 2)
        };
    }

    /// <summary>
    /// An absent key does nothing. Otherwise the scene object is removed by bulidingid before the
    /// record is dropped and cleared; indexKeys is left as it is.
    /// </summary>
    public void DestroyBuildByKey(int key)
    {
        BuildVo vo = null;
        if (buildDataMap.ContainsKey(key))
        {
            vo = buildDataMap[key];

            CObjectManager.SP.RemoveObject2D(vo.bulidingid);

            buildDataMap.Remove(key);
            vo.Clear();
        }
    }

    /// <summary>
    /// Empties only the deployed dragon, building and NPC maps; stored dragons, parking spots,
    /// products and friends keep their contents.
    /// </summary>
    public void Clear()
    {
        dragonDataMap.Clear();
        buildDataMap.Clear();
        npcDataMap.Clear();
    }


}

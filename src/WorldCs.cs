/// <summary>
/// 文件名：WorldCs.cs 
/// 创建时间:2014.04.17
/// 简要描述：世界场景，地图
/// </summary>
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
//世界场景
public class WorldCs : MonoBehaviour
{
    /// <summary>
    /// The four cloud prefabs are picked at random in RandomStartPoint. Each must carry a
    /// CloudMoveCs component, because the clone is handed straight to its Move call with no null
    /// check.
    /// </summary>
    public GameObject cloud_001_prefab;
    public GameObject cloud_002_prefab;
    public GameObject cloud_003_prefab;
    public GameObject cloud_004_prefab;
    /// <summary>
    /// moveArr and endArr are rebuilt on every OnEnable with 41 entries each and are paired by
    /// index: entry i of moveArr is where a cloud is placed, and entry i of endArr is where it is
    /// sent.
    /// </summary>
    public List<Vector3> moveArr;
    public List<Vector3> endArr;
    /// <summary>
    /// pop holds the TaskPop component of the template taken from the UI map. CreatTaskPop and
    /// CreateEvaluePop both overwrite it and then instantiate copies of it.
    /// </summary>
    TaskPop pop;
    /// <summary>
    /// tempBool keeps InitBattle polling. OnEnable sets it back to true before InitBattleDragon
    /// runs, and InitBattle clears it once every battle dragon has been linked to its scene object.
    /// </summary>
    bool tempBool = true;
    List<TaskPop> taspPop = new List<TaskPop>();
    List<BuildVo> builds = new List<BuildVo>();
    /// <summary>
    /// This is read from the shared world data when the component instance is created. Its girdW
    /// and girdH are the cell sizes used by every GirdToPix conversion in this class.
    /// </summary>
    public MapEidterInfo mapEidterInfo = CacheManager.SP.worldVo.mapEidterInfo;
    /// <summary>
    /// Floating bubbles made by CreateFloatPopForBuilding are kept here so setFloatPopshow can
    /// toggle them as a group; the list is cleared before each rebuild.
    /// </summary>
    List<GameObject> floatPops = new List<GameObject>();
    /// <summary>
    /// Runs on every enable, not only the first one. It prepares the camera and cloud paths, shows
    /// the main UI, and starts the loading, task and guide coroutines. It schedules cloud spawning
    /// and sends the startup requests. OnDisable cancels only the repeating invoke, so each
    /// re-enable starts fresh coroutines alongside any that are still running.
    /// </summary>
    public void OnEnable()
    {
		//设置世界场景的lightmap
        if (GameAppCs.SP != null && GameAppCs.SP.game2d != null)
        {
            GameAppCs.SP.game2d.SetCameraInfo(true);
        }
        moveArr = new List<Vector3>();
        Vector3 temp = Vector3.zero;
        // Start points: for i below 20 they climb the left edge at x = -1 (i = 5 gives (-1, 8,
        // 0)); i = 20 is the origin; above 20 they run along the bottom at y = -1 (i = 25 gives
        // (5, -1, 0)).
        for (int i = 0; i <= 40; i++)
        {
            if (i < 20)
            {
                temp = new Vector3(-1, i + 3, 0);
            }
            else if (i == 20)
            {
                temp = new Vector3(0, 0, 0);
            }
            else
            {
                temp = new Vector3(i - 20, -1, 0);
            }
            moveArr.Add(temp);
        }
        endArr = new List<Vector3>();
        // End points: for i below 20 they run along the top row y = 39 from x = 51 down to 32 (i =
        // 5 gives (46, 39, 0)); i = 20 is (45, 39, 0); above 20 they run down the column x = 55
        // from y = 38 to 19 (i = 25 gives (55, 34, 0)). A cloud from the left edge therefore ends
        // on the top row, and one from the bottom ends on the right column.
        for (int i = 0; i <= 40; i++)
        {
            if (i < 20)
            {
                temp = new Vector3(55 - (i + 4), 39, 0);
            }
            else if (i == 20)
            {
                temp = new Vector3(45, 39, 0);
            }
            else
            {
                temp = new Vector3(55, 39 - (i - 20), 0);
            }
            endArr.Add(temp);
        }
        // This is the same Guidstate test that GuidByLevel uses later in this method. The mask
        // goes up here, before the UI and coroutines start, and GuidByLevel then clears Guidstate.
        if (TaskManager.SP.Guidstate != 0 && !TaskManager.SP.isFromLevelOnTask)
        {
            NewbieGuideManager.Instance.ShowMask();
        }
		//显示主界面UI
        UI_2DManagerCs.SP.ShowUIByName2(MainCs.NAME, true, 1, false);
        // getUICs returns the base UI type, so the result is cast to MainCs to reach setFPS.
        UIBaiscCs temp1 = UI_2DManagerCs.SP.getUICs(MainCs.NAME);
        if (temp1 != null)
        {
            MainCs temp2 = temp1 as MainCs;
            temp2.setFPS(0);
        }
        GameAppCs.SP.StopOrOpenGameCameraMouseEvent(true, 0f);
        GameAppCs.SP.game2d.FindIni();	//表现层对象来加入
        StartCoroutine(LoadScene());
        // The method is found by its name string, so renaming DoInvoke stops the clouds without
        // any compile error. The first cloud comes after 5 seconds and then one every 3 seconds
        // until CancelInvoke runs in OnDisable.
        InvokeRepeating("DoInvoke", 5, 3);
        // This must be reset before InitBattleDragon starts InitBattle, otherwise the polling loop
        // would exit at once after a re-enable.
        tempBool = true;
        DownLoad();
        InitBattleDragon();
		//如果为新手引导，则召唤任务UI
        StartCoroutine(waitTaskdataOk());
        StartCoroutine(waitTaskUI());
        loadSpecial();
		//检测是否满足新手引导阶段
        if (!GameAppCs.SP.Ui2dManager.loadLoginProgress.gameObject.activeSelf)
        {
            GuidTaskNeed();
        }
        else
        {
            GameAppCs.SP.Ui2dManager.loadLoginProgress.SetEventHandler(GuidTaskNeed);
        }
        // The dragon code request is sent only when the loaded level equals
        // SceneManager.WORLD_SCENE.
        if (Application.loadedLevel == SceneManager.WORLD_SCENE)   //世界场景核心表龙清空，打断协议发送获取
        {
            HttpSendManager.SP.getDragonCode(1);
        }
        StartCoroutine(createDragon());
        GuidByLevel();
        HttpSendManager.SP.getRoleExp();
        // The cached resources are released ten seconds after each enable, not right away.
        StartCoroutine(DelSource());
    }
	// 延迟释放大部分由assetbundle加载进来缓存的资源
    IEnumerator DelSource()
    {
        Debug.Log("             执行了释放、worldcs被调用");
        yield return new WaitForSeconds(10);
        LoadManager.SP.DelSourceAfterChangeScene();
    }
    /// <summary>
    /// Polls every 0.1 seconds until FriendManager reports y == 1, then places the trade dragons
    /// once and ends. If y never becomes 1, the coroutine keeps polling.
    /// </summary>
    IEnumerator createDragon() { //放上摆摊的贸易龙

        while (true)
        {
            if (FriendManager.SP.ToworldOrFriend.y == 1)
            {
                createDragonsAndMoney();    //创建摆摊贸易龙
                break;
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
    /// <summary>
    /// Runs only when ToworldOrFriend.x is 1 or 2, and only if all five anchor objects
    /// machine/machine_01_0 to _4 exist. Dragon i is placed at anchor i, so BullymeDragonCodes must
    /// hold no more than five codes. Each code must also be a key of battleDragonConfigMap, or the
    /// lookup throws.
    /// </summary>
    void createDragonsAndMoney()
    {
        if (FriendManager.SP.ToworldOrFriend.x == 1 || FriendManager.SP.ToworldOrFriend.x == 2)
        { //如果是从好朋友回来则创建
            List<Transform> BullymeDragon = new List<Transform>();
            for (int i = 0; i < 5; i++)
            {
                if (GameObject.Find("machine/machine_01_" + i) != null)
                {
                    BullymeDragon.Add(GameObject.Find("machine/machine_01_" + i).transform);
                }
            }
            if (BullymeDragon.Count == 5)
            {
                for (int i = 0; i < CacheManager.SP.worldVo.BullymeDragonCodes.Count; i++)
                {
                    int code = CacheManager.SP.worldVo.BullymeDragonCodes[i];
                    BattleDragonConfig temp = CacheManager.battleDragonConfigMap[code];
                    int nextID = CObjectManager.SP.GetNextID();
                    
                    CObjectManager.SP.CreateObject2D(0, nextID, temp.Resource_code, BullymeDragon[i].position, new Vector3(1, 1, 1), 0, true, 0, true,EObject2DKind.kind_dragon,true,"r",true,1,true);
                }
                // A single occupy bubble is created after the loop, even when the code list is
                // empty.
                BubbleManager.SP.CreateBubbleOccupy(string.Empty);
            }
        }
    }
    /// <summary>
    /// Does nothing inside a friend's home. Otherwise it starts the endless GetData refresh, then
    /// either shows the sign-in reward UI or falls back to the notice UI.
    /// </summary>
    void FriendData()
    {
        //数据回来时候
        if (!CacheManager.SP.isInFriendHome)
        {
            StartCoroutine(GetData());
            //显示气泡
            if (CacheManager.SP.userVo.IsSign != 0 && RewardUI.ShowSignAuto && !TaskManager.SP.NeedGuid)
            {
                UI_2DManagerCs.SP.ShowUIByName2(Shop_DinoItem.NAME, false, 1, false);
                UI_2DManagerCs.SP.ShowUIByName2(popForForma.NAME, false, 1, false);
                UI_2DManagerCs.SP.ShowUIByName2(PageItemCs.NAME, false, 1, false);
                UI_2DManagerCs.SP.ShowUIByName2(RewardItems.NAME, false, 1, false);
                RewardUI.ShowSignFirst = true;
                RewardUI.NeedRefreshData = true;
                UI_2DManagerCs.SP.ShowUIByName2(RewardUI.NAME, true, 2, true);
            }
            else
            {
                ShowGoodsManager.SP.ShowNoticeUICs();
            }
        }
    }
    /// <summary>
    /// The first check comes after one 0.1 second wait, so FriendData runs at the earliest a tenth
    /// of a second after enabling, and it runs once per coroutine.
    /// </summary>
    IEnumerator waitTaskdataOk()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            if (TaskManager.SP.databack)
            {
                FriendData();
                break;
            }

        }
    }
    /// <summary>
    /// Both managers receive the main task code minus 12; for example, task code 15 passes 3.
    /// </summary>
    void IniNewPlayerGuid()
    {
        BuildingManager.SP.LoginInit(CacheManager.SP.taskVo.mainTask.taskcode - 12);
        PlayerFuncManager.SP.LoginInit(CacheManager.SP.taskVo.mainTask.taskcode - 12);
    }
    /// <summary>
    /// Values of 10 or more skip the whole routine, and 10 is written on exit so later enables skip
    /// it too. While the value is between 1 and 9, IniNewPlayerGuid runs on every 0.1 second poll.
    /// Value 1 shows the mask and the task UI, 2 passes popForForma false and shows the task UI,
    /// and 3 just finishes. Values 4 to 9 keep repeating IniNewPlayerGuid, and values of 0 or below
    /// keep waiting.
    /// </summary>
    IEnumerator waitTaskUI()
    {
        if (TaskManager.SP.shouldShowTaskUI < 10)
        {
            while (true)
            {
                if (TaskManager.SP.shouldShowTaskUI > 0 && TaskManager.SP.shouldShowTaskUI < 10)
                {
                    IniNewPlayerGuid();
                }
                if (TaskManager.SP.shouldShowTaskUI == 1)
                {
                    NewbieGuideManager.Instance.ShowMask();
                    StartCoroutine(showTaskLimit());
                    TaskManager.SP.shouldShowTaskUI = 10;
                    break;
                }
                else if (TaskManager.SP.shouldShowTaskUI == 2)
                {
                    UI_2DManagerCs.SP.ShowUIByName2(popForForma.NAME, false, 1, false);
                    StartCoroutine(showTaskLimit());
                    TaskManager.SP.shouldShowTaskUI = 10;
                    break;
                }
                else if (TaskManager.SP.shouldShowTaskUI == 3)
                {
                    TaskManager.SP.shouldShowTaskUI = 10;
                    break;
                }
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
    /// <summary>
    /// Waits in 0.1 second steps until LoginProgress.isLoading is false, then passes false to the
    /// camera mouse event switch and shows TaskUI once.
    /// </summary>
    IEnumerator showTaskLimit()
    {
        while (true)
        {
            if (!LoginProgress.isLoading)
            {
                GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false, 0f);
                UI_2DManagerCs.SP.ShowUIByName2(TaskUI.NAME, true, 2, true);
                break;
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
    /// <summary>
    /// This loop never ends on its own: bubble states 1 and 2 are refreshed at once and then every
    /// 10 seconds. Each FriendData call starts another such loop.
    /// </summary>
    IEnumerator GetData()
    {
        while (true)
        {
            BubbleManager.SP.RefreshState(1, false);
            BubbleManager.SP.RefreshState(2, false);
            yield return new WaitForSeconds(10f);
        }
    }
    /// <summary>
    /// Start runs only once per component lifetime, after the first OnEnable. So the task pop, the
    /// floating bubbles and the evaluation check are not redone on later re-enables.
    /// </summary>
    void Start()
    {
        //拉BOSS和活动那个bar
        CreateRandomPOP();
        CreateFloatPopForBuilding();
        StartCoroutine(GetUserEvalue());
    }
    //创建任务泡泡,随机特定建筑上一个
    public void CreateRandomPOP()
    {
        StartCoroutine(creat());

    }
    /// <summary>
    /// Waits in 0.1 second steps until the main task code is positive, then tries to create the
    /// task pop once.
    /// </summary>
    IEnumerator creat()
    {

        while (true)
        {


            yield return new WaitForSeconds(0.1f);
            if (CacheManager.SP.taskVo.mainTask.taskcode > 0)
            {
                CreatTaskPop();
                break;
            }
        }
    }
    /// <summary>
    /// Task codes from 13 up to 28 get no pop. ShouldCreate works as a one-shot flag: it is cleared
    /// before the search, so a second call does nothing until other code sets it again.
    /// </summary>
    void CreatTaskPop()
    {
        if (CacheManager.SP.taskVo.mainTask.taskcode >= 13 && CacheManager.SP.taskVo.mainTask.taskcode < 29)
        {
            return;
        }
        if (!TaskManager.SP.ShouldCreate)
        {
            return;
        }
        TaskManager.SP.ShouldCreate = false;
        pop = (UI_2DManagerCs.SP.uiMap["TaskPop"].obj as GameObject).GetComponent<TaskPop>() as TaskPop;
        // The template UI is hidden after its component is taken, so only the clone made below
        // shows on the map.
        GameAppCs.SP.Ui2dManager.HidenUIByName2(TaskPop.NAME);
        int builgCount = CacheManager.SP.worldVo.buildDataMap.Count;
        // The loop is only a retry counter, one attempt per building; xy itself is not used. Each
        // attempt picks a random slot of indexKeys from 1 to count - 1, because Range with int
        // arguments excludes the upper bound. The first building found with bRandomTask 0 ends the
        // search.
        foreach (int xy in CacheManager.SP.worldVo.buildDataMap.Keys)
        {
            int i = UnityEngine.Random.Range(1, builgCount);
            int tempkey = CacheManager.SP.worldVo.indexKeys[i];
            BuildVo buildtemp = CacheManager.SP.worldVo.buildDataMap[tempkey];

            if (buildtemp.bRandomTask == 0)
            {
                {
                    // The building is marked before the 5001 check, so it stays marked even when
                    // no pop is made; the break sits inside that check.
                    buildtemp.bRandomTask = 1;
                    if (CacheManager.sourceConfigMap.ContainsKey(5001))
                    {
                        TaskPop temp = Instantiate(pop) as TaskPop;
                        temp.name = "taskPop";
                        temp.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                        BuildConfig config = CacheManager.buildConfigMap[buildtemp.bulidingcode];
                        buildtemp.Config = config;
                        int x = (int)buildtemp.xy.x;
                        int y = (int)buildtemp.xy.y;
                        // The pop is anchored at grid cell (x, y + 8) and shifted 2 units right. A
                        // building at (10, 4), for example, is converted from cell (10, 12).
                        Vector3 pos = MapEidterInfo.GirdToPix(x, y + 8, mapEidterInfo.girdW, mapEidterInfo.girdH);
                        pos.x = pos.x + 2f;

                        temp.transform.position = pos;
                        break;
                    }
                }

            }
        }
    }
    /// <summary>
    /// A value of -1 means the value is not known yet, so it keeps polling every 0.1 seconds. A
    /// value of 0 creates the evaluation pop, and any other value ends without one.
    /// </summary>
    IEnumerator GetUserEvalue()
    {
        while (true)
        {
            if (CacheManager.SP.userVo.HasEvalued != -1)
            {
                if (CacheManager.SP.userVo.HasEvalued == 0)
                {
                    CreateEvaluePop();
                }
                break;
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
    /// <summary>
    /// Uses the same random building search and placement as CreatTaskPop but leaves bRandomTask
    /// unchanged. Because it still only accepts buildings whose flag is 0, it skips a building
    /// already marked for the task pop. The clone gets its own name, taskPopCreateEvalue.
    /// </summary>
    void CreateEvaluePop()//创建FB的评价泡泡
    {
        if (Application.loadedLevelName != "World2DScene") return;
        if (CacheManager.SP.userVo.Battlelevel >= 10)
        {
            //等级低于10级不显示
            pop = (UI_2DManagerCs.SP.uiMap["TaskPop"].obj as GameObject).GetComponent<TaskPop>() as TaskPop;
            GameAppCs.SP.Ui2dManager.HidenUIByName2(TaskPop.NAME);
            int builgCount = CacheManager.SP.worldVo.buildDataMap.Count;
            foreach (int xy in CacheManager.SP.worldVo.buildDataMap.Keys)
            {
                int i = UnityEngine.Random.Range(1, builgCount);
                int tempkey = CacheManager.SP.worldVo.indexKeys[i];
                BuildVo buildtemp = CacheManager.SP.worldVo.buildDataMap[tempkey];

                if (buildtemp.bRandomTask == 0)
                {
                    {
                        if (CacheManager.sourceConfigMap.ContainsKey(5001))
                        {
                            TaskPop temp = Instantiate(pop) as TaskPop;
                            temp.name = "taskPopCreateEvalue";
                            temp.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                            BuildConfig config = CacheManager.buildConfigMap[buildtemp.bulidingcode];
                            buildtemp.Config = config;
                            int x = (int)buildtemp.xy.x;
                            int y = (int)buildtemp.xy.y;
                            Vector3 pos = MapEidterInfo.GirdToPix(x, y + 8, mapEidterInfo.girdW, mapEidterInfo.girdH);
                            pos.x = pos.x + 2f;

                            temp.transform.position = pos;
                            break;
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Outside World2DScene it only removes arrow "2". Otherwise it clones the BubbleMoney template
    /// once for each building whose Config.Type is between 7 and 12 inclusive. Each building's
    /// Config must already be set, or the type test throws.
    /// </summary>
    void CreateFloatPopForBuilding()
    {
        if (Application.loadedLevelName != "World2DScene"){
            FreeArrowManager.GetInstance(GameAppCs.SP).RemoveArrow("2");
            return;
        }
        BubbleMoney clone = (UI_2DManagerCs.SP.uiMap["BubbleMoney"].obj as GameObject).GetComponent<BubbleMoney>() as BubbleMoney;
        GameObject _go = clone.gameObject;

        floatPops.Clear();
        foreach (BuildVo vo in CacheManager.SP.worldVo.buildDataMap.Values)
        {
            int x = (int)vo.xy.x;
            int y = (int)vo.xy.y;
            Vector3 pos = MapEidterInfo.GirdToPix(x, y + 8, mapEidterInfo.girdW, mapEidterInfo.girdH);
            // The bubble sits 1.5 units above the converted grid cell (x, y + 8).
            pos.y += 1.5f;
            if (vo.Config.Type == 10 || vo.Config.Type == 9 || vo.Config.Type == 8 || vo.Config.Type == 7 || vo.Config.Type == 12 || vo.Config.Type == 11)
            {
                GameObject obj = Instantiate(_go) as GameObject;
                obj.AddComponent<FloatPop>();
                obj.name = "floatPop";
                obj.GetComponent<FloatPop>().setType(vo.Config.Type);
                obj.transform.localScale = new Vector3(0.014f, 0.014f, 0.014f);
                obj.GetComponent<FloatPop>().setPositon(pos, vo.Config.Type);
                // The collider on each clone is turned off, so the floating bubbles do not receive
                // clicks.
                obj.GetComponent<BoxCollider>().enabled = false;
                floatPops.Add(obj);
            }
		}

    }
    /// <summary>
    /// Toggles only the bubbles made by the latest CreateFloatPopForBuilding call.
    /// </summary>
    public void setFloatPopshow(bool en)
    {
        foreach (GameObject temp in floatPops)
        {
            temp.SetActive(en);
        }
    }
    /// <summary>
    /// Object rendering and battle dragon creation finish before the one-frame yield. The bubble
    /// refreshes then run only outside a friend's home: state 4 immediately, and state 3 either now
    /// or once the login progress screen raises its event.
    /// </summary>
    IEnumerator LoadScene()
    {
        CObjectManager.SP.InitAndRenderObject2DS();
        TraderManager.SP.CreateBattleDragon();
        yield return 0;
        if (!CacheManager.SP.isInFriendHome)
        {
            Debug.Log("dev:     贸易龙加载完成后，请求一次显示贸易龙状态泡泡的协议");
            BubbleManager.SP.RefreshState(4, true);
            if (GameAppCs.SP.Ui2dManager.loadLoginProgress.gameObject.activeSelf)
            {
                GameAppCs.SP.Ui2dManager.loadLoginProgress.SetEventHandler(RefreshState3);
            }
            else
            {
                RefreshState3();
            }
            // When guide 10 is current, LoginProgress.extraCanHide is set to false.
            if (NewbieGuideManager.Instance.newbieGuideID == 10)
            {
                LoginProgress.extraCanHide = false;
            }
        }
    }
    void RefreshState3()
    {
        BubbleManager.SP.RefreshState(3, true);
    }
    /// <summary>
    /// Skipped entirely during a guide. Otherwise the PVP list is requested when the stored value's
    /// x is 2, or when it is 3 and the war report result is "F". The value is then reset to zero in
    /// either case, so the request is not repeated on the next enable.
    /// </summary>
    void loadSpecial()
    {
        if (!NewbieGuideManager.Instance.isGuide)
        {
            if (FightManager.SP.PvpBattleValue.x == 2 || (FightManager.SP.PvpBattleValue.x == 3 && warReportData.SP.result == "F"))
            {
                HttpSendManager.SP.getPvpList();
            }
            FightManager.SP.PvpBattleValue = new Vector2(0, 0);
        }
    }
    /// <summary>
    /// Maps the pending stage to a guide: 5 starts 12, 7 starts 13, 10 starts 14, 14 starts 15 and
    /// 20 starts 16. Any other nonzero stage starts nothing but is still cleared, so the guide
    /// starts at most once per stage value.
    /// </summary>
    void GuidByLevel()
    {
		//检测是否满足新手引导阶段
        if (TaskManager.SP.Guidstate != 0 && !TaskManager.SP.isFromLevelOnTask)
        {
            switch (TaskManager.SP.Guidstate)
            {
                case 5:
                    NewbieGuideManager.Instance.GuideBegin(12);
                    break;
                case 7:
                    NewbieGuideManager.Instance.GuideBegin(13);
                    break;
                case 10:
                    NewbieGuideManager.Instance.GuideBegin(14);
                    break;
                case 14:
                    NewbieGuideManager.Instance.GuideBegin(15);
                    break;
                case 20:
                    NewbieGuideManager.Instance.GuideBegin(16);
                    break;
            }
            TaskManager.SP.Guidstate = 0;  //在这里 清除Guidstate  因为woldcs本来也是转场放置qualityscene的
        }

    }
    /// <summary>
    /// Runs only during a guide in World2DScene. needOpenDirect is a one-shot flag that opens the
    /// task UI and sets the mask. The branches then set up the current step from newbieGuideID and
    /// stepID: each sets a click number, a touch area at fixed world coordinates and the mask
    /// state. Steps not listed leave the screen as it is.
    /// </summary>
    void GuidTaskNeed()
    {
        if(NewbieGuideManager.Instance.isGuide && Application.loadedLevelName == "World2DScene"){
            if(TaskManager.SP.needOpenDirect){

                TaskManager.SP.needOpenDirect = false;
                UI_2DManagerCs.SP.ShowUIByName2(TaskUI.NAME,true,2,true);
                GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false, 0f);
                TaskManager.SP.NowGuidComplete = true;
                NewbieGuideManager.Instance.ShowMask();
            }
            if (NewbieGuideManager.Instance.newbieGuideID == 8)
            { //第八步
                //右侧拖动pop：InitGuid     
                //左侧拖动pop：MoveGuid --- GuidEnterAssembleScence
                if (NewbieGuideManager.Instance.stepID == 2)
                {
                    // Guide 8, step 2: buildings 13 and 14 are both passed to HideBuilding with
                    // false. Steps 3 and 4 instead target fixed areas with click numbers 8 and 10.
                    NewbieGuideManager.Instance.nowGuide.clickNo = 3;
                    NewbieGuideManager.Instance.SetTouchArea(new Vector3(39.65f, 18.8f,0), new Vector2(194f, 194f), NewbieGuideManager.PostionType.WordPosition, true);
                    NewbieGuideManager.Instance.HideMask();
                    BuildingManager.SP.HideBuilding(13,false);  //死机
                    BuildingManager.SP.HideBuilding(14,false);  //养育室

                }
                else if (NewbieGuideManager.Instance.stepID == 3)
                {
                    BuildingManager.SP.HideBuilding(14,false);
                    Vector3 vector = BuildingManager.SP.GetBuildingFatherPositionByCode(14);

                    NewbieGuideManager.Instance.nowGuide.clickNo = 8;	//养育室
                    NewbieGuideManager.Instance.SetTouchArea(new Vector3(19.8f, 23.4f,0), new Vector2(194f, 194f), NewbieGuideManager.PostionType.WordPosition, true);
                    NewbieGuideManager.Instance.HideMask();
                }
                else if (NewbieGuideManager.Instance.stepID == 4)
                {
                    Vector3 vector = BuildingManager.SP.GetBuildingFatherPositionByCode(15);

                    NewbieGuideManager.Instance.nowGuide.clickNo = 10;	//炼金室
                    NewbieGuideManager.Instance.SetTouchArea(new Vector3(17.25f, 6.84f,0), new Vector2(194f, 194f), NewbieGuideManager.PostionType.WordPosition, true);
                    NewbieGuideManager.Instance.HideMask();
                }
                else if (NewbieGuideManager.Instance.stepID == 5)     //任务列表
                {
                    TaskManager.SP.NowGuidComplete = true;
                    UI_2DManagerCs.SP.ShowUIByName2(TaskUI.NAME, true, 2, true);
                }
            }
            else if (NewbieGuideManager.Instance.newbieGuideID == 9)
            {   //第九步     
                //右侧拖动pop：InitGuid
                //点击返回植物园世界按钮：MoveGuidEnd --- BackWorld()
                if (NewbieGuideManager.Instance.stepID == 2)
                {

                    // stepID is advanced before GuideWorld runs, so the touch area that GuideWorld
                    // sets belongs to the next step.
                    NewbieGuideManager.Instance.stepID++;
                    GuideWorld();
                }

            }
            else if (NewbieGuideManager.Instance.newbieGuideID == 2)
            {  //第二步	  
                if (NewbieGuideManager.Instance.stepID == 2)
                {
                    Vector3 vector = BuildingManager.SP.GetBuildingFatherPositionByCode(10);
                    // The touch area is placed relative to the parent position of building 10,
                    // moved by (-0.45, 1.85), so it follows that building's position instead of a
                    // fixed point.
                    vector += new Vector3(-0.45f,1.85f,0);
                    NewbieGuideManager.Instance.SetTouchArea(vector, new Vector2(180f, 180f), NewbieGuideManager.PostionType.WordPosition, true);
                    NewbieGuideManager.Instance.HideMask();
                }
            }
            else if (NewbieGuideManager.Instance.newbieGuideID == 4)
            {		//第四步
                if (NewbieGuideManager.Instance.stepID == 2)
                {
                    TaskManager.SP.NowGuidComplete = true;
                    BuildingManager.SP.ChangeBuidingToNormal(12, null, null);
                    PlayerFuncManager.SP.ShowBtn(PlayerFuncManager.BtnName.Shop);
                    NewbieGuideManager.Instance.HideMask();
                    UI_2DManagerCs.SP.ShowUIByName2(TaskUI.NAME, true, 2, true);
                }
            }
            else if (NewbieGuideManager.Instance.newbieGuideID == 5)
            {
                if (NewbieGuideManager.Instance.stepID == 1)
                {
                    // Guide 5 jumps straight to step 2 here, before the x-ray change and the touch
                    // area are set; other step values do nothing.
                    NewbieGuideManager.Instance.stepID = 2;
                    BuildingManager.SP.ChangeBuidingToXRay(11, null, null);
                    NewbieGuideManager.Instance.HideMask();
                    NewbieGuideManager.Instance.nowGuide.clickNo = 7;				//死机
                    NewbieGuideManager.Instance.SetTouchArea(new Vector3(28.55f, 17.7f, 0), new Vector2(200f, 200f), NewbieGuideManager.PostionType.WordPosition, true);
                }
                else
                {

                }
            }
            else if (NewbieGuideManager.Instance.newbieGuideID == 6)
            {
                if (NewbieGuideManager.Instance.stepID == 2)
                {
                    // Moves to step 3 before StartArmy. nowGuide must actually be a NewbieGuide_6,
                    // or the as cast yields null and the call throws.
                    NewbieGuideManager.Instance.stepID++;
                    (NewbieGuideManager.Instance.nowGuide as NewbieGuide_6).StartArmy();
                }
                else if (NewbieGuideManager.Instance.stepID == 3)
                {
                    BuildingManager.SP.ChangeBuidingToXRay(8, null, null);
                    NewbieGuideManager.Instance.HideMask();
                    NewbieGuideManager.Instance.nowGuide.clickNo = 13;				//狩猎场
                    NewbieGuideManager.Instance.SetTouchArea(new Vector3(9.56f, 21.84f, 0), new Vector2(200f, 200f), NewbieGuideManager.PostionType.WordPosition, true);
                    // After the hunting ground area is set, stepID is written as 4 directly rather
                    // than incremented.
                    NewbieGuideManager.Instance.stepID = 4;
                }
            }
            else if (NewbieGuideManager.Instance.newbieGuideID == 16)
            {
                if (NewbieGuideManager.Instance.stepID == 2)
                {
                    TaskManager.SP.NowGuidComplete = true;
                    NewbieGuideManager.Instance.HideMask();
                    UI_2DManagerCs.SP.ShowUIByName2(TaskUI.NAME, true, 2, true);
                }
            }
            else if (NewbieGuideManager.Instance.newbieGuideID == 11)
            {
                // Guide 11 has no step check, so any step of it opens the task UI.
                TaskManager.SP.NowGuidComplete = true;
                NewbieGuideManager.Instance.HideMask();
                UI_2DManagerCs.SP.ShowUIByName2(TaskUI.NAME, true, 2, true);
            }
        }
    }

    /// <summary>
    /// The click number 6 is set only for guide 9, but the touch area and HideMask apply to any
    /// guide that calls this.
    /// </summary>
    void GuideWorld()
    {
		//新手引导阶段进行判定，通过传送id进行判断，开始新手引导阶段
        if (NewbieGuideManager.Instance.newbieGuideID == 9)
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 6;						//返回植物园
        }
        NewbieGuideManager.Instance.SetTouchArea(new Vector3(23.8f, 19f, 0), new Vector2(200f, 200f), NewbieGuideManager.PostionType.WordPosition, true);
        NewbieGuideManager.Instance.HideMask();
    }
    /// <summary>
    /// Called by name through InvokeRepeating from OnEnable.
    /// </summary>
    public void DoInvoke()
    {
        RandomStartPoint();
    }
    /// <summary>
    /// Picks a path index from 0 to 40 and a prefab from 0 to 3; System.Random.Next excludes its
    /// upper bound. The third value passed to Move depends on the prefab: 45–49, 40–44, 36–39 or
    /// 33–37. For example, path 25 with prefab 2 starts at (5, -1, 0), is sent to (55, 34, 0) and
    /// gets a value from 36 to 39. It depends on OnEnable having filled both arrays.
    /// </summary>
    void RandomStartPoint()
    {
        System.Random random = new System.Random();
        int i = random.Next(0, 41);
        Vector3 moveV = moveArr[i];
        Vector3 endV = endArr[i];
        i = random.Next(0, 4);
        int temp = 0;
        TweenPosition tempTween = null;
        GameObject tempGame = null;
        if (i == 0)
        {
            tempGame = (GameObject)Instantiate(cloud_001_prefab.gameObject);
            temp = random.Next(45, 50);
        }
        else if (i == 1)
        {
            tempGame = (GameObject)Instantiate(cloud_002_prefab.gameObject);
            temp = random.Next(40, 45);
        }
        else if (i == 2)
        {
            tempGame = (GameObject)Instantiate(cloud_003_prefab.gameObject);
            temp = random.Next(36, 40);
        }
        else if (i == 3)
        {
            tempGame = (GameObject)Instantiate(cloud_004_prefab.gameObject);
            temp = random.Next(33, 38);
        }
        if (tempGame != null)
        {
            tempGame.transform.position = moveV;
            CloudMoveCs cloud = tempGame.GetComponent<CloudMoveCs>();
            cloud.Move(tempGame, endV, temp);



        }
    }
    public void OnMouseUpTemp()
    {
        UI_2DManagerCs.SP.HidenUIByName2(FactoryAccu.NAME);
    }
    /// <summary>
    /// CancelInvoke stops the cloud spawning only; coroutines started by this component are not
    /// affected by it.
    /// </summary>
    void OnDisable()
    {
        delayInvoke();
    }
    void delayInvoke()
    {
        CancelInvoke();
    }
    /// <summary>
    /// Advances both dragon updates in the world data once per frame while the component is
    /// enabled.
    /// </summary>
    void Update()
    {
        CacheManager.SP.worldVo.updateEondragon();
        CacheManager.SP.worldVo.updateDragon();
    }
	//时空果园中boss相关预加载
    void DownLoad()
    {
        if (!TraderManager.SP.isDownLoadEffect)
        {
            string eff1 = CacheManager.sourceConfigMap[2001].ModelCode;
            string eff2 = CacheManager.sourceConfigMap[2003].ModelCode;
            string eff3 = CacheManager.sourceConfigMap[2032].ModelCode;
            if (IsDown(eff1))
            {
                DownLoadSource(eff1);
            }
            if (IsDown(eff2))
            {
                DownLoadSource(eff2);
            }
            if (IsDown(eff3))
            {
                DownLoadSource(eff3);
            }

            TraderManager.SP.isDownLoadEffect = true;
        }
    }
    /// <summary>
    /// Returns true, meaning the asset is needed, whenever the DownLoadEffect list is empty or the
    /// named source is not loaded. It returns false only when that list is non-empty and the source
    /// is already present.
    /// </summary>
    bool IsDown(string _name)
    {
        if (TraderManager.SP.DownLoadEffect.Count == 0)
        {
            return true;
        }
        if (LoadManager.SP.GetSourceByName(_name) == null)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Builds a type 2 asset request unless the key was already checked or the source is loaded.
    /// All three effects take their version from entry 2001. The path is the local source root plus
    /// the streaming path plus "effect/" + name + ".unity3d". Loading starts only when that URL is
    /// not cached with version 1.
    /// </summary>
    void DownLoadSource(string _name)
    {
        if (!LoadManager.SP.CheckedSameAssetByKey(_name) && LoadManager.SP.GetSourceByName(_name) == null)
        {
            CAsset tempAsset = new CAsset();
            tempAsset.type = 2;
            tempAsset.name = _name;
            tempAsset.ver = CacheManager.sourceConfigMap[2001].Ver;
            tempAsset.source = LoadManager.localAppSourcePathURL + LoadManager.streamingPath + "effect/" + _name + ".unity3d";
            if (!Caching.IsVersionCached(tempAsset.source, 1))
            {
                GameAppCs.SP.LoadMethod(tempAsset, false);
            }
        }
    }
    /// <summary>
    /// InitBattle and GetGameObj always start, while GetPark starts only in World2DScene.
    /// </summary>
    public void InitBattleDragon()
    {
        StartCoroutine(InitBattle());
        StartCoroutine(GetGameObj());
        if (Application.loadedLevelName == "World2DScene")
        {
            StartCoroutine(GetPark());
        }
    }
    /// <summary>
    /// Every 0.2 seconds, each park entry in parkIn and parkOut that has a main object is shown or
    /// hidden by its isShow flag, and those entries are counted. The loop ends once the combined
    /// count reaches 16 or tempBool1 is cleared elsewhere. With fewer than 16 objects it keeps
    /// running.
    /// </summary>
    IEnumerator GetPark()
    {
        TraderManager.SP.tempBool1 = true;
        while (TraderManager.SP.tempBool1)
        {
            int i = 0;
            int cout = 16;
            yield return new WaitForSeconds(0.2f);
            foreach (int key in TraderManager.SP.parkIn.Keys)
            {
                if (TraderManager.SP.parkIn[key].cg2d.m_MainObject != null)
                {
                    i++;
                    if (TraderManager.SP.parkIn[key].isShow)
                    {
                        TraderManager.SP.parkIn[key].cg2d.m_MainObject.SetActive(true);
                    }
                    else
                    {
                        TraderManager.SP.parkIn[key].cg2d.m_MainObject.SetActive(false);
                    }
                }
            }
            foreach (int key in TraderManager.SP.parkOut.Keys)
            {
                if (TraderManager.SP.parkOut[key].cg2d.m_MainObject != null)
                {
                    i++;
                    if (TraderManager.SP.parkOut[key].isShow)
                    {
                        TraderManager.SP.parkOut[key].cg2d.m_MainObject.SetActive(true);
                    }
                    else
                    {
                        TraderManager.SP.parkOut[key].cg2d.m_MainObject.SetActive(false);
                    }
                }
            }
            if (i >= cout)
            {
                TraderManager.SP.tempBool1 = false;
            }
        }
    }
    /// <summary>
    /// Every 0.2 seconds, each trade dragon whose 2D object already has a main object gets that
    /// object cached. The loop ends once found entries reach the count read before the wait. An
    /// empty map ends it after the first pass.
    /// </summary>
    IEnumerator GetGameObj()
    {
        TraderManager.SP.tempBool = true;
        while (TraderManager.SP.tempBool)
        {
            int i = 0;
            int cout = TraderManager.SP.dragonDataMap.Count;
            yield return new WaitForSeconds(0.2f);
            foreach (int key in TraderManager.SP.dragonDataMap.Keys)
            {
                if (CObjectManager.SP.GetObject2D(TraderManager.SP.dragonDataMap[key].nextID) != null && CObjectManager.SP.GetObject2D(TraderManager.SP.dragonDataMap[key].nextID).m_MainObject != null)
                {
                    TraderManager.SP.dragonDataMap[key].gameObj = CObjectManager.SP.GetObject2D(TraderManager.SP.dragonDataMap[key].nextID).m_MainObject;
					//  找对象的过程
                    i++;
                }
            }
            if (i >= cout)
            {
                TraderManager.SP.tempBool = false;
            }
        }
    }
    /// <summary>
    /// Every 0.2 seconds the battle dragon map is chosen by scene: TraderManager in World2DScene,
    /// TradeWorldManager in WorldFriendScene. Entries whose game object is already set, or can now
    /// be fetched, are counted. When all are ready, each gets a Skill_Base with its target and is
    /// deactivated and reactivated, which runs its components' OnDisable and OnEnable. An empty map
    /// finishes at once, while any other scene keeps polling.
    /// </summary>
    IEnumerator InitBattle()
    {
        while (tempBool)
        {
            yield return new WaitForSeconds(0.2f);
            if (Application.loadedLevelName == "World2DScene")
            {
                int i = 0;
                foreach (int key in TraderManager.SP.battleDragonMap.Keys)
                {
                    if (TraderManager.SP.battleDragonMap[key].myGameObj == null)
                    {
                        CGameObject2D temp = CObjectManager.SP.GetObject2D(TraderManager.SP.battleDragonMap[key].cGameObjectID);
                        if (temp != null && temp.m_MainObject != null)
                        {
                            TraderManager.SP.battleDragonMap[key].myGameObj = temp.m_MainObject;
							//  完成对象的初始化
                            i++;
                        }
                    }
                    else
                    {
                        i++;
                    }
                }
                if (i == TraderManager.SP.battleDragonMap.Count)
                {
                    // Clearing tempBool before the setup loop makes this the last pass, so
                    // Skill_Base is added only once per run of this coroutine.
                    tempBool = false;
                    foreach (int key in TraderManager.SP.battleDragonMap.Keys)
                    {
                        Skill_Base tempSkill = TraderManager.SP.battleDragonMap[key].myGameObj.AddComponent<Skill_Base>();
                        tempSkill.target = TraderManager.SP.battleDragonMap[key].target;
						//  调技能脚本处理
                        TraderManager.SP.battleDragonMap[key].myGameObj.SetActive(false);
                        TraderManager.SP.battleDragonMap[key].myGameObj.SetActive(true);
                    }
                }
            } else if (Application.loadedLevelName == "WorldFriendScene")
            {
                int i = 0;
                foreach (int key in TradeWorldManager.SP.battleDragonMap.Keys)
                {
                    if (TradeWorldManager.SP.battleDragonMap[key].myGameObj == null)
                    {
                        CGameObject2D temp = CObjectManager.SP.GetObject2D(TradeWorldManager.SP.battleDragonMap[key].cGameObjectID);
                        if (temp != null && temp.m_MainObject != null)
                        {
                            TradeWorldManager.SP.battleDragonMap[key].myGameObj = temp.m_MainObject;
							//  完成对象的初始化
                            i++;
                        }
                    }
                    else
                    {
                        i++;
                    }
                }
                if (i == TradeWorldManager.SP.battleDragonMap.Count)
                {
                    tempBool = false;
                    foreach (int key in TradeWorldManager.SP.battleDragonMap.Keys)
                    {
                        Skill_Base tempSkill = TradeWorldManager.SP.battleDragonMap[key].myGameObj.AddComponent<Skill_Base>();
                        tempSkill.target = TradeWorldManager.SP.battleDragonMap[key].target;
						//  调技能脚本处理
                        TradeWorldManager.SP.battleDragonMap[key].myGameObj.SetActive(false);
                        TradeWorldManager.SP.battleDragonMap[key].myGameObj.SetActive(true);
                    }
                }
            }
        }
    }
}

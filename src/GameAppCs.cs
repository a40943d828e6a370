/*
 * Acts as the game's persistent root object: one instance survives scene loads, chooses the server
 * base address, caches the manager singletons, and runs the coroutines that keep the socket alive,
 * pump socket data, count down timers and post HTTP commands. Start either asks for a server list
 * or, when a region and chat socket are saved in PlayerPrefs, restores them and begins the
 * resource check, whose HTTP replies lead into OnGetVersion and the load manager. Scene changes go
 * through the Goto methods, which queue UI prefabs, call NextScene and rely on OnLoadedLevel to
 * set State afterwards. Asset loading picks a POST request, a bundle path, a cached local file or
 * a versioned download, and passes results to LoadManager.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;
using LitJson;

public class GameAppCs : MonoBehaviour
{
    #region //运维自定义

    /// <summary>
    /// Chosen in the inspector; with AssetBundle every non-POST asset is read straight from its
    /// source, and any other value makes Load consult the distribution config and the local file
    /// cache.
    /// </summary>
    public ResourceLoadType LOAD_TYPE;//资源加载路径类型：流文件/ab包
    public ServerType SERVER_TYPE;
    public PayChannel PAY_CHANNEL;
    /// <summary>
    /// When true, OnGetVersion never shows the forced-update popup, and Post sends isSpecial as 1
    /// instead of 0.
    /// </summary>
    public bool ForceLogin;

    /// <summary>
    /// Sent as the language field of every type 3 asset request built in Load.
    /// </summary>
    public static string GAME_LANGUAGE = "0";

    public GameObject UIContainer;          //UI容器
    public UI_2DManagerCs Ui2dManager = null;
    public Camera CameraFor3D;
    public Camera2DCs game2d;
    public Camera NGUICamera;
    public UICamera uiCamera;
    public Light light;
    public Camera bubbleCamera;
    public Camera protocolCamera;
    public Camera leadCamera;
    public Camera ShipCamera;
    public GameObject EventMaskobj;
    /// <summary>
    /// Overwritten in Awake according to SERVER_TYPE; it prefixes the version check URL and the
    /// config download path, while game commands use serverPath.
    /// </summary>
    [HideInInspector]
    public string serverBeginPath = "http://192.168.1.120:8083";  //服务端IP地址
    /// <summary>
    /// Holds the chosen region URL, set only through SetServerPath.
    /// </summary>
    [HideInInspector]
    public string serverPath = string.Empty;  //服务端IP地址
    [HideInInspector]
    public string serverPathIAP = string.Empty;  //服务端IP地址
    public static string APP_VERSION = "1.1.0";//APP应用程序版本

    [HideInInspector]
    public string registerHttpServicePath = string.Empty;             //HTTP服务监听地址
    [HideInInspector]
    public string gameHttpServicePath = string.Empty;             //HTTP服务监听地址
    [HideInInspector]
    public string gameHttpDownePath = string.Empty;             //HTTP服务监听地址
    [HideInInspector]
    public string gameSourceDownePath = string.Empty;             //HTTP服务监听地址
    [HideInInspector]
    public string ImageServerDownPath = string.Empty;             // 本地语言服务器下载地址
    /// <summary>
    /// Read only through GetLocalizeStr, which joins it in front of language table keys such as
    /// 15337.
    /// </summary>
    private string localizeStr = string.Empty;//保存图片反射时的固定名称
    [HideInInspector]
    public string deviceNumber = string.Empty;  //设备标识
    [HideInInspector]
    public string gameSourcePath = string.Empty;             //游戏资源HTTP服务器下载地址
    [HideInInspector]
    public string gameSocketServicePath = string.Empty;             //Socket服务监听地址
    [HideInInspector]
    public string chatSocketServiceIP = string.Empty;            //聊天Socket服务监听IP
    [HideInInspector]
    public string chatSocketServicePort = string.Empty;          //聊天Socket服务监听端口
    /// <summary>
    /// Set only for commands sent with isClick, so that only the reply to the most recent clicked
    /// command lowers the protocolBack blocker.
    /// </summary>
    private string lastCmd = string.Empty;

    /// <summary>
    /// Filled in Start from the saved region code, name and URL when they exist.
    /// </summary>
    [HideInInspector]
    public LoginServerVo myServer = new LoginServerVo();//玩家当前的服务器

    #endregion

    /// <summary>
    /// Runs before Start; BattleSpeed is written as 1 on every launch, replacing any earlier saved
    /// value.
    /// </summary>
    void Awake()
    {
        //友盟统计初始化
        string umengAppKey = ValtaRenDino.NativePluginManager.GetMetaDataByKey("UMENG_APPKEY");
        string umengChannel = ValtaRenDino.NativePluginManager.GetMetaDataByKey("UMENG_CHANNEL");
        Umeng.Analytics.StartWithAppKeyAndChannelId(umengAppKey, umengChannel);
        Umeng.Analytics.SetLogEnabled(false);

        #region 服务器地址
        // Any ServerType value not listed falls back to the same local network address as
        // LocalNet.
        switch (SERVER_TYPE)
        {
            case ServerType.LocalNet:
                {
                    serverBeginPath = "http://192.168.1.120:8083";
                    break;
                }
            case ServerType.CHN:
                {
                    serverBeginPath = "http://203.0.113.10:8083";
                    break;
                }
            case ServerType.AMAZON:
                {
                    serverBeginPath = "http://game-server.example:8080";
                    break;
                }
            default:
                {
                    serverBeginPath = "http://192.168.1.120:8083";
                    break;
                }
        }
        #endregion

        // The first instance becomes SP and is kept across scene loads; any later copy destroys
        // its whole GameObject, so all code should reach this object through SP.
        if (SP == null)
        {
            SP = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(this.transform.gameObject);
        }
        // Pending local notifications are cancelled at launch as well as on resume.
        CleanNotification();

        Debug.Log(Application.persistentDataPath);
        FontManager.SP.GetNowType();
        // Caps rendering at 30 frames per second; coroutine waits below are in real seconds, not
        // frames.
        Application.targetFrameRate = 30;
        deviceNumber = SystemInfo.deviceUniqueIdentifier;
        Security.PrefetchSocketPolicy("192.168.1.120", 8083);

        //本地存储
        PlayerPrefs.SetInt("BattleSpeed", 1);
    }

    void Start()
    {
        // A sleep timeout of -1 is the NeverSleep value, so the screen stays on while the game
        // runs.
        Screen.sleepTimeout = -1;

        State = EGameState.LoginGame;

        // clear runs before initManager, so the manager properties are still null on first launch
        // and its null checks skip them; only State is reset there.
        GameAppCs.SP.clear();
        isAllCreate = false;
        initManager();

        // Starts the war report countdown if downcount is already above zero.
        StartCoroutine(setTimedown());

        DebugLog.Instance.text1 = Application.systemLanguage.ToString();

        StartCoroutine(GetRandomTask());

        // GetString with an empty default treats a missing SocketPort or SocketIP like an empty
        // one, so any missing piece sends the player to the server list instead.
        if (!PlayerPrefs.HasKey("RegionCode") || PlayerPrefs.GetString("RegionCode") == string.Empty
            || PlayerPrefs.GetString("SocketPort",string.Empty) == string.Empty 
            || PlayerPrefs.GetString("SocketIP",string.Empty) == string.Empty) 
        {
            UI_2DManagerCs.SP.mainLoginServer.GetServerList();
        }
        else 
        { 
            // SetServerPath must run before InitGameCheckResources, because the HTTP requests
            // started there build their URLs from the paths it sets.
            SP.myServer.code = PlayerPrefs.GetString("RegionCode");
            SP.myServer.name = PlayerPrefs.GetString("RegionName");
            SP.myServer.url = PlayerPrefs.GetString("RegionUrl");
            SP.SetServerPath(PlayerPrefs.GetString("RegionUrl"));

            SP.chatSocketServiceIP = PlayerPrefs.GetString("SocketIP");
            SP.chatSocketServicePort = PlayerPrefs.GetString("SocketPort");
            SP.InitGameCheckResources();
        }
        // Starts the ping, reconnect and decode loops, which run for the life of this object.
        CheckNet();
    }


    private void CheckNet() 
    {
        StartCoroutine(CheckUsersSocket());
        StartCoroutine(CheckConnetNet());
        StartCoroutine(DecodeNetData());
    }
    /// <summary>
    /// Starting by name lets the loop be stopped by the same name with StopCoroutine.
    /// </summary>
    public void StartGenarateSystemTalk(SystemMessageModel data)
    {
        StartCoroutine("GenarateSystemTalk",data);
    }

    /// <summary>
    /// Polls every 0.1 s until the socket's first callback arrives, then schedules TryPingServer
    /// after 1 s and every 10 s after; the break ensures the repeat is set up only once.
    /// </summary>
    private IEnumerator CheckUsersSocket() 
    {
        while (true) 
        {
            if (NetManager.FirstCDBack)
            {
                InvokeRepeating("TryPingServer", 1, 10);
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// Pings are skipped, not queued, while the socket is disconnected.
    /// </summary>
    private void TryPingServer() 
    { 
        if(NetManager.IsConnected)
            NetDataSendManager.SP.SendPing();
    }
    /// <summary>
    /// Every 10 s, once the first callback has come back, a dropped socket is closed and
    /// reconnected; before that first callback no reconnect is tried.
    /// </summary>
    private IEnumerator CheckConnetNet() 
    {
        yield return new WaitForSeconds(0.1f);
        while (true)
        {
            if (NetManager.FirstCDBack && !NetManager.clientSocket.Connected)
            {
                NetManager.Close();
                NetManager.ConnectServer();
            }
            yield return new WaitForSeconds(10);
        }
    }
    /// <summary>
    /// Decoding runs every 0.1 s whether or not anything has arrived.
    /// </summary>
    private IEnumerator DecodeNetData() 
    {
        while (true)
        {
            NetManager.decode();
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// The message is shown at once and then repeated while ChatManager keeps run_Coroutine true; a
    /// turnTime of 0 means every 30 s, and for example turnTime 45 repeats every 45 s.
    /// </summary>
    private IEnumerator GenarateSystemTalk(SystemMessageModel data)
    {
        while (ChatManager.SP.run_Coroutine)
        {
            ChatManager.SP.SetSystemTalk(data);
            yield return new WaitForSeconds(data.turnTime==0?30:data.turnTime);
        }
    }

    // 获取资源下载路径
    public void InitGameCheckResources()
    {
        // Shows the small loading indicator and starts the audio download before asking the server
        // for the download path.
        smallLoadCs.SetActive(true);
        AudioManager.DownAudio();

        // Cleared until the server answers, since Load and LoadBackground prefix downloaded file
        // names with this path.
        gameSourceDownePath = string.Empty;

        HttpSendManager.SP.GetServerDownLoadPath();
    }

    public void CheckFileAndVersion()
    {
        Debug.Log("发送校验协议");
        // An empty or missing stored version is replaced by a freshly serialized default CVersion,
        // so the check request always carries a version body.
        string cv = VersionManager.SP.ReadVersion();
        if (cv == null || cv == string.Empty)
        {
            cv = VersionManager.SP.VersionToJson(new CVersion());
        }
        SP.SendHttpMsg(SP.serverBeginPath + "/login/load/checkVersion", "RoleAction.checkVersion", cv);
    }

    /// <summary>
    /// Applies the server's download list to the version manager before the load manager starts, so
    /// loading sees the new list.
    /// </summary>
    public void OnCheckFileAndVersion(JsonData jsonData)
    {
        VersionManager.SP.StringToCversionDownload(jsonData);

        LoadManager.SP.StartLoad();
    }

    /// <summary>
    /// The update popup appears only when the app version string differs from the server's, isForce
    /// is the string "1" and ForceLogin is off; strings are compared for equality, so an older or
    /// newer local version both count as different.
    /// </summary>
    public void OnGetVersion(JsonData jsonData)
    {
        //更新游戏
        if (APP_VERSION != jsonData["result"]["appVersion"].ToString() && jsonData["result"]["isForce"].ToString() == "1" && !ForceLogin)
        {
            string cvgLanguage = SP.GetLocalizeStr();
            // Popup arguments are positional: the text comes from language key 15337 with the
            // localize prefix, the button label is OK, and GetVersion is passed last.
            ArrayList msgParam = new ArrayList();
            msgParam.Add("s");
            msgParam.Add(null);
            msgParam.Add(null);
            msgParam.Add(CacheManager.languageConfigMap[cvgLanguage + "15337"].Desc);
            msgParam.Add("OK");
            msgParam.Add(null);
            msgParam.Add("GetVersion");

            SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, 7, true, msgParam);
        }
        else
        {
            // Without a forced update the loading indicator hides, the login UI opens, the start
            // sound plays and in-app purchase is set up from the recharge config.
            SP.smallLoadCs.SetActive(false);
            UI_2DManagerCs.SP.ShowUIByName(LoginCs.NAME);
            SP.NGUICamera.GetComponent<MyAudioSource>().MyAudio("StartGame");
            DinoRaider_IAP_Manager.GetInstance().InitIAP(CacheManager.rechargeConfigMap);
        }
    }

    /// <summary>
    /// Creates a random task every 1800 s (30 minutes); the first comes only after the first full
    /// wait.
    /// </summary>
    private IEnumerator GetRandomTask()
    {
        while (true)
        {
            yield return new WaitForSeconds(1800);
            TaskManager.SP.CreateRandomTask(false);
        }
    }

    /// <summary>
    /// Restarts the war report countdown from its current value.
    /// </summary>
    public void recallTime()
    {
        StartCoroutine(setTimedown());
    }

    /// <summary>
    /// The decrement comes before the wait: with downcount 3 the value becomes 2 at once, then 1
    /// and 0 one second apart, and the loop ends 3 s after starting.
    /// </summary>
    private IEnumerator setTimedown()
    {
        if (warReportData.SP.downcount > 0)
        {
            while (true)
            {
                warReportData.SP.downcount--;
                yield return new WaitForSeconds(1);
                if (warReportData.SP.downcount == 0)
                {
                    break;
                }
            }
        }
    }

    //体力恢复
    private bool isInUpdatePorweTime;

    /// <summary>
    /// Starts the power regain loop; each call adds another loop running on the same counter.
    /// </summary>
    public void BeginUpdatePowerTime()
    {
        StartCoroutine(UpdatePowerTime());
    }

    /// <summary>
    /// Each second while the explore count is below its maximum, PowerRegain counts down; once it
    /// is 0 the server is asked for the explore count every second until the count reaches maximum
    /// or PowerRegain is set above zero again.
    /// </summary>
    private IEnumerator UpdatePowerTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (CacheManager.SP.userVo.Explorenum < CacheManager.SP.userVo.MaxExploreNum)
            {
                if (CacheManager.SP.userVo.PowerRegain > 0)
                {
                    CacheManager.SP.userVo.PowerRegain--;
                }
                else
                {
                    HttpSendManager.SP.getExploreNum(false);
                }
            }
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Accumulated in FixedUpdate and wrapped back to 0 after 600 s.
    /// </summary>
    private float sleepTime;
    private float sleepMax = 600f;

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so Breath and the sleep timer
    /// advance once per physics step.
    /// </summary>
    void FixedUpdate()
    {
        Breath();
        sleepTime += Time.deltaTime;
        if (sleepTime > sleepMax)
        {
            sleepTime = 0f;
        }
    }


    public void Breath()
    {
        ObjectManager.Breathe();
        // Build index 4 is the only level where fight systems tick; they start only after at least
        // one fight object has its main object, and isAllCreate then stays true until Start sets
        // it back to false.
        if (Application.loadedLevel == 4)
        {
            if (isAllCreate == false)
            {
                if (FightManager.SP.allGameObjs.Exists(p => p.m_MainObject != null) == true)
                {
                    isAllCreate = true;
                }
            }
            else
            {
                SkillManager.Breathe();
                FightManager.Breathe();
                EffectManager.Breathe();
            }
        }
        // The load manager ticks in every level, after the fight systems.
        LoadManager.Breath();
    }

    /// <summary>
    /// Each manager is cleared only if initManager has already cached it.
    /// </summary>
    public void clear()
    {
        State = EGameState.LoginGame;
        if (NetManager != null)
        {
            NetManager.clear();
        }
        if (SceneManager != null)
        {
            SceneManager.clear();
        }

        if (ObjectManager != null)
        {
            ObjectManager.Clear();
        }

        if (AudioManager != null)
        {
            AudioManager.clear();
        }
    }

    /// <summary>
    /// Closes the socket and signs the analytics profile off when this object is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        NetManager.Close();
        Umeng.GA.ProfileSignOff();
    }



    HttpWWWDecodeHandler _httpWWWDecodeHandler;
    /// <summary>
    /// Latched by Breath once fight objects exist; gates the fight, skill and effect ticks.
    /// </summary>
    [HideInInspector]
    public bool isAllCreate;
    [HideInInspector]
    public bool isLoginGame;

    /// <summary>
    /// Must run before Breath, Post and the scene methods, which use these cached references; the
    /// HTTP decode handler is used by every Post reply.
    /// </summary>
    public void initManager()
    {
        _httpWWWDecodeHandler = HttpWWWDecodeHandler.SP;
        CacheManager = global::CacheManager.SP;
        NetManager = global::NetManager.SP;
        SceneManager = global::SceneManager.SP;
        ObjectManager = CObjectManager.SP;
        AudioManager = global::AudioManager.SP;
        FightManager = global::FightManager.SP;
        SkillManager = global::SkillManager.SP;
        EffectManager = global::EffectManager.SP;
        LoadManager = global::LoadManager.SP;
        VersionManager = global::VersionManager.SP;
    }

    #region //切换的Manager

    /// <summary>
    /// Assigned only by the first instance in Awake.
    /// </summary>
    public static GameAppCs SP { get; private set; }

    public NetManager NetManager { get; private set; }
    public SceneManager SceneManager { get; private set; }
    public CObjectManager ObjectManager { get; private set; }
    public AudioManager AudioManager { get; private set; }
    public FightManager FightManager { get; private set; }
    public SkillManager SkillManager { get; private set; }
    public EffectManager EffectManager { get; private set; }
    public VersionManager VersionManager { get; private set; }

    public LoadManager LoadManager { get; private set; }

    public CacheManager CacheManager { get; private set; }

    /// <summary>
    /// Set by clear to LoginGame and by AfterScene from the scene key.
    /// </summary>
    public EGameState State { get; set; }

    public void setGameHttpDownePath(string str)
    {
    }

    /// <summary>
    /// Both register and game commands go to the same gateway, for example a region URL U gives
    /// U/gateway.do; the config download path uses serverBeginPath, not the region URL.
    /// </summary>
    public void SetServerPath(string _path)
    {
        serverPath = _path;
        registerHttpServicePath = serverPath + "/gateway.do";//注册HTTP服务地址
        gameHttpServicePath = serverPath + "/gateway.do";//游戏HTTP服务地址
        gameHttpDownePath = serverBeginPath + "/login/load/configDownload?fileName=";
    }

    //点击锁屏事件
    public void StopOrOpenGameCameraMouseEvent(bool state, float delay = 0)
    {
        // A true state unlocks camera movement and false locks it, after the given delay.
        game2d.SetCameraMove(state, delay);
        if (state == true)
        {
            Debug.Log("********屏未锁");
        }
        else
        {
            Debug.Log("********屏锁成功");
        }
    }

    //鼠标事件图层变化
    public void ChangeUICameraMouseEvent(int layer)
    {
        // Layer 20 gets the fixed mask 3072; any other layer gets its own bit plus 4096, because
        // the shift binds tighter than the OR, so layer 8 gives 256 | 4096 = 4352.
        if (layer == 20)
        {
            uiCamera.eventReceiverMask = 3072;
        }
        else
        {
            uiCamera.eventReceiverMask = 1 << layer|4096;
        }

    }

    public BaiscScene LoadScene { get; private set; }

    //获取本地化语言的前缀
    public string GetLocalizeStr()
    {
        // Null is turned into an empty string, so callers can always concatenate the result with a
        // key.
        if (localizeStr == null || localizeStr == string.Empty)
        {
            localizeStr = string.Empty;
        }
        return localizeStr;
    }
    #endregion


    #region //切换界面

    /// <summary>
    /// The loading scene is looked up once and reused; BeforeScene must run before the loading UI
    /// shows, because it hides and clears all current windows.
    /// </summary>
    public void NextScene(int key)
    {
        if (LoadScene == null)
        {
            LoadScene = SceneManager.GetScene(global::SceneManager.LOADING_SCENE);
        }
        BeforeScene(key);
        Ui2dManager.ShowUIByName(LoadScene.getUINames()[0]);

    }

    #endregion

    #region  //切换场景的预处理

    /**
    * @brief 切换场景前处理函数
    * 
    * @param key 跳转场景
    * 
    * @return 无
    * 
    * @details 切换场景前的预处理ji,包括：1、卸载不必要资源并进行垃圾回收 2、卸载不必要界面
    * 
    **********************************************************/
    private void BeforeScene(int key)
    {
        //卸载界面
        Ui2dManager.HideAllUIWindows(true);
        // The UI manager is cleared after hiding, so the loading window is opened into an empty
        // manager.
        Ui2dManager.clear();

        LoadManager.GCOfTiming();
        // NowScene switches to the target here, before loading, so AfterScene later reads the
        // destination key from it.
        SceneManager.NowScene = SceneManager.GetScene(key);

        if (NewbieGuideManager.Instance.isGuide)
        {
            NewbieGuideDescriptionManager.SP.HideDesc();
        }

        BuildingManager.SP.ResetShowedCount();
    }

    /**
    * @brief 切换场景后处理函数
    * 
    * @param key 跳转场景
    * 
    * @return 无
    * 
    * @details 切换场景后的预处理包括：1、界面调整
    * 
    **********************************************************/
    private void AfterScene()
    {
        // Keys 0 and 1 map to LoginGame, 2 and 10 to InWorld, 3 to InMap, 4 to InFight and 6 to
        // InFormation; any other key leaves State as it was.
        int key = SceneManager.NowScene.GetKey();
        if (key == 0) { State = EGameState.LoginGame; }
        else if (key == 1) { State = EGameState.LoginGame; }
        else if (key == 2 || key == 10) { State = EGameState.InWorld; }
        else if (key == 3) { State = EGameState.InMap; }
        else if (key == 4) { State = EGameState.InFight; }
        else if (key == 6) { State = EGameState.InFormation; }

        // Normal windows are reshown and the second window group hidden once the new scene is in
        // place.
        Ui2dManager.HideAllUIWindows(false);
        Ui2dManager.HideAllUIWindows2(true);
    }

    /// <summary>
    /// Called after a level finishes loading to run AfterScene.
    /// </summary>
    public void OnLoadedLevel()
    {
        AfterScene();
    }

    #endregion



    #region //相机移动

    //开始寻路
    public void AsynSearchPath(int id, Vector3 target)
    {
        // Only monsters, characters and NPCs are pathed, since only these types are cast to
        // CCharacter.
        CGameObject@base = SP.ObjectManager.GetObject(id);
        if ((@base.ObjectType == EObjectType.eOT_Monster) ||
            (@base.ObjectType == EObjectType.eOT_Character) || (@base.ObjectType == EObjectType.eOT_Npc))
        {
            StartCoroutine(TrySearch(@base as CCharacter,target));
        }
    }

    //尝试寻路
    protected IEnumerator TrySearch(CCharacter ch, Vector3 vec)
    {
        // The search starts from Vector3.zero to the target, and startCallTest runs one frame
        // later.
        ch.SynSearchPath(Vector3.zero, vec);
        yield return 1;
        startCallTest();
    }

    public void startCallTest()
    {
    }

    void reCallTest()
    {
    }

    #endregion



    #region //网络通讯
    /// <summary>
    /// With isClick the input blocker is raised and cmd becomes lastCmd; without it the request
    /// runs silently and its reply never lowers the blocker.
    /// </summary>
    public void SendHttpMsg(string path, string cmd, string msg, bool isClick = true, bool isbuy = false, string errorMsg = "")
    {
        if (isClick == true)
        {
            if (protocolBack.activeSelf == false)
            {
                protocolBack.SetActive(true);
            }
            lastCmd = cmd;
        }
        StartCoroutine(Post(path, cmd, msg, isbuy, errorMsg));
    }

    public GameObject protocolBack;
    public GameObject protocolBackSprite;
    public GameObject smallLoadCs;
    public ShowInfoUICs showInfo;
    public GameObject leadObj;
    [HideInInspector]
    public bool isChargingOrFirstLoading = false;
    private string text = string.Empty;

    /// <summary>
    /// isBuy sends only the value field; every other request also carries device id, action,
    /// method, user code, token and the isSpecial flag.
    /// </summary>
    private IEnumerator Post(string path, string cmd, string msg, bool isBuy = false, string errorMsg = "")
    {
        Debug.Log(path + "发送命令-" + cmd + ",内容:" + msg + "【用户code】" + CacheManager.SP.userVo.ucode);
        text = "发送命令-" + cmd + ",内容:" + msg;
        WWWForm form = new WWWForm();
        if (!isBuy)
        {
            // cmd must hold a dot: "RoleAction.checkVersion" gives action RoleAction and method
            // checkVersion, extra segments are ignored, and a cmd without a dot throws when
            // strs[1] is read.
            string[] strs = cmd.Split(".".ToCharArray());
            form.AddField("phyid", deviceNumber);
            form.AddField("action", strs[0]);
            form.AddField("method", strs[1]);
            form.AddField("ucode", CacheManager.SP.userVo.ucode);
            form.AddField("token", CacheManager.SP.userVo.userToken);
            form.AddField("isSpecial",ForceLogin?1:0);
        }
        form.AddField("value", msg);
        WWW www = new WWW(path, form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("接收错误-" + www.error.Length + "....content:" + www.error + " cmd : " + cmd);
            // A supplied errorMsg is shown in a message box and the blocker is lowered even during
            // charging, with the charging flag cleared.
            if (errorMsg != string.Empty)
            {
                Debug.Log("原始错误：" + www.error);
                UI_2DManagerCs.SP.MsgBox(errorMsg, true, true);

                //充值失败了，将阻挡关闭！
                if (SP.protocolBack.activeSelf == true)
                {
                    SP.protocolBack.SetActive(false);
                }
                //充值失败界面关闭
                SP.isChargingOrFirstLoading = false;
            }
            else
            {
                // Without an errorMsg the newbie guide lead is hidden if a guide is running.
                string cvgLanguage = SP.GetLocalizeStr();
                string cgv = "Disconnected with the server";
                if (NewbieGuideManager.Instance.isGuide)
                {
                    NewbieGuideManager.Instance.HideLead();
                }
                if (CacheManager.languageConfigMap.ContainsKey("5357"))
                {
                    cgv = CacheManager.languageConfigMap[cvgLanguage + "5357"].Desc;
                }
            }
            // The blocker is lowered on any error unless charging or first loading keeps it up.
            if (protocolBack.activeSelf == true)
            {
                if (isChargingOrFirstLoading == false) { protocolBack.SetActive(false); }
            }
        }
        else
        {
            Debug.Log("接收命令-" + cmd + ",内容:" + www.text);
            // A reply for an older command leaves the blocker up, since only the reply matching
            // lastCmd may lower it.
            if (cmd == lastCmd && protocolBack.activeSelf == true)
            {
                if (isChargingOrFirstLoading == false) { protocolBack.SetActive(false); }
            }
            text = "接收命令-" + cmd + ",内容:" + www.text;
            // The reply must be a JSON array whose first element is the handler key and whose
            // second is the payload given to the decode handler.
            JsonData backData = JsonMapper.ToObject(www.text);
            _httpWWWDecodeHandler.Decode(backData[0].ToString(), backData[1]);
            if (www != null && www.assetBundle != null) www.assetBundle.Unload(true);//资源回收
        }
    }

    #endregion

    /// <summary>
    /// Queued assets are marked isWhile, so Load reports them directly to LoadManager instead of
    /// through SaveFile.
    /// </summary>
    public void LoadMethod(CAsset asset, bool isFromQueue = false)
    {
        if (isFromQueue == true) { asset.isWhile = true;}
        StartCoroutine(Load(asset));
    }

    /// <summary>
    /// Any load clears isLoadBackground, so a background download chain stops after the file it is
    /// fetching now.
    /// </summary>
    private IEnumerator Load(CAsset asset)
    {
        if (asset.name == "PackageCs_New")
        {
            Debug.Log(1);
        }
        SP.isLoadBackground = false;

        bool isDownLoad = false;
        string localFilePath = string.Empty;

        // temp is the local config entry for this model name and dsc the server entry with the
        // same Id; no local entry leaves both null and means no cache check.
        DistributionSourceConfig temp = CacheManager.localDistributionSourceConfig.Where(p => p.ModelName == asset.name).FirstOrDefault();
        DistributionSourceConfig dsc = null;
        if (temp != null)
        {
            dsc = CacheManager.distributionSourceConfigMap[temp.Id];
        }
        WWW www;

        // Type 3 assets are POSTed to their source with version, name, language and user code.
        if (asset.type == 3)
        {
            WWWForm form = new WWWForm();
            form.AddField("version", asset.ver);
            form.AddField("name", asset.name);
            form.AddField("language", GAME_LANGUAGE);
            form.AddField("ucode", CacheManager.SP.userVo.ucode);
            Debug.Log("url:" + asset.source + "data:" + asset.name);
            DebugLog.Instance.text4 = "url:" + asset.source + "data:" + asset.name;
            www = new WWW(asset.source, form);
        }
        else
        {
            // The AssetBundle load type reads from the source with no version check and no local
            // save.
            if (LOAD_TYPE == ResourceLoadType.AssetBundle)    //流文件
            {
                www = new WWW(asset.source);
            }
            else
            {
                //没有配置文件，采用协议下发的方式进行资源加载
                if (temp == null)
                {
                    // Without a local config entry the asset streams from its source and is not
                    // saved.
                    isDownLoad = false;
                    DebugLog.Instance.text1 = "stream下载===" + asset.name + ",路径=" + asset.source;
                    www = new WWW(asset.source);                    
                }
                else //先验证本地是否存在资源，如果资源文件不存在或者不正确则进行重新下载
                {
                    // The cached copy lives at persistentDataPath/ModelName.unity3d; a version
                    // mismatch or a missing file triggers a download of gameSourceDownePath plus
                    // name_version.unity3d, for example model Hero at version 3 fetches
                    // Hero_3.unity3d.
                    localFilePath = Application.persistentDataPath + "/" + temp.ModelName + ".unity3d";
                    if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        if (!temp.IOSVersion.Equals(dsc.IOSVersion))
                        {
                            isDownLoad = true;
                            www = new WWW(SP.gameSourceDownePath + temp.ModelName + "_" + dsc.IOSVersion + ".unity3d");
                        }
                        else
                        {
                            if (FileManager.Exist(localFilePath))
                            {
                                www = new WWW("file:///" + localFilePath);
                            }
                            else
                            {
                                isDownLoad = true;
                                www = new WWW(SP.gameSourceDownePath + temp.ModelName + "_" + dsc.IOSVersion + ".unity3d");
                            }
                        }
                    }
                    else
                    {
                        // Every non-iPhone platform uses the Android version fields.
                        if (!temp.AndroidVersion.Equals(dsc.AndroidVersion))
                        {
                            isDownLoad = true;
                            www = new WWW(SP.gameSourceDownePath + temp.ModelName + "_" + dsc.AndroidVersion + ".unity3d");
                        }
                        else
                        {
                            if (FileManager.Exist(localFilePath))
                            {
                                www = new WWW("file:///" + localFilePath);
                            }
                            else
                            {
                                isDownLoad = true;
                                www = new WWW(SP.gameSourceDownePath + temp.ModelName + "_" + dsc.AndroidVersion + ".unity3d");
                            }
                        }
                    }
                }
            }
        }
        asset.www = www;
        yield return www;
        // On error, queued assets report null to LoadManager so the queue can move on; non-queued
        // assets report nothing.
        if (www.error != null)
        {
            Debug.LogError(www.error + "," + asset.source);
            if (asset.isWhile) LoadManager.SP.SaveLoadFile(null);
        }
        else if (www.isDone == true)
        {
            //如果通过配置文件下载资源，则将资源下载到本地，并将资源版本信息记录
            if (isDownLoad)
            {
                // Downloaded bytes are written to the cache and the server entry recorded, so the
                // next load sees matching versions and reads the local file.
                byte[] model = (byte[])asset.www.bytes;
                int length = model.Length;
                FileManager.CreateModelFile(Application.persistentDataPath, temp.ModelName + ".unity3d", model, length);
                FileManager.UpdateDistributionSourceConfigXml(Application.persistentDataPath, dsc);
            }

            // Non-queued assets pass through SaveFile, which may also start background downloads;
            // queued ones are marked finished and handed over directly.
            if (asset.isWhile == false)
            {
                SaveFile(asset);
            }
            else
            {
                asset.isLoadFinished = true;
                LoadManager.SP.SaveLoadFile(asset);    
            }
        }
    }

    private void SaveFile(CAsset asset)
    {
        StartCoroutine(SaveFileFunction(asset));
    }

    /**
 * @brief 加载资源
 * 
 * @return 无
 * 
 * @details 从网络或者从缓存中加载资源加加载资源(无等待加载)
 * 
 **********************************************************/
    private IEnumerator SaveFileFunction(CAsset asset)
    {
        // The asset is handed over first, and one frame later the background downloader is started
        // if it has work.
        LoadManager.SP.SaveLoadFile(asset);
        yield return 1;
        if (asset.isWhile == true) { asset.isLoadFinished = true; }
        if(LoadBackgroundManager.SP.IsNeedLoadBackground())
        {
            Debug.Log("---------------开始后台下载资源（isWhile = false）----------------");
            LoadBackgroundManager.SP.BeginLoadBackground();
        }
    }

    /// <summary>
    /// 开始加载后台资源
    /// </summary>
    public void StartLoadBacdkground(string _name)
    {
        // Starts one background file download; the chain continues only through
        // BeginLoadBackground.
        StartCoroutine(LoadBackground(_name));
    }

    /// <summary>
    /// Downloads only when the cached file is missing; with the file present www stays null, the
    /// yield just waits a frame, and nothing is written.
    /// </summary>
    private IEnumerator LoadBackground(string _name)
    {
        WWW www = null;
        string localFilePath = string.Empty;
        string _ver = "0";

        // The version comes from the server config by model name and stays "0" when no entry
        // matches.
        DistributionSourceConfig temp = CacheManager.distributionSourceConfigMap.Values.Where(p => p.ModelName == _name).FirstOrDefault();

        localFilePath = Application.persistentDataPath + "/" + _name + ".unity3d";
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!FileManager.Exist(localFilePath))
            {
                if (temp != null)
                {
                    _ver = temp.IOSVersion;
                }
                www = new WWW(SP.gameSourceDownePath + _name + "_" + _ver + ".unity3d");
            }
        }
        else
        {
            if (!FileManager.Exist(localFilePath))
            {
                if (temp != null)
                {
                    _ver = temp.AndroidVersion;
                }
                www = new WWW(SP.gameSourceDownePath + _name + "_" + _ver + ".unity3d");
            }
        }

        yield return www;
        if (www != null && www.error == null && www.isDone == true)
        {
            byte[] model = (byte[])www.bytes;
            int length = model.Length;
            FileManager.CreateModelFile(Application.persistentDataPath, _name + ".unity3d", model, length);
        }
        // Another foreground load clears isLoadBackground, which ends the chain here instead of
        // requesting the next file.
        if (SP.isLoadBackground == true) 
        {
            LoadBackgroundManager.SP.BeginLoadBackground();
            Debug.Log("---------------继续后台下载资源----------------");
        }
        else
        {
            Debug.Log("---------------断开后台下载----------------");
        }
    }

    /// <summary>
    /// Each flag keeps its polling loop alive until the target object appears.
    /// </summary>
    bool tempBool1 = true;
    bool tempBool2 = true;
    //拖动龙
    public void GetMoveDino()
    {
        // Restarts the polling flag so a new drag search can run after an earlier one finished.
        tempBool1 = true;
        StartCoroutine(DoGetMoveDino());
    }
    /// <summary>
    /// Polls every 0.1 s until the 2D object for MoveDinoID has its main object, then attaches the
    /// drag behaviour once and stops.
    /// </summary>
    private IEnumerator DoGetMoveDino()
    {
        while (tempBool1)
        {
            yield return new WaitForSeconds(0.1f);
            if (CObjectManager.SP.GetObject2D(TraderManager.SP.MoveDinoID) != null)
            {
                GameObject tempObj = CObjectManager.SP.GetObject2D(TraderManager.SP.MoveDinoID).m_MainObject;
                if (tempObj != null)
                {
                    Transform[] tempTrans = tempObj.GetComponentsInChildren<Transform>();

                    GameObject tempObj2 = null;

                    // If several children have a SphereCollider, the last one found receives the
                    // layer component.
                    for (int i = 0; i < tempTrans.Length; i++)
                    {
                        SphereCollider tempCollider = tempTrans[i].GetComponent<SphereCollider>();
                        if (tempCollider != null)
                        {
                            tempObj2 = tempTrans[i].gameObject;
                        }
                    }

                    // The drag component carries dragonid, not MoveDinoID, as its id.
                    tempObj.AddComponent<TradeDinoMove>();
                    tempObj.GetComponent<TradeDinoMove>().myID = TraderManager.SP.dragonid;

                    tempObj2.AddComponent<TradeDinoLayer>();
                    tempObj2.GetComponent<SphereCollider>().enabled = false;
                    tempObj2.GetComponent<TradeDinoLayer>().BeginChange();

                    tempBool1 = false;
                }
            }
        }
    }

    //交易界面点击龙显示
    public void GetTradeDino(int _id)
    {
        // Restarts the polling flag for a new lookup.
        tempBool2 = true;
        StartCoroutine(DoGetTradeDino(_id));
    }
    /// <summary>
    /// Once the object with this id exists, every dragon entry whose nextID matches receives its
    /// main object.
    /// </summary>
    private IEnumerator DoGetTradeDino(int _id)
    {
        while (tempBool2)
        {
            yield return new WaitForSeconds(0.1f);
            if (CObjectManager.SP.GetObject2D(_id) != null && CObjectManager.SP.GetObject2D(_id).m_MainObject != null)
            {
                foreach (int item in TraderManager.SP.dragonDataMap.Keys)
                {
                    if (TraderManager.SP.dragonDataMap[item].nextID == _id)
                    {
                        TraderManager.SP.dragonDataMap[item].gameObj = CObjectManager.SP.GetObject2D(_id).m_MainObject;
                    }
                }
                tempBool2 = false;
            }
        }
    }

    //设置建筑物状态
    public void BuidFactroyTm(float tm, BuildVo vo, CGameObject2D obj)
    {
        // Only one building is held: a later call before the delay ends replaces obj and vo, and
        // each pending Invoke then uses the latest pair.
        this.obj = obj;
        this.vo = vo;
        Invoke("delayInvoke", tm);
    }

    private CGameObject2D obj;
    private BuildVo vo;
    /// <summary>
    /// Compared with zero in GotoWorld to decide whether bubble resources are reloaded.
    /// </summary>
    [HideInInspector]
    public int bubbleLoadCount;
    /// <summary>
    /// Loads a local image file into the given texture.
    /// </summary>
    public void GetlocalDirect(string path,UITexture tempTexture)
    {
        StartCoroutine(GetLocalImage(path, tempTexture));
    }
    private IEnumerator GetLocalImage(string path, UITexture tempTexture)
    {
        WWW www = new WWW("file:///" + path);
        yield return www;
        tempTexture.mainTexture = www.texture;
    }

    /// <summary>
    /// Does nothing if the stored object is null.
    /// </summary>
    private void delayInvoke()
    {
        if (obj != null)
        {
            obj.State = true;
            // The model is chosen by the building's current build state index in its resource code
            // list and placed at the grid cell's pixel position at scale 1.
            SourceConfig sc = CacheManager.sourceConfigMap[vo.Config.Resource_code[vo.bulidstate]];
            Vector2 vec = CacheManager.SP.worldVo.GirdToPix(vo.xy.x, vo.xy.y);
            obj.ReBuildRender(sc.ModelCode, new Vector3(vec.x, vec.y, 0), new Vector3(1, 1, 1));
        }
    }

    //延时清理soucre
    public void deleteSoucreFunction(CAsset asset, bool bol)
    {
        // Clears the asset after a 10 s delay.
        StartCoroutine(deleteSoucre(asset, bol));
    }

    /// <summary>
    /// After 10 s the asset is cleared with the given flag.
    /// </summary>
    private IEnumerator deleteSoucre(CAsset asset, bool bol)
    {
        yield return new WaitForSeconds(10f);
        asset.Clear2(bol);
    }

    //延时执行
    public void InitCGameObjectFunction(CGameObject2D cg2d)
    {
        // Runs object initialisation inside a coroutine.
        StartCoroutine(InitCGameObject(cg2d));
    }

    /// <summary>
    /// Initialisation runs as soon as the coroutine starts; the yield only ends it one frame later.
    /// </summary>
    private IEnumerator InitCGameObject(CGameObject2D cg2d)
    {
        ObjectManager.InitCGameObject(cg2d);
        yield return 1;
    }

    //延时特效创建
    public void InitEffectFunction(string name, BassEffect eff)
    {
        StartCoroutine(InitEffect(name, eff));
    }
    /// <summary>
    /// The effect is created at once; the yield only ends the coroutine a frame later.
    /// </summary>
    private IEnumerator InitEffect(string name, BassEffect eff)
    {
        eff.CreateEffectObject(name);
        yield return 1;
    }

    //聊天冷却
    public void ChatCooling()
    {
        // Starts the 5 s chat cooldown.
        StartCoroutine(ChatCoolingMethod());
    }
    /// <summary>
    /// After 5 s chatting is allowed again, and the chat UI is told only if it is currently loaded.
    /// </summary>
    private IEnumerator ChatCoolingMethod()
    {
        yield return new WaitForSeconds(5f);
        ChatManager.SP.canCaht = true;
        if (Ui2dManager.getUICs(ChatUI.NAME) != null)
        {
            (Ui2dManager.getUICs(ChatUI.NAME) as ChatUI).CanChat();
        }
    }

    #region
    //跳转世界
    public void GotoWorld(string ucode)
    {
        // Unlike the other Goto methods, this one does not check LoginProgress.isLoading.
        UI_2DManagerCs.SP.Clear_UIATLAS();
        SP.NextScene((int)SceneManager.WORLD_SCENE);

        // Bubble resources are reloaded only if bubbles were loaded before.
        if(bubbleLoadCount > 0)
        {
            BubbleManager.SP.LoadResource(true);
        }

        // World info and the progress bar start only for the player's own world.
        if (ucode == CacheManager.SP.userVo.ucode)
        {
            HttpSendManager.SP.GetOnlineRewardMessage();
            CacheManager.SP.worldVo.InitLoadWorldInfo();
            SP.Ui2dManager.loadLoginProgress.StartLoad(true, 1);
        }
    }

    //跳转DNA
    public void GotoDNA()
    {
        // Goto methods are ignored while a load is in progress; UI prefabs are queued with
        // AddProgressLoad before NextScene, and StartLoad runs last.
        if (LoginProgress.isLoading == false)
        {
            UI_2DManagerCs.SP.Clear_UIATLAS();
            SP.Ui2dManager.AddProgressLoad(popForForma.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(DinoPop.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(DnaDinosSubItemCs.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(DNABook.NAME, 0, null);
            DnaCache.SP.createDragon();
            SP.NextScene((int)SceneManager.DNA_SCENE);
            SP.Ui2dManager.loadLoginProgress.StartLoad(true, 1);
        }
    }

    //跳转Army 竞技场界面
    public void GotoArmy()
    {
        // Queues the arena UI prefabs, then changes scene and starts the progress bar.
        if (LoginProgress.isLoading == false)
        {
            UI_2DManagerCs.SP.Clear_UIATLAS();
            SP.Ui2dManager.AddProgressLoad(PageItemCs.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(ArmyCs.NAME, 0, null);
            SP.NextScene((int)SceneManager.ARMY);
            SP.Ui2dManager.loadLoginProgress.StartLoad(true, 1);
        }
    }

    //跳转阵型
    public void GotoFormation()
    {
        if (LoginProgress.isLoading == false)
        {
            UI_2DManagerCs.SP.Clear_UIATLAS();
            SP.Ui2dManager.AddProgressLoad(FormationUICs.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(popForForma.NAME, 0, null);
            SP.NextScene((int)SceneManager.FORMATION_SCENE);
            SP.Ui2dManager.loadLoginProgress.StartLoad(true, 1);
        }
    }

    //跳转图鉴
    public void GotoMap()
    {
        if (LoginProgress.isLoading == false)
        {
            UI_2DManagerCs.SP.Clear_UIATLAS();
            SP.Ui2dManager.AddProgressLoad(MapUICs.NAME, 0, null);
            SP.NextScene((int)SceneManager.MAP_SCENE);
            SP.Ui2dManager.loadLoginProgress.StartLoad(true, 1);
        }
    }

    //跳转天赋
    public void GotoTalent()
    {
        if (LoginProgress.isLoading == false)
        {
            UI_2DManagerCs.SP.Clear_UIATLAS();
            SP.Ui2dManager.AddProgressLoad(geniusTree.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(popForForma.NAME, 0, null);
            SP.NextScene((int)SceneManager.TALENT);
            SP.Ui2dManager.loadLoginProgress.StartLoad(true, 1);
        }
    }

    //跳转太空装备
    public void GotoEquip()
    {
        if (LoginProgress.isLoading == false)
        {
            UI_2DManagerCs.SP.Clear_UIATLAS();
            SP.Ui2dManager.AddProgressLoad(popForForma.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(PageItemCs.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(EquipPop.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(EquipBuy.NAME, 0, null);
            SP.NextScene((int)SceneManager.EQUIPMENT);
            SP.Ui2dManager.loadLoginProgress.StartLoad(true, 1);
        }
    }

    //跳转战斗
    public void GotoBattle()
    {
        // Unlike most Goto methods, this one keeps the current UI atlases.
        if (LoginProgress.isLoading == false)
        {
            //虽然是炼狱试炼的，但是大体完全一致
            SP.Ui2dManager.AddProgressLoad(BattleUICs.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(BattleControlUICs.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(HeadCs.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(PopNumCs.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(PopSkillNameCs.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(SkillTitleCs.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(PageItemCs.NAME, 0, null);
            SP.NextScene((int)SceneManager.FIGHT_SCENE);
            SP.Ui2dManager.loadLoginProgress.StartLoad(true, 1);
        }
    }

    //跳转好友家园
    public void GotoFriendHome(string _friendUcode, string _friendName)
    {
        // The friend's name and role request are set before the scene changes, so the friend's
        // data is asked for before the new scene loads.
        if (LoginProgress.isLoading == false)
        {
            UI_2DManagerCs.SP.Clear_UIATLAS();
            ChatManager.SP.talkName = _friendName;
            ChatManager.SP.SendGetRoleMessage(2, false);
            SP.NextScene((int)SceneManager.WorldFriendScene);
            SP.Ui2dManager.loadLoginProgress.StartLoad(true, 1);
        }
    }

    //跳转
    public void GotoStore()
    {
        if (LoginProgress.isLoading == false)
        {
            // The 2D camera masks the UI before the store scene begins loading.
            game2d.MaskUI();
            UI_2DManagerCs.SP.Clear_UIATLAS();
            SP.Ui2dManager.AddProgressLoad(ShopUI.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(Shop_DinoItem.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(Shop_PropItem.NAME, 0, null);
            SP.NextScene((int)SceneManager.StoreScene);
            SP.Ui2dManager.loadLoginProgress.StartLoad(true, 1);
        }
    }
    /// <summary>
    /// Queues the package UI prefabs, then changes scene and starts the progress bar.
    /// </summary>
    public void GotoPackage()
    {
        if (LoginProgress.isLoading == false)
        {
            UI_2DManagerCs.SP.Clear_UIATLAS();
            SP.Ui2dManager.AddProgressLoad(PackageHandbookCombineItemCs.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(PageItemCs.NAME, 0, null);
            SP.Ui2dManager.AddProgressLoad(PackageCs_New.NAME, 0, null);
            SP.NextScene((int)SceneManager.PackageScene);
            SP.Ui2dManager.loadLoginProgress.StartLoad(true, 1);
        }
    }

    public void GotoSurvive()
    {
        if (LoginProgress.isLoading == false)
        {
            UI_2DManagerCs.SP.Clear_UIATLAS();
            SP.Ui2dManager.AddProgressLoad(LiveChallenge.NAME, 0, null);
            SP.NextScene((int)SceneManager.LivelifeScene);
            SP.Ui2dManager.loadLoginProgress.StartLoad(true, 1);
            // The 3D camera is switched on for this scene only.
            SP.CameraFor3D.gameObject.SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// GameObject.Find runs twice, and a missing object makes the transform access throw.
    /// </summary>
    public Vector3 FindGameObj(string _path)
    {
        Debug.Log("                                                         " + GameObject.Find(_path).transform.position);
        return GameObject.Find(_path).transform.position;
    }

    /// <summary>
    /// 14错误音效
    /// </summary>
    /// <param name="_audioName"></param>
    /// 
    private AudioClip audioClip;
    /// <summary>
    /// Each player method keeps its own cached source, so UI sounds and guide sounds do not cut
    /// each other off.
    /// </summary>
    private AudioSource audioSource;
    private AudioClip audioClip2;
    private AudioSource audioSource2;
    /// <summary>
    /// The UI camera's AudioSource is cached on the first call; a new clip replaces the one
    /// playing.
    /// </summary>
    public void PlayAudio(string _audioName)
    {
        audioClip = AudioManager.SP.GetAudio(_audioName);
        if (audioSource == null)
        {
            audioSource = SP.uiCamera.GetComponent<AudioSource>();
        }
        audioSource.clip = audioClip;
        audioSource.Play();
    }
    /// <summary>
    /// Plays through the newbie guide object's AudioSource, cached on first use.
    /// </summary>
    public void PlayAudio2(string _audioName)
    {
        audioClip2 = AudioManager.SP.GetAudio(_audioName);
        if (audioSource2 == null)
        {
            audioSource2 = NewbieGuideManager.Instance.gameObject.GetComponent<AudioSource>();
        }
        audioSource2.clip = audioClip2;
        audioSource2.Play();
    }
    //工厂倒计时
    [HideInInspector]
    public bool isFactoryOver2 = false;
    /// <summary>
    /// Each factory pair holds a countdown in seconds and a flag that keeps its loop alive; callers
    /// must set the flag true and the time before starting the loop, or it exits at once.
    /// </summary>
    [HideInInspector]
    public int FactoryTime2 = 0;
    [HideInInspector]
    public bool isFactoryOver13 = false;
    [HideInInspector]
    public int FactoryTime13 = 0;
    [HideInInspector]
    public bool isFactoryOver14 = false;
    [HideInInspector]
    public int FactoryTime14 = 0;
    [HideInInspector]
    public bool isFactoryOver15 = false;
    [HideInInspector]
    public int FactoryTime15 = 0;
    public void FactoryAccu2()
    {
        StartCoroutine(FactoryCoroutine2());
    }
    /// <summary>
    /// With FactoryTime2 3 the count goes 2, 1, 0 over 3 s, and on the fourth second the flag
    /// clears and bubble state 3 refreshes.
    /// </summary>
    private IEnumerator FactoryCoroutine2()
    {
        while (isFactoryOver2)
        {
            yield return new WaitForSeconds(1f);
            if (FactoryTime2 > 0)
            {
                FactoryTime2--;
            }
            else
            {
                isFactoryOver2 = false;
                BubbleManager.SP.RefreshState(3, false);
            }
        }
    }
    public void FactoryAccu13()
    {
        StartCoroutine(FactoryCoroutine13());
    }
    /// <summary>
    /// Same countdown as FactoryCoroutine2, driven by FactoryTime13 and isFactoryOver13.
    /// </summary>
    private IEnumerator FactoryCoroutine13()
    {
        while (isFactoryOver13)
        {
            yield return new WaitForSeconds(1f);
            if (FactoryTime13 > 0)
            {
                FactoryTime13--;
            }
            else
            {
                isFactoryOver13 = false;
                BubbleManager.SP.RefreshState(3, false);
            }
        }
    }
    public void FactoryAccu14()
    {
        StartCoroutine(FactoryCoroutine14());
    }
    /// <summary>
    /// Same countdown, driven by FactoryTime14 and isFactoryOver14.
    /// </summary>
    private IEnumerator FactoryCoroutine14()
    {
        while (isFactoryOver14)
        {
            yield return new WaitForSeconds(1f);
            if (FactoryTime14 > 0)
            {
                FactoryTime14--;
            }
            else
            {
                isFactoryOver14 = false;
                BubbleManager.SP.RefreshState(3, false);
            }
        }
    }
    public void FactoryAccu15()
    {
        StartCoroutine(FactoryCoroutine15());
    }
    /// <summary>
    /// Same countdown, driven by FactoryTime15 and isFactoryOver15.
    /// </summary>
    private IEnumerator FactoryCoroutine15()
    {
        while (isFactoryOver15)
        {
            yield return new WaitForSeconds(1f);
            if (FactoryTime15 > 0)
            {
                FactoryTime15--;
            }
            else
            {
                isFactoryOver15 = false;
                BubbleManager.SP.RefreshState(3, false);
            }
        }
    }

    [HideInInspector]
    public bool isLevelUp;

    /// <summary>
    /// Cleared by every Load call and tested at the end of each background download.
    /// </summary>
    [HideInInspector]
    public bool isLoadBackground = false;
    [HideInInspector]
    public bool isHaveNotice;
    [HideInInspector]
    public string noticeTitle = string.Empty;
    [HideInInspector]
    public string noticeContent = string.Empty;

    /// <summary>
    /// Pausing registers all local notifications; resuming refreshes state and clears them.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            LocalizationPushManager.SP.RegisterAllNotification();
        }
        else
        {
            // The token is compared with the literal string "null", so a server-sent "null" token
            // skips the refresh.
            if (CacheManager.SP.userVo != null && CacheManager.SP.userVo.userToken != "null")
            {
                BubbleManager.SP.RefreshState(3, false);
                HttpSendManager.SP.getExploreNum(false);
            }
            CleanNotification();
        }
    }

    //注册LocalNotification
    public void NotificationMessage(int _code,string message,DateTime newDate,bool isRepeatDay)
    {
        // iPhone registers nothing here; only Android sends the notification.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            UnityEngine.Debug.Log("注册推送1");
            string message1 = _code.ToString() + "," + message + "," + newDate;
            UnityEngine.Debug.Log(message1);
            string title = string.Empty;

            // The title comes from language key 10278, with a fixed fallback title when that key
            // is missing.
            if(CacheManager.languageConfigMap.ContainsKey("10278"))
            {
                title = CacheManager.languageConfigMap["10278"].Desc;
            }
            else
            {
                title = "Dino Raiders";
            }
            UnityEngine.Debug.Log("注册推送2");
            // The notification uses code as its id, so a new one with the same code replaces the
            // old one.
            LocalNotification.SendNotification(_code, newDate, title, message, new Color32(0xff, 0x44, 0x44, 255),
            true, true, true, string.Empty);
        }
    }

    private void CleanNotification()
    {
        UnityEngine.Debug.Log("清理推送");
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // Only ids 1 to 8 are cancelled, so notifications registered with other codes stay
            // pending.
            LocalNotification.CancelNotification(1);
            LocalNotification.CancelNotification(2);
            LocalNotification.CancelNotification(3);
            LocalNotification.CancelNotification(4);
            LocalNotification.CancelNotification(5);
            LocalNotification.CancelNotification(6);
            LocalNotification.CancelNotification(7);
            LocalNotification.CancelNotification(8);
        }
    }
}

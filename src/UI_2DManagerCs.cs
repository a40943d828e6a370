/*
 * Loads, shows, hides and unloads 2D UI windows, and their atlas, font and prefab bundles, through
 * a single-instance MonoBehaviour. ShowUIByName2 looks up a window's sources in uidependMap and
 * queues a CAsset for each one that is not yet loaded or queued. Update then runs that queue one
 * task at a time: state 1 means start tasks[index], state 2 means a Load coroutine is running, and
 * state 0 means idle. When a load finishes, SaveLoadFile stores the asset in uiMap, opens the
 * window when needOpen is set, and advances the queue. Awake queues depend_ui.xml first, so
 * uidependMap has to be filled before any ShowUIByName2 or AddProgressLoad lookup. Show and hide
 * calls add to or subtract from per-source reference counts, which DoDepend and Clear_UIATLAS use
 * to destroy windows and unload bundles.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System.Linq;

/// <summary>
/// 2D UI管理类
/// </summary>
public class UI_2DManagerCs : MonoBehaviour
{
    //UI管理器实例
    static UI_2DManagerCs manager;
    /// <summary>
    /// 2D摄像机
    /// </summary>
    public Camera camera2d;
    /// <summary>
    /// 登陆框
    /// </summary>
    public LoginCs loginCs;
    /// <summary>
    /// 错误提示框
    /// </summary>
    public DinoMessage loadDinoMsg;
    /// <summary>
    /// 创建角色框
    /// </summary>
    public Create_Role_UI loadCreateRoleUI;
    /// <summary>
    /// 登陆介绍框
    /// </summary>
    public Login_Desc_UI loadLoginDescUI;
    /// <summary>
    /// 注册或者登陆框
    /// </summary>
    public Login_RegOrLogin_UI loadLoginRegOrLoginUI;
    /// <summary>
    /// 加载框
    /// </summary>
    public LoginProgress loadLoginProgress;
    /// <summary>
    /// 主登陆服务器
    /// </summary>
    public LoginServer mainLoginServer;
    /// <summary>
    /// UIName=>CAsset
    /// </summary>
    public Dictionary<String, CAsset> uiMap = new Dictionary<string, CAsset>();
    /// <summary>
    /// UIBaiscCs(Mono类)UIList
    /// </summary>
    public List<UIBaiscCs> uiCsList = new List<UIBaiscCs>();
    /// <summary>
    /// 加载任务队列
    /// </summary>
    public List<CAsset> tasks = new List<CAsset>();
    /// <summary>
    /// 界面之间的依赖关系
    /// </summary>
    public Dictionary<String, DependUI> uidependMap = new Dictionary<string, DependUI>();
    /// <summary>
    /// 可卸载界面的配置
    /// </summary>
    private List<ReleaseUIConfig> allReleaseUIConfig = new List<ReleaseUIConfig>();
    /// <summary>
    /// 所有已实例化的界面
    /// </summary>
    private List<GameObject> allUI = new List<GameObject>();
    /// <summary>
    /// 实例名称=>界面名称
    /// </summary>
    private Dictionary<string, string> allName = new Dictionary<string, string>();
    /// <summary>
    /// Every GameObject created by the private InstantiateUI overload is appended here; nothing in
    /// this class removes entries.
    /// </summary>
    [HideInInspector]
    public List<GameObject> disObj = new List<GameObject>();
    [HideInInspector]
    private List<UIAtlas> disAtlas = new List<UIAtlas>();
    [HideInInspector]
    public List<CloseButtonManage.BtnController> closeBtnList = new List<CloseButtonManage.BtnController>();
    /// <summary>
    /// 小型加载类
    /// </summary>
    private SmallLoadCs smallLoadCs;
    /// <summary>
    /// 龙动画类
    /// </summary>
    private ModelLayerCs modelLayercs;
    /// <summary>
    /// 状态
    /// </summary>
    public int state = 0;
    /// <summary>
    /// 加载任务索引
    /// </summary>
    int index = 0;
    /// <summary>
    /// 测试读秒框
    /// </summary>
    public Texture tempSprite;

    private static Dictionary<string,int> yg;

    private static Dictionary<string,int> yh;
    /// <summary>
    /// 卸载UI包
    /// </summary>
    /// <param name="uiName"></param>
    private void Release_UIATLAS(string uiName)
    {
        //遍历依赖
        foreach (String sname in this.uidependMap.Keys)
        {
            //删除与ui
            if (sname.Equals(uiName))
            {
                // Handles only the first key equal to uiName, then breaks out of the key loop.
                // Entries are removed from uiMap, not from uidependMap, so the enumeration stays
                // valid.
                DependUI dui = this.uidependMap[sname];
                // Walks the dependency sources backwards and unloads each one that is currently in
                // uiMap, except the names listed in the switch.
                for (int j = dui.list.Count - 1; j >= 0; j--)
                {
                    switch(dui.list[j].name)
                    {
                        // Bundles with these names are never unloaded here, whichever window
                        // releases them.
                        case "impact":
                        case "fzht":
                        case "UIAtlasPublicNew":
                        case "MainUIAtlas":
                        case "numPublic":
                        case "zdAtlasUI":
                        case "allpop":
                        case "TradeUIAtlas":
                        case "FrameAtlas":
                        case "armyAtlas":
                        case "dinoAtlas":
                        case "eqpAtlas":
                            break;
                        default:
                            // A source is only released if uiMap holds it. Its object is destroyed
                            // with allowDestroyingAssets true, the CAsset is cleared, and the key
                            // is removed. A later ShowUIByName2 will then queue the bundle again.
                            if (this.uiMap.ContainsKey(dui.list[j].name))
                            {
                                Debug.Log("delete........."+dui.list[j].name);
                                DestroyImmediate(this.uiMap[dui.list[j].name].obj, true); //删除uiMap里对应的gameobj
                                this.uiMap[dui.list[j].name].Clear2(true);
                                this.uiMap.Remove(dui.list[j].name); //删除uimap
                            }
                            break;
                    }
                }
                break;
            }
           
        }
    }
    /// <summary>
    /// 显示单例
    /// </summary>
    public static UI_2DManagerCs SP
    {
        get
        {
            // Holds the first instance that ran Awake; it is null until then.
            return manager;
        }
    }
    /// <summary>
    /// 是否被点击
    /// </summary>
    public bool IsClicked
    {
        // Awake resets it to false.
        set;
        get;
    }
    /// <summary>
    /// 弹出错误对话框框
    /// </summary>
    /// <param name="msg">提示信息</param>
    public void MsgBox(string msg, bool _isBox = false, bool _needQuit = false)
    {
        Debug.Log("错误提示：" + msg);
        // With _isBox true the message goes to the DinoMessage window, with _needQuit passed
        // through; otherwise it is shown as a FriendManager pop-up. The message is logged in both
        // cases.
        if (_isBox)
        {
            loadDinoMsg.setMessage(msg, _needQuit);
            loadDinoMsg.Show();
        }
        else
        {
            FriendManager.SP.ShowPop(msg);
        }
    }



    //万能显示
    /// <summary>
    /// 显示界面=>通过名称
    /// </summary>
    /// <param name="name">界面名称，对应文件名</param>
    public void ShowUIByName2(string name,bool needOpen = true,int model = 1,bool needLoadView=false, ArrayList param=null)
    {
        // A null name does nothing.
        if (name != null)
        {
            CAsset asset = null;
            // The Dictionary indexer throws KeyNotFoundException for a name that is absent from
            // uidependMap, so the depend_ui.xml task queued in Awake must have been parsed first.
            DependUI dp = this.uidependMap[name];
            if (dp != null && dp.name == name)
            {
                // For each source of the window, a load task is created only when the source is
                // not in uiMap, not known to LoadManager, and not already waiting in tasks. This
                // keeps a bundle from being queued twice.
                for (int i = 0; i < dp.list.Count; i++)
                {
                    Source s = dp.list[i];
                    Boolean isExsit = false;
                    if (this.uiMap.ContainsKey(s.name) || LoadManager.SP.CheckedSameAssetByKey(s.name))
                    {
                        isExsit = true;
                        continue;
                    }
                    else
                    {
                        // Scans the pending queue by name. A match sets isExsit so the outer loop
                        // skips the source.
                        for (int j = 0; j < this.tasks.Count; j++)
                        {
                            asset = this.tasks[j];
                            if (asset.name == s.name || LoadManager.SP.CheckedSameAssetByKey(s.name))
                            {
                                isExsit = true;
                                break;
                            }
                        }
                        if (isExsit)
                        {
                            continue;
                        }
                        if (!this.uiMap.ContainsKey(s.name) && !LoadManager.SP.CheckedSameAssetByKey(s.name))
                        {
                            // Each task carries needOpen, model, needLoadView and param, so
                            // SaveLoadFile and OpenUIByName can act on them when the bundle
                            // arrives. Every source of the window gets the same flags, but
                            // SaveLoadFile opens only type 2 (prefab) assets.
                            CAsset a = new CAsset();
                            a.name = s.name;
                            a.type = s.type;
                            a.del = s.del;
                            // The URL is built as localAppSourcePathURL + url + "/" + name +
                            // ".unity3d". For a source named X whose url came from parseXml, that
                            // gives localAppSourcePathURL + streamingPath + "ui/X.unity3d".
                            a.source = LoadManager.localAppSourcePathURL + s.url + "/" + a.name + ".unity3d";
                            a.needOpen = needOpen;
                            a.model = model;
                            a.needLoadView = needLoadView;
                            a.contentList = param;
                            this.tasks.Add(a);
                            // Moving from 0 to 1 lets the next Update start the queue. If a load
                            // is already running (state 2), the new task is picked up later,
                            // because Update compares tasks.Count with index.
                            if (this.state == 0)
                                this.state = 1;
                        }
                    }

                }

                // The spinner and input mask stay on until OpenUIByName or a failed load turns
                // them off.
                if (needLoadView)
                {
                    Debug.Log("显示UI加载圈");
                    GameAppCs.SP.smallLoadCs.SetActive(true);
                    GameAppCs.SP.EventMaskobj.SetActive(true);
                } 

                // When the window's own bundle is already in uiMap, it opens at once with the new
                // model and parameters. Otherwise opening waits for SaveLoadFile, triggered by
                // needOpen on the queued task.
                if (needOpen)
                {
                    //查看是否已经加载了此UI
                    if (this.uiMap.ContainsKey(name))
                    {
                        CAsset asset1 = this.uiMap[name];
                        if (asset1 != null)
                        {
                            asset1.needOpen = needOpen;
                            asset1.model = model;
                            asset1.needLoadView = needLoadView;
                            asset1.contentList = param;
                            OpenUIByName(asset1);
                        }
                    }
                }
                
            }
        }
    }

    public void AddProgressLoad(string name, int type = 0, object vals=null)
    {
        // Turns on the input mask and drops any pending local tasks, resetting index and state.
        // Preloading here uses LoadManager or object creation instead of this class's queue.
        GameAppCs.SP.EventMaskobj.SetActive(true);
        index = 0;
        tasks.Clear();
        state = 0;
        if (type == 0)
        {
            DependUI dp = this.uidependMap[name];
            // Type 0 registers the window's unloaded sources with LoadManager, but only when the
            // window's own bundle is not loaded yet. The tasks are marked not to open a window or
            // show a load view, and carry fromType 1.
            if (dp != null && dp.name == name && !this.uiMap.ContainsKey(name) && !LoadManager.SP.CheckedSameAssetByKey(name))
            {
                Source s = null;
                for (int i = 0; i < dp.list.Count; i++)
                {
                    s = dp.list[i];
                    if (this.uiMap.ContainsKey(s.name) || LoadManager.SP.CheckedSameAssetByKey(s.name))
                    {
                        continue;
                    }

                    CAsset a = new CAsset();
                    a.name = s.name;
                    a.type = s.type;
                    a.del = s.del;
                    a.needOpen = false;
                    a.needLoadView = false;
                    a.source = LoadManager.localAppSourcePathURL + s.url + "/" + a.name + ".unity3d";
                    a.fromType = 1;
                    LoadManager.SP.RegisterLoadTask(a);
                }
            }
        }
        else if (type ==1)
        {
            // Type 1 needs vals to be a List<int>. A null vals returns at once, with the mask left
            // on.
            if (vals == null)
                return;
            List<int> tempList = vals as List<int>;

            // Each list entry is passed as the third argument to CreateObject2D, each time with a
            // freshly allocated id. All objects created this way are removed again by the second
            // loop before the method returns.
            List<int> idList = new List<int>();
            for (int i = 0; i < tempList.Count; i++)
            {
                int id = CObjectManager.SP.GetNextID();
                idList.Add(id);
                CObjectManager.SP.CreateObject2D(0, id, tempList[i],Vector3.zero,new Vector3(0.2f,0.2f,0.2f),10,false,0,false, EObject2DKind.kind_dragon,true, "r", false,-1,true);
            }

            for (int i = 0; i < idList.Count;i++ )
            {
                CObjectManager.SP.RemoveObject2D(idList[i]);
            } 
        }
    }

    /// <summary>
    /// 显示界面原稿
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public UIBaiscCs ShowUIByName5(String name)
    {
        // The indexer throws if the window's bundle is not in uiMap. Each call instantiates a new
        // copy, which is not added to uiCsList or allUI, so getUICs and the hide methods will not
        // find it.
        CAsset asset = this.uiMap[name];
        UIBaiscCs ui = null;
        if (asset != null)
        {
            GameObject obj = GameObject.Instantiate(asset.obj) as GameObject;
            obj.transform.parent = this.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            // The prefab root must carry a UIBaiscCs component; Name is set to the asset name so
            // lookups by window name work.
            ui = (UIBaiscCs)(obj.GetComponent(typeof(UIBaiscCs))) as UIBaiscCs;
            ui.Name = asset.name;
            ui.Show();
        }
        return ui;

    }
    /// <summary>
    /// 打开UI
    /// </summary>
    /// <param name="asset"></param>
    private void OpenUIByName(CAsset asset)
    {
        // Looks for an existing instance whose Name matches, so one window is reused rather than
        // instantiated again. Destroyed entries compare equal to null and are skipped.
        Boolean hasPanel = false;
        UIBaiscCs ui = null;
        for (int i = 0; i < this.uiCsList.Count; i++)
        {
            ui = this.uiCsList[i];
            if (ui != null && ui.Name == asset.name)
            {
                hasPanel = true;
                break;
            }
        }

        // model selects how input is routed while the window is open: whether game-camera mouse
        // events are enabled, and which mode number goes to ChangeUICameraMouseEvent. Models 1 and
        // 5 also hide all open windows. Model values with no branch, such as 6 or 12, change
        // neither setting.
        if (asset.model == 1)
        {
            GameAppCs.SP.StopOrOpenGameCameraMouseEvent(true);
            GameAppCs.SP.ChangeUICameraMouseEvent(10);
            HideAllUIWindows2();
        }
        else if (asset.model == 2)
        {
            GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
            GameAppCs.SP.ChangeUICameraMouseEvent(11);
            HideAllUIWindows2(false);
            // HideAllUIWindows2(false) spares the main UI, so in the world state it is hidden here
            // explicitly.
            if (GameAppCs.SP.State == EGameState.InWorld)
            {
                UIBaiscCs ui1 = this.getUICs(MainCs.NAME);
                if (ui1 != null)
                {
                    ui1.Hide();
                }
            }
        }
        else if (asset.model == 3)
        {
            GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
            GameAppCs.SP.ChangeUICameraMouseEvent(10);
        }
        else if (asset.model == 4)
        {
            GameAppCs.SP.StopOrOpenGameCameraMouseEvent(true);
            GameAppCs.SP.ChangeUICameraMouseEvent(10);
        }
        else if (asset.model == 5)
        {
            GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
            GameAppCs.SP.ChangeUICameraMouseEvent(10);
            HideAllUIWindows2();
        }
        else if (asset.model == 7)
        {

            GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
            GameAppCs.SP.ChangeUICameraMouseEvent(12);
        }
        else if (asset.model == 8)
        {
            GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
            GameAppCs.SP.ChangeUICameraMouseEvent(12);
        }
        else if (asset.model == 9)
        {
            GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
            GameAppCs.SP.ChangeUICameraMouseEvent(21);
        }
        else if (asset.model == 10)
        {
            GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
            GameAppCs.SP.ChangeUICameraMouseEvent(11);
        }
        else if (asset.model == 11)
        {
            GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
            GameAppCs.SP.ChangeUICameraMouseEvent(12);
        }
        else if (asset.model == 13)
        {

            GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
            GameAppCs.SP.ChangeUICameraMouseEvent(12);
        }
        else if (asset.model == 14)
        {

            GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
            GameAppCs.SP.ChangeUICameraMouseEvent(14);
        }
        else if (asset.model == 15)
        {
            GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
            GameAppCs.SP.ChangeUICameraMouseEvent(14);
        }
        else if (asset.model == 16)
        {
            GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
            GameAppCs.SP.ChangeUICameraMouseEvent(14);
        }
        //关闭小动画
        GameAppCs.SP.smallLoadCs.SetActive(false);
        // The spinner and mask are cleared on every open, whether or not needLoadView turned them
        // on.
        GameAppCs.SP.EventMaskobj.SetActive(false);
        if (!hasPanel)
        {
            // A new instance is parented under this manager at local origin with unit scale, and
            // named after the asset so later lookups match.
            GameObject obj = GameObject.Instantiate(asset.obj) as GameObject;
            obj.transform.parent = this.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            ui = (UIBaiscCs)(obj.GetComponent(typeof(UIBaiscCs))) as UIBaiscCs;
            ui.Name = asset.name;

            // Destroyed windows compare equal to null in Unity, so they are pruned before the name
            // check below.
            for (int i = this.allUI.Count - 1; i >= 0; i--)
            {
                if (this.allUI[i] == null)
                {
                    this.allUI.RemoveAt(i);
                }
            }

            // allUI keeps one object per GameObject name, for example "X(Clone)". allName maps
            // that object name to the window name, which Clear_UIATLAS uses for its lookups.
            if (!this.allUI.Exists((p) =>
            {
                return p.name == obj.name;
            }))
            {
                this.allName[obj.name] = ui.Name;
                this.allUI.Add(obj);
            }
            this.uiCsList.Add(ui); //添加UI実体
        }
        // ui is non-null both for a reused instance and for a new one.
        if (ui != null)
        {
            // Adds one to the count of every loaded source of this window. The increment happens
            // on each call, even for a window that is already visible, while the hide methods
            // subtract one only when the window is visible.
            this.CountDepend(asset.name, 1);
            if (asset.contentList != null)
            {
                // Data is replaced only when parameters were passed; otherwise the instance keeps
                // its earlier Data.
                ui.Data = asset.contentList;
            }
            ui.Show(); //打开界面
            // LoadReCall runs after Show on every open, not only on the first one.
            ui.LoadReCall();
            GameAppCs.SP.EventMaskobj.SetActive(false);
        }
    }

    /// <summary>
    /// 开始加载资源
    /// </summary>
    /// <param name="asset"></param>
    private void StartLoad(CAsset asset)
    {
        // Runs the load as a coroutine on this MonoBehaviour, so it stops if this object is
        // destroyed.
        StartCoroutine(Load(asset));
    }

    /// <summary>
    /// 加载资源（本地或下载）
    /// </summary>
    /// <param name="asset"></param>
    /// <returns></returns>
    private IEnumerator Load(CAsset asset)
    {
        // Clears GameAppCs's isLoadBackground flag before the load starts.
        GameAppCs.SP.isLoadBackground = false;
        bool isDownLoad = false;
        string localFilePath = string.Empty;
        // A local distribution-config entry for this bundle name switches the load to the
        // versioned path. Its Id then indexes distributionSourceConfigMap, and that indexer throws
        // if the Id is missing.
        DistributionSourceConfig temp = CacheManager.localDistributionSourceConfig.Where(p => p.ModelName == asset.name).FirstOrDefault();
        DistributionSourceConfig dsc = null;
        if (temp != null)
        {
            dsc = CacheManager.distributionSourceConfigMap[temp.Id];
        }
        WWW www;
        // With LOAD_TYPE 0, or with no config entry, asset.source is always loaded as is.
        if ((int)GameAppCs.SP.LOAD_TYPE == 0)
        {
            www = new WWW(asset.source);
        }
        else if (temp == null)
        {
            Debug.Log("stream下载===" + asset.name + ",路径=" + asset.source);
            DebugLog.Instance.text1 = "stream下载===" + asset.name + ",路径=" + asset.source;
            www = new WWW(asset.source);
        }
        else
        {
            // With a config entry, a version that differs from dsc, or a missing local file,
            // downloads gameSourceDownePath + ModelName + "_" + version + ".unity3d". For
            // ModelName M and version 3 that ends in "M_3.unity3d". Otherwise the copy under
            // persistentDataPath is read through a file URL.
            localFilePath = Application.persistentDataPath + "/" + temp.ModelName + ".unity3d";
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // iOS compares IOSVersion; every other platform compares AndroidVersion.
                if (!temp.IOSVersion.Equals(dsc.IOSVersion))
                {
                    isDownLoad = true;
                    www = new WWW(GameAppCs.SP.gameSourceDownePath + temp.ModelName + "_" + dsc.IOSVersion + ".unity3d");
                }
                else if (FileManager.Exist(localFilePath))
                {
                    isDownLoad = false;
                    Debug.Log("true local:   " + localFilePath);
                    DebugLog.Instance.text1 = "true local:   " + localFilePath;
                    www = new WWW("file:///" + localFilePath);
                }
                else
                {
                    isDownLoad = true;
                    www = new WWW(GameAppCs.SP.gameSourceDownePath + temp.ModelName + "_" + dsc.IOSVersion + ".unity3d");
                }
            }
            else if (!temp.AndroidVersion.Equals(dsc.AndroidVersion))
            {
                isDownLoad = true;
                www = new WWW(GameAppCs.SP.gameSourceDownePath + temp.ModelName + "_" + dsc.AndroidVersion + ".unity3d");
            }
            else if (FileManager.Exist(localFilePath))
            {
                isDownLoad = false;
                Debug.Log("local:   " + localFilePath);
                DebugLog.Instance.text1 = "local:   " + localFilePath;
                www = new WWW("file:///" + localFilePath);
            }
            else
            {
                isDownLoad = true;
                www = new WWW(GameAppCs.SP.gameSourceDownePath + temp.ModelName + "_" + dsc.AndroidVersion + ".unity3d");
            }
        }
        asset.www = www;
        yield return www;
        // On error, SaveLoadFile is not called. The queue skips this task and moves on, and the
        // loading spinner and mask are turned off.
        if (www.error != null)
        {
            Debug.LogError(www.error + "," + asset.source);
            GameAppCs.SP.smallLoadCs.SetActive(false);
            GameAppCs.SP.EventMaskobj.SetActive(false);
            index++;
            this.state = 1;
        }
        else if (www.isDone)
        {
            // A downloaded bundle is written to persistentDataPath as ModelName.unity3d, and dsc
            // is written to the local config XML. On the next load the versions then match and the
            // local file is used.
            if (isDownLoad)
            {
                byte[] model = asset.www.bytes;
                int length = model.Length;
                FileManager.CreateModelFile(Application.persistentDataPath, temp.ModelName + ".unity3d", model, length);
                FileManager.UpdateDistributionSourceConfigXml(Application.persistentDataPath, dsc);
            }
            // A local or streamed load is stored without being written to disk.
            SaveLoadFile(asset);
        }
    }

    /// <summary>
    /// 延迟释放资源
    /// </summary>
    /// <param name="asset"></param>
    /// <returns></returns>
    protected IEnumerator deleteSoucre(CAsset asset)
    {
        // Clears the asset after a fixed two-second delay; it is used for the XML text asset once
        // it has been parsed.
        yield return new WaitForSeconds(2f);
        asset.Clear(true);
    }

    /// <summary>
    /// 保存加载完成的资源
    /// </summary>
    /// <param name="asset"></param>
    public void SaveLoadFile(CAsset asset)
    {
        Debug.Log(asset.name);
        // An asset whose name is already in uiMap is left alone. In that case index and state are
        // not changed here either.
        if (!this.uiMap.ContainsKey(asset.name))
        {
            // type 2 is a prefab: its main asset becomes the window template and is opened when
            // the task asked for it. type 6 loads a UIAtlas by the asset's name. type 7 registers
            // a font with FontManager. type 3 is the dependency XML.
            if (asset.type == 2)
            {
                GameObject obj = (GameObject)asset.www.assetBundle.mainAsset;
                asset.obj = obj;
                if (!this.uiMap.ContainsKey(asset.name))
                {
                    this.uiMap[asset.name] = asset;
                }
                if (asset.needOpen)
                {
                    OpenUIByName(asset);
                }
            }
            else if (asset.type == 6)
            {
                // Unlike types 2 and 7, this stores the atlas without re-checking uiMap, which the
                // outer check already did.
                asset.obj = asset.www.assetBundle.Load(asset.name, typeof(UIAtlas)) as UIAtlas;
                this.uiMap[asset.name] = asset;
            }
            else if (asset.type == 7)
            {
                Font font = asset.www.assetBundle.mainAsset as Font;
                FontManager.SP.SaveFont(asset.name, font);
                asset.obj = font;
                if (!this.uiMap.ContainsKey(asset.name))
                {
                    this.uiMap[asset.name] = asset;
                }
            }
            else if (asset.type == 3)
            {
                // The XML asset is parsed into uidependMap and never stored in uiMap; its request
                // is cleared after the delay in deleteSoucre.
                string text = asset.www.text;
                if (text != null)
                {
                    parseXml(text);
                    StartCoroutine(deleteSoucre(asset));
                }
            }
            // Advances the queue for every type, including unknown ones. The next Update then
            // starts tasks[index].
            index++;
            this.state = 1;
        }
    }

    /// <summary>
    /// 处理加载任务队列
    /// </summary>
    private void Update()
    {
        // state 1 means ready for the next task. Setting 2 before starting keeps a second load
        // from starting until SaveLoadFile or a failed Load sets 1 again.
        if (this.state == 1)
        {
            this.state = 2;
            if (this.tasks.Count > index)
            {
                StartLoad(this.tasks[index]);
            }
            else
            {
                // Once every task has been handled, the queue is cleared and goes idle, and
                // LoadBackgroundManager may begin its own loading.
                index = 0;
                this.tasks.Clear();
                this.state = 0;
                if (LoadBackgroundManager.SP.IsNeedLoadBackground())
                {
                    LoadBackgroundManager.SP.BeginLoadBackground();
                    Debug.Log("---------------开始后台下载资源----------------");
                }
            }
        }
    }

    /// <summary>
    /// 解析界面依赖配置
    /// </summary>
    /// <param name="str"></param>
    private void parseXml(string str)
    {
        XmlDocument doc = new XmlDocument();
        // With a null resolver, external entities and DTDs referenced by the XML are not fetched.
        doc.XmlResolver = null;
        doc.LoadXml(str);
        // Expects a root element named depends, whose child elements are depend, each with name,
        // del and state attributes and child elements with name, index, state and type. For
        // example, depend name A del 0 containing an element with name B, index 1 and type 6
        // becomes DependUI A holding Source B of type 6.
        XmlNodeList nodes = doc.SelectSingleNode("depends").ChildNodes;
        foreach (XmlElement element in nodes)
        {
            if (element.Name == "depend")
            {
                DependUI dp = new DependUI();
                dp.name = element.GetAttribute("name");
                // int.Parse throws when del, index or type is absent or not an integer.
                dp.del = int.Parse(element.GetAttribute("del"));
                dp.state = element.GetAttribute("state");
                foreach (XmlElement child in element.ChildNodes)
                {
                    Source s = new Source();
                    s.name = child.GetAttribute("name");
                    s.index = int.Parse(child.GetAttribute("index"));
                    s.state = child.GetAttribute("state");
                    s.type = int.Parse(child.GetAttribute("type"));
                    // Each source inherits the window's del value, which DoDepend checks before
                    // unloading a source. Every url is streamingPath + "ui".
                    s.del = dp.del;
                    s.url = LoadManager.streamingPath + "ui";
                    dp.list.Add(s);
                }
                // When a name appears twice, the first definition is kept.
                if (!this.uidependMap.ContainsKey(dp.name))
                {
                    this.uidependMap.Add(dp.name, dp);
                }
            }
        }
    }

    public void Awake()
    {
        IsClicked = false;
        // The first instance becomes the singleton. A later one has its GameObject destroyed,
        // which Unity carries out at the end of the frame.
        if (manager == null)
        {
            manager = this;
        }
        else if (manager != this)
        {
            Destroy(this.gameObject);
        }
        // The dependency XML is queued as type 3 ahead of everything else, and state 1 lets the
        // first Update start it.
        CAsset xml = new CAsset();
        xml.name = "depend_ui";
        xml.type = 3;
        xml.source = LoadManager.localAppSourcePathURL + "2d/depend_ui.xml";
        this.tasks.Add(xml);
        if (this.state == 0)
        {
            this.state = 1;
        }
        // Each inspector prefab reference is replaced with a live instance under this manager.
        // After this the fields point at scene objects, which DoDepend later destroys.
        this.loginCs = (LoginCs)this.InstantiateUI(this.loginCs) as LoginCs;
        this.loadCreateRoleUI = (Create_Role_UI)this.InstantiateUI(this.loadCreateRoleUI) as Create_Role_UI;
        this.loadLoginDescUI = (Login_Desc_UI)this.InstantiateUI(this.loadLoginDescUI) as Login_Desc_UI;
        this.loadLoginRegOrLoginUI = (Login_RegOrLogin_UI)this.InstantiateUI(this.loadLoginRegOrLoginUI) as Login_RegOrLogin_UI;
        //加载内容框
        this.loadDinoMsg = (DinoMessage)this.InstantiateUI(this.loadDinoMsg) as DinoMessage;
        this.loadLoginProgress = (LoginProgress)this.InstantiateUI(this.loadLoginProgress) as LoginProgress;
        this.mainLoginServer = (LoginServer)this.InstantiateUI(this.mainLoginServer) as LoginServer;

        // Fills the table Clear_UIATLAS uses to decide which bundles to release with each window.
        SetReleaseUIConfig();
    }

    /// <summary>
    /// 加载字库资源
    /// </summary>
    bool tempBool = true;

    /// <summary>
    /// Checks every 0.1 s until each FontVo in fontDic has a non-null font, then shows the login
    /// window once. For example, 3 entries with 2 fonts loaded keeps waiting. An empty dictionary
    /// passes on the first check, since 0 equals 0.
    /// </summary>
    private System.Collections.IEnumerator LoadFontShowLogin()
    {
        while(tempBool)
        {
            yield return new WaitForSeconds(0.1f);
            Dictionary<int, FontVo> myDic =FontManager.SP.fontDic;
            int tempI1 = myDic.Count;
            int tempI2 = 0;
            foreach (int key in myDic.Keys)
            {
                if (myDic[key].font != null)
                    tempI2++;
            }
            if (tempI1 == tempI2)
            {
                tempBool = false;
                ShowUIByName(LoginCs.NAME); //显示界面
                Debug.Log("声音加载完毕，显示UI");
            }
        }
    }

    /// <summary>
    /// 默认启动方法
    /// </summary>
    public void Start()
    {
        // Hides the login-flow windows, including the progress window, because st defaults to
        // true. loginCs and mainLoginServer are not hidden here.
        HideAllUIWindows();
    }

    public void OnDestroy()
    {
    }




    /// <summary>
    /// 销毁加载资源
    /// </summary>
    public void clear()
    {
        // Destroys the windows and bundles whose counts reached zero, then the login-flow windows.
        DoDepend(); //处理UI依赖
    }
    /// <summary>
    /// 动态创建UI
    /// </summary>
    /// <param name="ui"></param>
    /// <returns></returns>
    public UIBaiscCs InstantiateUI(UIBaiscCs ui)
    {
        // Places the copy at local origin.
        return InstantiateUI(ui, Vector3.zero);
    }

    private UIBaiscCs InstantiateUI(UIBaiscCs ui, Vector3 localPosition)
    {
        GameObject g = GameObject.Instantiate(ui.gameObject) as GameObject;
        // The copy is recorded in disObj.
        this.disObj.Add(g);

        /*************测试代码*************/
        if (ui.gameObject.name == "Login_UI")
        {
            // For the object named Login_UI, reads the atlas texture of the sprite at
            // ActionBottomRight/BtnPlaye into tempSprite. That child path must exist, or FindChild
            // returns null and the call throws.
            tempSprite = g.transform.FindChild("ActionBottomRight/BtnPlaye").GetComponent<UISprite>().atlas.texture;
        }
        g.transform.parent = this.transform;
        g.transform.localPosition = localPosition;
        g.transform.localScale = Vector3.one;
        // The prefab root must carry a UIBaiscCs; callers cast the result to the concrete window
        // type.
        UIBaiscCs tt = (UIBaiscCs)(g.GetComponent(typeof(UIBaiscCs))) as UIBaiscCs;
        return tt;
    }
    /// <summary>
    /// 隐藏UI所有界面
    /// </summary>
    public void HideAllUIWindows2(bool bol=true)
    {
        // Hides each visible window through HidenUIByName3, so dependency counts go down but
        // camera input modes are not restored. With bol false the main UI stays visible.
        for (int i = 0; i < this.uiCsList.Count; i++)
        {
            UIBaiscCs ui = this.uiCsList[i];
            if (ui != null && ui.IsVisible())
            {
                if (bol)
                {
                    HidenUIByName3(ui);
                }
                else
                {
                    if (MainCs.NAME != ui.Name)
                    {
                        HidenUIByName3(ui);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 隐藏UI所有界面
    /// </summary>
    public void HideAllUIWindows(bool st = true)
    {
        // Hides only the login-flow instances made in Awake that still exist; the progress window
        // is hidden only when st is true.
        if (this.loadCreateRoleUI != null)
        {
            this.loadCreateRoleUI.Hide();
        }
        if (this.loadLoginDescUI != null)
        {
            this.loadLoginDescUI.Hide();
        }
        if (this.loadLoginRegOrLoginUI != null)
        {
            this.loadLoginRegOrLoginUI.Hide();
        }
        if (this.loadDinoMsg != null)
        {
            this.loadDinoMsg.Hide();
        }
        if (st)
        {
            if (this.loadLoginProgress != null)
            {
                this.loadLoginProgress.Hide();
            }
        }
    }

    /// <summary>
    /// 销毁界面引用资源
    /// </summary>
    /// <param name="name">界面名称</param>
    /// <param name="n">引用个数</param>
    private void CountDepend(String name, int n)
    {
        // Adds n to the count of each of the window's sources that is currently in uiMap; unloaded
        // sources and unknown windows are skipped. For example, if windows A and B both use atlas
        // X, opening A then B gives X.count 2, and hiding A leaves 1.
        if (this.uidependMap.ContainsKey(name))
        {
            DependUI dp = this.uidependMap[name];
            for (int i = 0; i < dp.list.Count; i++)
            {
                Source s = dp.list[i];
                if (this.uiMap.ContainsKey(s.name))
                {

                    CAsset asset = this.uiMap[s.name];
                    asset.count = asset.count + n;
                }
            }
        }
    }
    private void DoDepend()
    {
        // Runs backwards so that removing a window from uiCsList does not shift entries still to
        // be visited.
        for (int i = this.uiCsList.Count - 1; i >= 0; i--)
        {
            UIBaiscCs ui = this.uiCsList[i];
            if (ui != null && this.uidependMap.ContainsKey(ui.Name))
            {
                DependUI dp = this.uidependMap[ui.Name];
                for (int j = 0; j < dp.list.Count; j++)
                {
                    Source s = dp.list[j];
                    if (this.uiMap.ContainsKey(s.name))
                    {
                        CAsset asset = this.uiMap[s.name];
                        // A source is unloaded only when no shown window still counts it and its
                        // del value from the XML is 0. The window that depends on it is then
                        // destroyed along with it.
                        if (asset.count == 0 && asset.del == 0)
                        {
                            Debug.Log("删除了=" + s.name);
                            this.uiMap.Remove(s.name); //删除
                            this.uiCsList.Remove(ui);
                            Destroy(ui.gameObject);
                            asset.Clear(false);
                        }
                    }
                }
            }
        }
        // The login-flow windows are destroyed and their fields set to null. ShowUIByName or
        // HidenUIByName for those names would then dereference null. loadDinoMsg and
        // loadLoginProgress are kept, so MsgBox and the progress window still work.
        if (this.loginCs != null)
        {
            DestroyImmediate(this.loginCs.gameObject, true);
            this.loginCs = null;
        }
        if (this.loadCreateRoleUI != null)
        {
            DestroyImmediate(this.loadCreateRoleUI.gameObject, true);
            this.loadCreateRoleUI = null;
        }
        if (this.loadLoginDescUI != null)
        {
            DestroyImmediate(this.loadLoginDescUI.gameObject, true);
            this.loadLoginDescUI = null;
        }
        if (this.loadLoginRegOrLoginUI != null)
        {
            DestroyImmediate(this.loadLoginRegOrLoginUI.gameObject, true);
            this.loadLoginRegOrLoginUI = null;
        }
        if (this.mainLoginServer != null)
        {
            DestroyImmediate(this.mainLoginServer.gameObject, true);
            this.mainLoginServer = null;
        }
    }

    /// <summary>
    /// 显示界面=>通过名称
    /// </summary>
    /// <param name="name">界面名称，对应文件名</param>
    public void ShowUIByName(String name)
    {
        // Covers only the login-flow windows created in Awake; any other name is ignored.
        if (name == LoginCs.NAME) //登陆界面
        {
            this.loginCs.Show(); //显示界面
        }
        else if (name == Create_Role_UI.NAME) //创建角色界面
        {
            this.loadCreateRoleUI.Show(); //显示界面
        }
        else if (name == Login_Desc_UI.NAME) //登陆前介绍界面
        {
            this.loadLoginDescUI.Show(); //显示界面
        }
        else if (name == Login_RegOrLogin_UI.NAME) //注册或登陆界面
        {
            this.loadLoginRegOrLoginUI.Show(); //显示界面
        }
        else if (name == LoginProgress.NAME) //显示加载进度界面
        {
            this.loadLoginProgress.Show(); //显示界面
        }
        else if (name == LoginServer.NAME) //服务器选择界面
        {
            this.mainLoginServer.Show(); //显示界面
        }
    }

    /// <summary>
    /// 隐藏界面=>通过名称
    /// </summary>
    /// <param name="name">界面名称，对应文件名</param>
    public void HidenUIByName2(String name)
    {
        // Acts only on windows whose bundle is in uiMap. It hides the first visible instance with
        // that name, restores the input mode for the model stored on the asset, and subtracts one
        // from each source's count.
        if (this.uiMap.ContainsKey(name))
        {
            CAsset asset = this.uiMap[name];
            for (int i = 0; i < this.uiCsList.Count; i++)
            {
                UIBaiscCs ui = this.uiCsList[i];
                // Clears the input mask on each pass of the loop, whether or not the instance
                // matches.
                GameAppCs.SP.EventMaskobj.SetActive(false);
                if (ui != null && ui.Name == asset.name && ui.IsVisible())
                {
                    if (asset.model == 1)
                    {
                        GameAppCs.SP.StopOrOpenGameCameraMouseEvent(true);
                        GameAppCs.SP.ChangeUICameraMouseEvent(10);
                    }
                    else if (asset.model == 2)
                    {
                        GameAppCs.SP.StopOrOpenGameCameraMouseEvent(true);
                        GameAppCs.SP.ChangeUICameraMouseEvent(20); // 还原UI事件
                        // Closing a model 2 window in the world re-shows the main UI, except in
                        // WorldFriendScene, where the FriendHome window is shown instead.
                        if (GameAppCs.SP.State == EGameState.InWorld)
                        {
                            UIBaiscCs ui1 = this.getUICs(MainCs.NAME);
                            if (ui1 != null && Application.loadedLevelName != "WorldFriendScene")
                            {
                                ui1.Show(); 
                            }
                            else if(Application.loadedLevelName == "WorldFriendScene")
                            {
                                UIBaiscCs ui2 = this.getUICs(FriendHome.NAME);
                                ui2.Show();
                            }
                        }
                    }
                    else if (asset.model == 3)
                    {
                        GameAppCs.SP.StopOrOpenGameCameraMouseEvent(true);
                        GameAppCs.SP.ChangeUICameraMouseEvent(10);
                    }
                    else if (asset.model == 4)
                    {
                        GameAppCs.SP.StopOrOpenGameCameraMouseEvent(true);
                        GameAppCs.SP.ChangeUICameraMouseEvent(10);
                    }
                    else if (asset.model == 5)   
                    {
                        GameAppCs.SP.StopOrOpenGameCameraMouseEvent(true);
                        GameAppCs.SP.ChangeUICameraMouseEvent(10);
                    }
                    else if (asset.model == 7)//通用UI关闭
                    {
                        GameAppCs.SP.StopOrOpenGameCameraMouseEvent(true);
                        GameAppCs.SP.ChangeUICameraMouseEvent(20);
                    }
                    else if (asset.model == 8)//登陆页面UI
                    { 
                        GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
                        GameAppCs.SP.ChangeUICameraMouseEvent(11);
                    }
                    else if (asset.model == 9)//副本左边二级菜单UI
                    {
                        GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
                        GameAppCs.SP.ChangeUICameraMouseEvent(10);
                    }
                    else if (asset.model == 10)//战斗界面打开时使用
                    {
                        GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
                        GameAppCs.SP.ChangeUICameraMouseEvent(10);
                    }
                    else if (asset.model == 11)//战斗界面打开时使用
                    {
                        GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
                        GameAppCs.SP.ChangeUICameraMouseEvent(10);
                    }
                    else if (asset.model == 13)//通用UI关闭
                    {
                        GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
                        GameAppCs.SP.ChangeUICameraMouseEvent(12);
                    }
                    else if (asset.model == 14)//通用UI关闭
                    {
                        GameAppCs.SP.StopOrOpenGameCameraMouseEvent(true);
                        GameAppCs.SP.ChangeUICameraMouseEvent(10);
                    }
                    else if (asset.model == 15)//国战
                    {
                        GameAppCs.SP.StopOrOpenGameCameraMouseEvent(true);
                        GameAppCs.SP.ChangeUICameraMouseEvent(20);
                    }
                    else if (asset.model == 16)//国战
                    {
                        GameAppCs.SP.StopOrOpenGameCameraMouseEvent(true);
                        GameAppCs.SP.ChangeUICameraMouseEvent(11);
                    }
                    this.CountDepend(asset.name, -1);
                    ui.Hide();
                    break;
                }
            }


        }

        // For these windows, blur on the 3D camera is switched off, whether or not an open
        // instance was found above.
        if (name == RewardUI.NAME
            || name == ChatUI.NAME
            || name == FriendUI.NAME
            || name == MailUI.NAME
            || name == MedalUI.NAME
            || name == warMessage.NAME
            || name == TaskUI.NAME)
        {
            if (GameAppCs.SP != null)
            {
                GameAppCs.SP.CameraFor3D.gameObject.GetComponent<BlurEffect>().enabled = false;
            }
        }

    }

    public void HidenUIByName3(UIBaiscCs cs)
    {
        // Hides this specific instance and lowers its dependency counts, but leaves the camera
        // input modes unchanged.
        if (this.uiMap.ContainsKey(cs.Name))
        {
            CAsset asset = this.uiMap[cs.Name];
            if (cs.Name == asset.name && cs.IsVisible())
            {
                this.CountDepend(asset.name, -1);
                cs.Hide();
            }
        }
    }

    /// <summary>
    /// 隐藏界面=>通过名称
    /// </summary>
    /// <param name="name">界面名称，对应文件名</param>
    public void HidenUIByName(String name)
    {
        // Covers only the login-flow instances made in Awake; any other name is ignored.
        if (name == LoginCs.NAME) //登陆界面
        {
            this.loginCs.Hide(); //隐藏界面
        }
        else if (name == Create_Role_UI.NAME) //创建角色界面
        {
            this.loadCreateRoleUI.Hide(); //隐藏界面
        }
        else if (name == Login_Desc_UI.NAME) //登陆前介绍界面
        {
            this.loadLoginDescUI.Hide(); //隐藏界面
        }
        else if (name == Login_RegOrLogin_UI.NAME) //注册或登陆界面
        {
            this.loadLoginRegOrLoginUI.Hide(); //隐藏界面
        }
        else if (name == LoginProgress.NAME) //加载进度界面
        {
            this.loadLoginProgress.Hide(); //隐藏界面
        }
        else if (name == LoginServer.NAME) //服务器选择界面
        {
            this.mainLoginServer.Hide(); //隐藏界面
        }
    }
    public void killAsset(CAsset ass)
    {
        // Waits three seconds, then unloads the bundle with Unload(false), which frees the
        // bundle's data but keeps objects already loaded from it.
        StartCoroutine(down(ass));
    }
    IEnumerator down(CAsset cas)
    {
        yield return new WaitForSeconds(3);
        cas.www.assetBundle.Unload(false); 
    }
    /// <summary>
    /// 根据名称获取已打开的界面
    /// </summary>
    public UIBaiscCs getUICs(String name)
    {
        // Returns the first non-null instance whose Name matches, or null when none does.
        UIBaiscCs ui = null;
        for (int i = 0; i < this.uiCsList.Count; i++)
        {
            ui = this.uiCsList[i];
            if (ui != null)
            {
                if (ui.Name == name)
                {
                    break;
                }
                else
                    ui = null;
            }
        }
        return ui;
    }

    private void SetReleaseUIConfig()
    {
        // Each entry maps a window name to the names whose dependency bundles are released along
        // with it: the window itself plus its item prefabs.
        ReleaseUIConfig temp1 = new ReleaseUIConfig()
        {
            Name = RewardUI.NAME,
            PrefabNames = new string[]{RewardItems.NAME,RewardUI.NAME}
        };
        this.allReleaseUIConfig.Add(temp1);

        ReleaseUIConfig temp2 = new ReleaseUIConfig()
        {
            Name = SelectEquipment.NAME,
            PrefabNames = new string[] { PageItemCs1.NAME, SelectEquipment.NAME }
        };
        this.allReleaseUIConfig.Add(temp2);

        ReleaseUIConfig temp3 = new ReleaseUIConfig()
        {
            Name = TaskUI.NAME,
            PrefabNames = new string[] { TaskItem.NAME, TaskUI.NAME }
        };
        this.allReleaseUIConfig.Add(temp3);

        ReleaseUIConfig temp4 = new ReleaseUIConfig()
        {
            Name = DNABook.NAME,
            PrefabNames = new string[] { DnaDinosSubItemCs.NAME, DNABook.NAME }
        };
        this.allReleaseUIConfig.Add(temp4);


        ReleaseUIConfig temp5 = new ReleaseUIConfig()
        {
            Name = warMessage.NAME,
            PrefabNames = new string[] {everyRoles.NAME,equipDino.NAME,
            RtopItem.NAME,RdownItem.NAME,record.NAME,TerrRecord.NAME,rolesele.NAME,warMessage.NAME}
        };
        this.allReleaseUIConfig.Add(temp5);

        ReleaseUIConfig temp6 = new ReleaseUIConfig()
        {
            Name = ShopUI.NAME,
            PrefabNames = new string[] { Shop_DinoItem.NAME, Shop_PropItem.NAME, ShopUI.NAME }
        };
        this.allReleaseUIConfig.Add(temp6);

        ReleaseUIConfig temp7 = new ReleaseUIConfig()
        {
            Name = ChargeUI.NAME,
            PrefabNames = new string[] { ChargeUI_Item.NAME, ChargeUI.NAME }
        };
        this.allReleaseUIConfig.Add(temp7);


    }

    /// <summary>
    /// 动态卸载资源【外部调用】
    /// </summary>
    public void Clear_UIATLAS()
    {
        // Runs backwards because entries are removed during the loop.
        for (int i =this.allUI.Count-1; i >= 0; i--)
        {
            if (this.allUI[i] == null)
            {
                this.allUI.RemoveAt(i);
            }
            else
            {
                // Instances with these names are kept. continue inside the switch moves on to the
                // next loop iteration.
                switch (this.allUI[i].name)
                {
                    case "MainUI(Clone)":
                    case "LoginProgress(Clone)":
                    case "DinoMessage(Clone)":
                    case "SmallLoadUI(Clone)":
                    case "LeadCamera":
                        continue;
                    default:
                        // allName has an entry for each object added to allUI by OpenUIByName.
                        // When the window has a release config, the dependencies of every listed
                        // name are released; otherwise only its own are.
                        ReleaseUIConfig temp = allReleaseUIConfig.Where(p => p.Name == this.allName[this.allUI[i].name]).FirstOrDefault();
                        if(temp!=null)
                        {
                            for(int j = 0; j < temp.PrefabNames.Length;j++)
                            {
                                this.Release_UIATLAS(temp.PrefabNames[j]);
                            }
                        }
                        else
                        {
                            this.Release_UIATLAS(this.allName[this.allUI[i].name]);
                        }
                        // The instance is destroyed but stays in uiCsList. There it compares equal
                        // to null, so later null checks skip it and OpenUIByName instantiates a
                        // fresh copy.
                        Destroy(this.allUI[i]);
                        this.allUI.RemoveAt(i);
                        break;
                }
            }
        }
    }
}

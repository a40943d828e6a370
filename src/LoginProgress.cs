/*
 * Shows a loading bar while login resources download and the next scene loads, then hides itself.
 * StartLoad either arms Update to follow LoadManager's real progress or, when nothing is pending,
 * calls LoadEnd with a simulated fill. LoadEnd starts the async scene load, whose handle is kept
 * in async. LateUpdate reads async, needSimulation and simulateOver to decide when to hide, and in
 * the world scenes it also waits for every building to show. OnDisable runs the registered
 * callbacks once and then clears them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

public class LoginProgress : UIBaiscCs
{
    public static bool isLoading = false; //进入世界实际加载进度条
    public UILabel labelTips;//tips
    //进度条开始条，当进度条结束时需要执行的方法的存储变量。
    private OnDisableEventHandler onDisableEventHandler;

    private static LoginProgress progress;
    public int loginCount = 0;//登陆成功后加载的资源
    private bool bDownload = false;
    private int loadCount = 0;
    //当前加载了几条
    private int nowCount = 0;
    //当前进度条进度
    private float nowProgress = 0;
    //单条进度条的进度
    private float progressSize = 0;
    //缩放，进度条的进度是1~0的，读取进度条是1~lastSpriteWidth的
    private float rate = 0;
    //进度条
    public UISprite progressSprite;
    //进度条后面的空白方框
    public UISprite b1;
    //异步切换场景
    public AsyncOperation async = null;
    //需要模拟的进度，正常为0。模拟进度的时候不为0
    private float needSimulation = 0;
    //黑色遮罩
    public UISprite blackBack;

    private int startLoadCount = 0;

    /// <summary>
    /// When a load round finishes, Update starts the scene load if this is 1. Above 1 it lowers
    /// this by one, never below 1, and in the LoginGame state calls GotoWorld again.
    /// </summary>
    private int breakpoint = 1;

    private bool simulateOver = false;
    //模拟进度的毫秒数(如果模拟开大，则加载会变慢一些)
    private float maxSimulation = 15;

    public static string NAME = "LoginProgress";		//这个项目的名称

    public static bool extraCanHide = true; //是否可以隐藏

    public static LoginProgress SP
    {
        get
        {
            return progress;
        }
    }

    private List<string> allTipsList = new List<string>();

    public delegate void OnDisableEventHandler();

    #region StartLoad
    /// <summary>
    /// en arms Update only when loads are pending, because bDownload is set in that branch alone.
    /// Login-time UI objects are freed in either case.
    /// </summary>
    public void StartLoad(bool en, int breakpoint)
    {
        loadCount = LoadManager.SP.getLoadCount();
        if (loadCount != 0)
        {
            progressSize = 1 / (float)loadCount;
        }
        this.breakpoint = breakpoint;
        nowCount = 0;
        nowProgress = 0;
        if (loadCount > 0)
        {
            LoadManager.SP.StartLoad();
            bDownload = en;
        }
        else
        {
            // With zero pending loads the bar is filled over maxSimulation frames, since
            // LateUpdate lowers needSimulation by one per frame; with 15 that takes 15 frames.
            LoadEnd(maxSimulation);
        }
        CleanLoginMemory();
    }

    void OnEnable()
    {
        LoadTipsData();//加载说明数据
        StartCoroutine(StartShowTips());
        isLoading = true;
        blackBack.GetComponent<TweenAlpha>().ResetToBeginning();
        blackBack.GetComponent<TweenAlpha>().PlayForward();
        UI_2DManagerCs.SP.HidenUIByName2(MainCs.NAME);
        LoadManager.SP.DelObjAfterChangeScene();
    }

    /// <summary>
    /// Destroys disObj entries in order until it meets the first DinoMessage or LoginProgress
    /// clone, then clears the whole list anyway. It then releases tempSprite, unloads unused assets
    /// and forces a garbage collection, all of which are costly calls.
    /// </summary>
    private void CleanLoginMemory()
    {
        for (int i = 0; i < UI_2DManagerCs.SP.disObj.Count; i++)
        {
            if (UI_2DManagerCs.SP.disObj[i] != null)
            {
                if (UI_2DManagerCs.SP.disObj[i].name == "DinoMessage(Clone)" || UI_2DManagerCs.SP.disObj[i].name == "LoginProgress(Clone)")
                    break;

                GameObject.DestroyImmediate(UI_2DManagerCs.SP.disObj[i]);
                UI_2DManagerCs.SP.disObj[i] = null;
            }
        }
        UI_2DManagerCs.SP.disObj.Clear();
        Resources.UnloadAsset(UI_2DManagerCs.SP.tempSprite);
        UI_2DManagerCs.SP.tempSprite = null;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    private void CleanMainMemeory()
    {
        CAsset asset = null;
        for (int i = 0; i < LoadManager.SP.loadedCssets.Count; i++)
        {
            asset = LoadManager.SP.loadedCssets[i];
            if (CheckName(asset.name, "effect") && LoadManager.SP.sourceMap.ContainsKey(asset.name))
            {
                LoadManager.SP.loadedCssets.RemoveAt(i);
                if (LoadManager.SP.sourceMap.ContainsKey(asset.name))
                {
                    LoadManager.SP.sourceMap.Remove(asset.name);
                }
                asset.Clear(false);
            }
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Appending "*" to the text makes the star repeat only its last character, so "effect" matches
    /// any name containing "effec". Three named effects are then forced to false.
    /// </summary>
    private bool CheckName(string _loadedName, string _name)
    {
        System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(_name + "*");
        bool isMatch = re.IsMatch(_loadedName);
        if (_loadedName == "effect_02_01" || _loadedName == "effect_02_02" || _loadedName == "effect_05_02")
            isMatch = false;
        return isMatch;
    }

    void Update()
    {

        //进入世界资源下载处理
        if ((bDownload) && (async == null))
        {
            //读取相应文件，判断进度条的读取进度
            if (LoadManager.SP.LoadComplete == 0)
            {
                //消除标记
                bDownload = false;
                // Breakpoint 1 starts the scene load with -1, meaning no simulated fill;
                // LateUpdate then hides the panel once async is null again.
                if (breakpoint == 1)
                {
                    LoadEnd(-1);
                }
                else
                {
                    //将断点减一
                    breakpoint--;
                    breakpoint = breakpoint <= 1 ? 1 : breakpoint;
                    if (GameAppCs.SP.State == EGameState.LoginGame)
                    {
                        GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
                        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BehaviorAction.getCurrentSec", "", false, false, "");
                    }
                }
            }
            else
            {
                // The code treats getLoadCount as the number of loads still pending. With
                // loadCount 4 and 3 pending, nowCount is 2, so the bar shows one finished 0.25
                // slice plus GetProgress 0.5 times 0.25, giving 0.375. When none are pending,
                // nowCount exceeds loadCount and the bar is left unchanged.
                nowCount = loadCount - LoadManager.SP.getLoadCount() + 1;
                if (nowCount <= loadCount)
                {
                    nowProgress = progressSize * (nowCount - 1);
                    nowProgress += LoadManager.SP.GetProgress() * progressSize;
                    //ui进度条调整
                    progressSprite.fillAmount = nowProgress;
                }
            }
        }
    }

    void LateUpdate()
    {
        //模拟进度处理
        //百分比大于0表示需要模拟进度
        if (needSimulation > 0)
        {
            //逐帧减少需要模拟的进度点
            needSimulation = needSimulation > 0 ? needSimulation - 1 : 0;
            //模拟的进度
            float nowSimulation = (maxSimulation - needSimulation) / maxSimulation;
            // With maxSimulation 15, after one frame needSimulation is 14 and the fill is (15 −
            // 14) / 15 ≈ 0.07. At 0 the fill reaches 1 and simulateOver hands control to the third
            // branch.
            progressSprite.fillAmount = nowSimulation;

            //模拟完成以后要设置为什么状态
            if (needSimulation == 0)
            {
                simulateOver = true;
            }
        }
        else if ((async == null) && (needSimulation == -1))
        {
            //加载场景完成的同时也需要确认初始化是否完成
            //判断当前场景是不是世界，是世界就要看世界的建筑加载是否完成

            if (Application.loadedLevel == SceneManager.WORLD_SCENE || Application.loadedLevel == SceneManager.WorldFriendScene)
            {

                // Real-load path: LoadEnd(-1) set the -1 and LoadScene cleared async. World scenes
                // also wait for every building to show. Setting needSimulation to 0 when hiding
                // makes this branch fire only once.
                if (BuildingManager.SP.IsAllBuildingShowOver() && extraCanHide)
                {
                    needSimulation = 0;
                    GameAppCs.SP.Ui2dManager.HidenUIByName(NAME);
                    UIBaiscCs ui_temp = UI_2DManagerCs.SP.getUICs(MainCs.NAME);
                    if (ui_temp != null)
                    {
                        MainCs main_ucs = ui_temp as MainCs;
                        main_ucs.setFPS(1);
                    }
                }

            }
            else
            {
                if (extraCanHide)
                {
                    needSimulation = 0;
                    GameAppCs.SP.Ui2dManager.HidenUIByName(NAME);
                    UIBaiscCs ui_temp = UI_2DManagerCs.SP.getUICs(MainCs.NAME);
                    if (ui_temp != null)
                    {
                        MainCs main_ucs = ui_temp as MainCs;
                        main_ucs.setFPS(1);
                    }
                }
            }

        }
        else if (needSimulation == 0 && simulateOver)
        {

            // Simulated-fill path, with the same hide conditions; resetting simulateOver when
            // hiding makes it fire only once.
            if (Application.loadedLevel == SceneManager.WORLD_SCENE || Application.loadedLevel == SceneManager.WorldFriendScene)
            {
                if (BuildingManager.SP.IsAllBuildingShowOver() && extraCanHide)
                {
                    async = null;
                    GameAppCs.SP.Ui2dManager.HidenUIByName(NAME);
                    UIBaiscCs ui_temp = UI_2DManagerCs.SP.getUICs(MainCs.NAME);
                    if (ui_temp != null)
                    {
                        MainCs main_ucs = ui_temp as MainCs;
                        main_ucs.setFPS(1);
                    }
                    simulateOver = false;
                }

            }
            else
            {
                if (extraCanHide)
                {
                    async = null;
                    GameAppCs.SP.Ui2dManager.HidenUIByName(NAME);
                    UIBaiscCs ui_temp = UI_2DManagerCs.SP.getUICs(MainCs.NAME);
                    if (ui_temp != null)
                    {
                        MainCs main_ucs = ui_temp as MainCs;
                        main_ucs.setFPS(1);
                    }
                    simulateOver = false;
                }
            }
        }

    }

    /// <summary>
    /// A value of -1 selects LateUpdate's real-load path, and a positive value selects a simulated
    /// fill of that many frames.
    /// </summary>
    void LoadEnd(float simulation = -1)
    {
        needSimulation = simulation;
        GameAppCs.SP.OnLoadedLevel();
        StartCoroutine(LoadScene());
    }

    /// <summary>
    /// While async is set, Update's tracking and LateUpdate's -1 branch both wait; clearing it
    /// after the load releases them.
    /// </summary>
    IEnumerator LoadScene()
    {
        async = Application.LoadLevelAsync(SceneManager.SP.NowScene.GetKey());
        yield return async;
        async = null;
    }

    /// <summary>
    /// 设置事件代理
    /// </summary>
    /// <param name="myEvent">My event.</param>
    public void SetEventHandler(OnDisableEventHandler myEvent)
    {
        // Handlers accumulate until OnDisable invokes them and empties the delegate, so each
        // registration fires for a single hide only.
        onDisableEventHandler += myEvent;
    }

    /// <summary>
    /// 清除事件代理
    /// </summary>
    public void ClearDelegate()
    {
        // Subtracting the delegate from itself removes its whole invocation list and leaves null,
        // so the loop ends after one pass.
        while (onDisableEventHandler != null)
            onDisableEventHandler -= onDisableEventHandler;
    }

    void OnDisable()
    {
        isLoading = false;
        if (onDisableEventHandler != null)
        {
            Debug.Log("LoginProgress的OnDisable    执行，调用代理方法");
            onDisableEventHandler();
            ClearDelegate();
        }
        if (LoadBackgroundManager.SP.IsNeedLoadBackground())
        {
            //切换场景后的后台loadnext的初始化
            LoadBackgroundManager.SP.BeginLoadBackground();
        }
    }

    /// <summary>
    /// 加载Tips数据
    /// </summary>
    private void LoadTipsData()
    {
        // Runs once per instance. It takes the language entries with codes 70000 to 79999, sorts
        // them numerically and keeps their text. A Code that is not an integer makes int.Parse
        // throw.
        if (allTipsList.Count == 0)
        {
            allTipsList = CacheManager.languageConfigMap.Values.Where(o => int.Parse(o.Code) >= 70000 && int.Parse(o.Code) < 80000).OrderBy(o => int.Parse(o.Code)).Select(o => o.Desc).ToList();
        }
    }

    /// <summary>
    /// Changes the tip every 5 seconds. Until the PlayerPrefs key IsBackgroundLoadOver equals 1 it
    /// shows the first tip, and after that a random one; the int form of Random.Range excludes
    /// Count. An empty list ends the coroutine at once.
    /// </summary>
    private IEnumerator StartShowTips()
    {
        while (true)
        {
            if (allTipsList.Count == 0)
            {
                break;
            }
            int pos = Random.Range(0, allTipsList.Count);
            if (!PlayerPrefs.HasKey("IsBackgroundLoadOver") || PlayerPrefs.GetInt("IsBackgroundLoadOver") != 1)
            {
                labelTips.text = allTipsList[0];
            }
            else
            {
                labelTips.text = allTipsList[pos];
            }
            yield return new WaitForSeconds(5);
        }
    }
    #endregion
}

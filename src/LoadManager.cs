/*
 * Loads CAsset resources through GameAppCs.SP.LoadMethod, either one at a time from _taskQueue or
 * asynchronously tracked in asyTaskMap. SaveLoadFile then stores each result by its type. InitLoad
 * and RegisterLoadTask queue only names that CheckedSameAssetByKey does not find already queued,
 * loaded or loading. StartLoad and RealStartLoad dequeue one asset, and SaveLoadFile calls
 * RealStartLoad again for sequential or null assets, so the queue drains in order until it is
 * empty and background loading may begin. Loaded objects live in sourceMap with a reference count
 * on their CAsset: CreateSourceByName raises it, while DelSourceByName and GCOfTiming release
 * entries at zero. Scene changes free names queued in assetName, then destroy the object ids
 * collected in assetObjID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;

public class LoadManager {

    //加载一个的 源资源集合对象
    public Dictionary<string, UnityEngine.Object> sourceMap = new Dictionary<string, UnityEngine.Object>();

    //同步任务队列
    private Queue<CAsset> _taskQueue = new Queue<CAsset>();

    //已经加载的资源列表
    public List<CAsset> loadedCssets = new List<CAsset>();

    //异步任务Map             
    public Dictionary<string, CAsset> asyTaskMap = new Dictionary<string, CAsset>();

    //是否已经加载完毕
    private bool isLoadOver = true;

    //是否第一次加载完毕 数据表加载完毕后获取新的版号
    private bool isFirstLoadOver = true;

    //assetbundle上次加载的资源名
    public Queue<string> assetName = new Queue<string>();

    //上一场景 游戏物体的id
    public Queue<int> assetObjID = new Queue<int>();
	//应用程序加载位置
	public static readonly string localAppSourcePathURL = "jar:file://" + Application.dataPath + "!/assets/";

    public static readonly string streamingPath = "2d/android/";
    CAsset asset;

	private static LoadManager manager = new LoadManager();
	public static LoadManager SP {
		get {
			return manager;
		}
	}


    /// <summary>
    /// 1 while a sequential asset is loading and 2 when the queue is found empty; Reset then
    /// immediately returns it to 0.
    /// </summary>
    public int LoadComplete {
		get;
		private set;
	}

    public int allXMLCount = 0;
    public int nowXMLCount = 0;


    public int getLoadCount()
    {
        return _taskQueue.Count;
    }

    public float GetProgress()
    {
        if (asset != null && asset.www != null)
        {
            return asset.www.progress;
        }
        return 0;
    }

    /// <summary>
    /// True if the name is waiting in _taskQueue, already in sourceMap, or loading asynchronously
    /// in asyTaskMap.
    /// </summary>
    public bool CheckedSameAssetByKey(string name)
    {
        //同名资源是否待下载
        bool _bool = false;
        foreach (CAsset ast in _taskQueue)
        {
            if (ast.name == name)
            {
                _bool = true;
                break;
            }
        }
        //同名资源是否已经下载好
        if (!_bool)
        {
            if (sourceMap.ContainsKey(name))
            {
                _bool = true;
            }
        }
        //同名资源是否正在异步下载
        if (!_bool)
        {
            if (asyTaskMap.ContainsKey(name))
            {
                _bool = true;
            }
        }
        return _bool;
    }

    public bool ContainsKeyFromSources(string name)
    {
        //资源是否在已经加载好的里边
        bool _bool = false;
        if (name != null && sourceMap.ContainsKey(name))
        {
            _bool = true;
        }
        
        return _bool;
    }

    /// <summary>
    /// Example: with a list of three assets, one of them already in sourceMap, two are queued.
    /// Loading starts only if startLoad is true, the list is non-empty and no queue is running. The
    /// count checked is the input list's, so a list of only duplicates still calls StartLoad, which
    /// then runs the empty-queue branch.
    /// </summary>
    public void InitLoad(List<CAsset> list, bool startLoad = false) {
		if (list != null) {
			for (int i = 0; i < list.Count; i++) {
				CAsset ast = list[i];
				if (!CheckedSameAssetByKey(ast.name)) {
					_taskQueue.Enqueue(ast);
				}
			}
			//准备新加载队列之前判断是否已经加载完毕
			if (LoadComplete == 2) {
				LoadComplete = 0;			
			}
			//为 0是表示此时没有加载队列
			if (startLoad && list.Count>0 && LoadComplete == 0) {
				StartLoad();		
			}
		}
	}
    public void RegisterLoadTask(List<CAsset> list)
    {
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                CAsset ast = list[i];
                if (!CheckedSameAssetByKey(ast.name))
                {
                    _taskQueue.Enqueue(ast);
                }
            }
        }
    }

    //构建队列
    public void RegisterLoadTask(CAsset ast)
    {
        if (!CheckedSameAssetByKey(ast.name))
        {
            _taskQueue.Enqueue(ast);
        }
    }
    //只是加载准备队列
    public void StartLoad()
    {
        // isLoadOver is false while a sequential asset is loading, so calling this mid-queue does
        // nothing; the running chain will pick up newly queued assets.
        if (isLoadOver)
        {
            RealStartLoad();
        }
    }

    /// <summary>
    /// Starts the next queued asset or, when none remain, marks completion and may begin background
    /// downloads via LoadBackgroundManager.
    /// </summary>
    private void RealStartLoad() {
        if (isLoadOver) {
            GameAppCs.SP.smallLoadCs.gameObject.SetActive(false);
        }
        if (_taskQueue.Count > 0) {
            isLoadOver = false;
            LoadComplete = 1;
            //加载队列出队列
            asset = _taskQueue.Dequeue();
            // An asset that became present after it was queued is skipped: SaveLoadFile(null) ends
            // the queue or takes the next item, as for a loaded one.
            if (!CheckedSameAssetByKey(asset.name)) {
                GameAppCs.SP.LoadMethod(asset, true);
            }
            else {
                SaveLoadFile(null);
            }
        }
        else {
            LoadComplete = 2;
            Reset();
            GameAppCs.SP.EventMaskobj.SetActive(false);

            if (LoadBackgroundManager.SP.IsNeedLoadBackground())
            {
                Debug.Log("---------------开始后台下载资源----------------");

                LoadBackgroundManager.SP.BeginLoadBackground();
            }


        }
    }

    public void Reset()
    {
        _taskQueue.Clear();
        LoadComplete = 0;
    }

    /// <summary>
    /// Registering in asyTaskMap before loading lets CheckedSameAssetByKey reject a second request
    /// for the same name until SaveLoadFile removes it.
    /// </summary>
    public void StartAsyLoad(CAsset ast)
    {
        if (!CheckedSameAssetByKey(ast.name))
        {
            asyTaskMap.Add(ast.name, ast);
            GameAppCs.SP.LoadMethod(ast, false);
        }
    }

    public void Breath(){
		//没什么用暂时
		if (LoadComplete == 1) {
		}
	}

    public Queue<CAsset> GetAssetQueue()
    {
        return _taskQueue;
    }

    //保存 下载的文件
    public void SaveLoadFile(CAsset ast)
    {

        if (ast != null)
        {
            // Assets with fromType 1 are handed entirely to Ui2dManager; the type switch below
            // applies only to other sources.
            if(ast.fromType == 1)//从本地下载
            {
                Debug.Log("下载===" + ast.name + ",路径=" + ast.source);

                GameAppCs.SP.Ui2dManager.SaveLoadFile(ast);
            }
            else{
                // Type 3 are config tables: their bytes are decompressed to a string, saved as
                // name + ".hero" under persistentDataPath, then parsed.
                if (ast.type == 3)
                {
                    //"从加载文件里获取的byte";
                    byte[] loadFilebyte = ast.www.bytes;

                    //"解密为string";
                    string loadFileString = IOWriteAndReadUtil.DeCompressString(loadFilebyte);

                    //"保存为字符串文件到本地";
                    IOWriteAndReadUtil.CreateFileOfByte(Application.persistentDataPath, ast.name + ".hero", loadFileString);



                    // A language file is parsed only when it matches nowLanguageType (2 for the
                    // Chinese file, 3 for the English one). A non-matching file is still saved and
                    // counted.
                    if (ast.name.Contains("languageConfig"))
                    {
                        //解析语言配置表文件
                        switch (FontManager.SP.nowLanguageType)
                        {
                            case 2:

                                if(ast.name == "languageConfigChinese")
                                {
                                    XMLUtil.ReadXml(0, ast.name, loadFileString);

                                    Debug.Log("解析的是下载的中文语言配置文件");
                                }
                                break;
                            case 3:

                                if (ast.name == "languageConfigEnglish")
                                {
                                    XMLUtil.ReadXml(0, ast.name, loadFileString);

                                    Debug.Log("解析的是下载的英文语言配置文件");
                                }

                                break;
                        }
                    }
                    else { 
                        //解析xml文档
                        XMLUtil.ReadXml(0, ast.name, loadFileString);
                    }

                    // Example: with allXMLCount 5, the fifth type-3 file written here stores the
                    // current version. An allXMLCount of 0 never triggers this.
                    nowXMLCount++;
                    if (nowXMLCount == allXMLCount && allXMLCount != 0)
                    {
                        VersionManager.SP.WriteVersion(VersionManager.SP.GetVersion());
                    }
                    //加载完成之后删除源数据
                    GameAppCs.SP.deleteSoucreFunction(ast, true);
                }
                else if (ast.type == 4)
                {
                    // For a type 4 asset, the main asset is read as LightMapAsset, then the CAsset
                    // is cleared and nothing is kept in sourceMap.
                    LightMapAsset lightMapIns = ast.www.assetBundle.mainAsset as LightMapAsset;
                    ast.Clear(false);
                }
                else if (ast.type == 2)
                {
                  
                    loadedCssets.Add(ast);
                    // Type 2 bundles store their main asset as a GameObject prefab;
                    // CreateSourceByName clones it.
                    sourceMap[ast.name] = (GameObject)ast.www.assetBundle.mainAsset;
                }
                else if (ast.type == 1)
                {

                }
                else if (ast.type == 5)
                {
                    string mapText = ast.www.text;
                    if(mapText != null)
                    {
                        // The map config is stored and its source deleted only when the text is
                        // non-null.
                        MapEidterInfo mapEidterInfo = MapEidterInfo.CreateMapConfig(mapText);
                        CacheManager.SP.worldVo.mapEidterInfo = mapEidterInfo;
                        GameAppCs.SP.deleteSoucreFunction(ast, true);
                    }
                }
                else if (ast.type == 6)
                {
                    //图集
                    loadedCssets.Add(ast);
                    sourceMap[ast.name] = ast.www.assetBundle.Load(ast.name, typeof(UIAtlas)) as UIAtlas;
                }
                else if(ast.type == 8)
                {
                    //音效
                    loadedCssets.Add(ast);
                    // The asset is recorded in loadedCssets even when a clip with the same name
                    // already exists and is kept.
                    if(!AudioManager.SP.audioMap.ContainsKey(ast.name))
                    {
                        AudioClip _clip = ast.www.assetBundle.Load(ast.name, typeof(AudioClip)) as AudioClip;
                        AudioManager.SP.audioMap.Add(ast.name, _clip);
                    }
                    
                }
                else if(ast.type == 9)
                {
                    //地图图
                    loadedCssets.Add(ast);
                    Texture _texture = ast.www.assetBundle.Load(ast.name, typeof(Texture)) as Texture;
                    // Every map entry using this picture name receives the same texture.
                    foreach (int _key in MapManager.SP.mapDic.Keys)
                    {
                        if(MapManager.SP.mapDic[_key].name == ast.name)//判断是否是用这个地图图
                        {
                            MapManager.SP.mapDic[_key].texture = _texture;
                        }
                    }
                }
            }


        }
		//判断是否是最好一个 不是则继续下载 
		if (_taskQueue.Count == 0) {
			isLoadOver = true;
            // Runs once per LoadManager lifetime: the first time the sequential queue is found
            // empty, the app version check is requested.
            if(isFirstLoadOver)
            {
                isFirstLoadOver = false;
                Debug.Log("数据准备完毕，进行检测版本");

                HttpSendManager.SP.GetNowAppVersion();
            }
			
		}
        if (ast == null || ast.isWhile)
        {
            RealStartLoad();
        }
        else if (asyTaskMap.ContainsKey(ast.name))
        {
            asyTaskMap.Remove(ast.name);
        }
    }

    public string OpenFileByPath(string path)
    {
        Debug.Log(path);
        // The whole file is read as text; File.OpenText throws if the path does not exist.
        StreamReader sr = File.OpenText(path);
        string re = sr.ReadToEnd();
        sr.Close();
        sr.Dispose();

        return re;
    }

    public UnityEngine.Object GetSourceByName(string name)
    {
        if (sourceMap.ContainsKey(name))
        {
            return sourceMap[name];
        }
        return null;
    }
    //通过克隆的方式返回一个新的相同的公用资源
    public UnityEngine.Object CreateSourceByName(string name)
    {
        if (sourceMap.ContainsKey(name))
        {
            CAsset asset = null;
            for (int i = 0; i < this.loadedCssets.Count; i++)
            {
                asset = loadedCssets[i];
                if (name == asset.name)
                {
                    asset.count++;
                    break;
                }
            }
            if (asset != null)
            {
                if (asset.type == 6)
                {
                    return sourceMap[name];
                }
                else
                {
                    return UnityEngine.Object.Instantiate(sourceMap[name]);
                }
            }
            else
            {
                return null;
            }
        }
        else
        {
            return null;
        }
    }

    public void LoadSource()
    {
        Debug.Log("         分布式xml加载完毕，开始加载需xml确定的资源");

        MapManager.SP.DownMap();

        BubbleManager.SP.LoadResource(true);
        GameAppCs.SP.bubbleLoadCount ++ ;
    }

    /// <summary>
    /// With del true, the first non-atlas entry of this name is removed at once regardless of its
    /// count, provided it is still in sourceMap. Otherwise its count is lowered and it is removed
    /// only at zero with doDelete set. Atlases are never removed here.
    /// </summary>
    public void DelSourceByName(string name, bool del = false){
		CAsset asset = null;
		for (int i = 0; i < this.loadedCssets.Count; i++) {
			asset = loadedCssets[i];
			if(name == asset.name && asset.type != 6){
				if(del){
					if (sourceMap.ContainsKey(name)) {

						loadedCssets.RemoveAt(i);
						if (sourceMap.ContainsKey(name)) {
                            sourceMap.Remove(name);
						}
						
						asset.Clear(false);
					}
				}else{
					if(asset.count > 0){
						asset.count --;
					}
					if(asset.count == 0 && asset.doDelete){
						loadedCssets.RemoveAt(i);
						if (sourceMap.ContainsKey(name)) {
                            sourceMap.Remove(name);
						}
						
						asset.Clear(false);
					}
				}
				break;
			}
		}
	}
    /// <summary>
    /// /切换场景 gc
    /// </summary>
	public void DelSourceAfterChangeScene(){

        // Each queued name is dropped from sourceMap. The object ids of its non-atlas entries are
        // queued for DelObjAfterChangeScene, and their bundles are unloaded with Unload(false),
        // which keeps already loaded objects. The entries themselves stay in loadedCssets.
        while (assetName.Count > 0)
        {
            string name = assetName.Dequeue();
            CAsset asset = null;
            if (sourceMap.ContainsKey(name))
            {
                sourceMap[name] = null;
                sourceMap.Remove(name);
                for (int i = 0; i < this.loadedCssets.Count; i++)
                {
                    asset = loadedCssets[i];
                    if (name == asset.name && asset.type != 6)
                    {
                        assetObjID.Enqueue(asset.cGameObject.CGameObjID);
                        if (asset.www != null)
                        {
                            asset.www.assetBundle.Unload(false);
                            asset.www = null;
                        }
                    }
                }

            }
        }

	}

    /// <summary>
    /// Frees pending names first, then removes each collected 2D object. Afterwards it zeroes both
    /// object ids on every building record, so buildings no longer point at removed objects.
    /// </summary>
    public void DelObjAfterChangeScene()
    {
        if (assetName.Count > 0)
        {
            DelSourceAfterChangeScene();
        }
        while (assetObjID.Count > 0)
        {
            int objID = assetObjID.Dequeue();

            CObjectManager.SP.RemoveObject2D(objID);
        }
        Debug.Log("---------------------销毁所有建筑-----------------------------");
        foreach (int _nKey in CacheManager.SP.worldVo.buildDataMap.Keys)
        {
            CacheManager.SP.worldVo.buildDataMap[_nKey].cgameobjid_x_ray = 0;
            CacheManager.SP.worldVo.buildDataMap[_nKey].cgameobjid = 0;
        }
    }

    public void GCOfTiming()
    {
        CAsset asset = null;
        // Iterates from the end so RemoveAt does not shift entries that are still to be checked.
        for (int i = loadedCssets.Count - 1; i >= 0; i--)
        {
            asset = loadedCssets[i];
            // Only released entries (count 0 with doDelete) are freed; atlases are always kept.
            if (asset != null && asset.count == 0 && asset.doDelete &&  asset.type != 6)
            {
                loadedCssets.RemoveAt(i);
                if (sourceMap.ContainsKey(asset.name))
                {
                    sourceMap.Remove(asset.name);
                }
                if (asyTaskMap.ContainsKey(asset.name))
                {
                    asyTaskMap.Remove(asset.name);
                }
                asset.Clear(false);
            }
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

    }
	/// <summary>
	//后期切换场景释放材质时会调用
    /// UITexture 释放资源
	/// </summary>

    public void ReleaseUITexture(GameObject _obj)
    {
        // Requires a UITexture component on _obj; its main texture is unloaded before unused
        // assets are swept.
        UITexture _Texture = _obj.GetComponent<UITexture>();
        Texture _UITexture = _Texture.mainTexture;
        Resources.UnloadAsset(_UITexture);
        _UITexture = null;
        _Texture = null;

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }


    //根据传入的字符串找到地址并且返回资源名
    public string getUrl_PicName(string name)
    {
        string url_PicName = string.Empty;
        // Only "base" and "baseSeven" map to file names; any other name returns an empty string.
        switch (name)
        {
            case "base":
                url_PicName = "Tyrannosaurus_concept_01_08_H0010000_0000_26.png";
                break;
            case "baseSeven":
                url_PicName = "sevengoal.png";
                break;
            default:
                break;
        }
        return url_PicName;
    }
}

/*
 * Shows, hides, creates and swaps between the normal and x-ray variants of the buildings in
 * CacheManager.SP.worldVo.buildDataMap, and keeps their 2D wrapper objects in CObjectManager. A
 * build code is found as a BuildVo by a linear scan. CacheManager.buildConfigMap and
 * sourceConfigMap then give a resource code and a model name, and the BuildVo's isX_Ray and star
 * choose which resource and which of its two object IDs apply. ShowBuilding queues a show type per
 * model name, which GetShowType consumes once. Show and Hide also write the BuildVo's isShow flag,
 * which IsAllBuildingShowOver compares with a counter advanced through PlusShowedCount. LoginInit
 * runs once and reveals buildings by guide step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;


public class BuildingManager
{
    /// <summary>
    /// Fade and frozen-screen flags for one side of a building change; the Change methods replace a
    /// null argument with one whose two flags are false.
    /// </summary>
    public class PerformParaConfig
    {
        public bool IsFade;
        public bool IsFrozenScreen;
    }
    /// <summary>
    /// Set by the first LoginInit call so that later calls do nothing; nothing in this class clears
    /// it.
    /// </summary>
    bool isInited = false;

    /// <summary>
    /// Pending show types keyed by model name without the "(Clone)" suffix. ShowBuilding adds an
    /// entry only when the name is absent, and GetShowType removes it on read, so each queued type
    /// is returned once. The field is static but is created by the instance constructor, which runs
    /// once for the singleton.
    /// </summary>
    private static Dictionary<string, BuildingInfo> _needFadeShowBuildingList;
    /// <summary>
    /// Object IDs gathered by AddNeedBeCleanID, without duplicates, for CleanBuildCGamgeObj2D to
    /// remove from CObjectManager.
    /// </summary>
    private List<int> _needBeCleanObj_ID_List;

    /// <summary>
    /// Hide has no explicit value, so C# gives it 4, one more than FadeTo_FrozenScreen.
    /// </summary>
    public enum BuildingShowType
    {
        FadeTo = 1,
        RightNow = 2,
        FadeTo_FrozenScreen = 3,
        Hide,
    }

    public enum BuildingResource
    {
        X_Ray = 1,
        Normal = 2,
    }

    private BuildingManager()
    {
        _needFadeShowBuildingList = new Dictionary<string, BuildingInfo>();
        _needBeCleanObj_ID_List = new List<int>();
    }

    /// <summary>
    /// Created during type initialization, so SP returns this same instance on every access.
    /// </summary>
    private static BuildingManager manager = new BuildingManager();
    public static BuildingManager SP
    {
        get
        {
            return manager;
        }
    }

    /// <summary>
    /// Finds the first BuildVo with this building code and sets both isCreateWhenGotoWorld and
    /// isShow to need; an unknown code changes nothing. ShowBuilding and HideBuilding call this
    /// first, which keeps isShow in step with the count in IsAllBuildingShowOver.
    /// </summary>
    public void SetBuildingNeedCreateWhenGotoWorld(int buildCode, bool need)
    {
        BuildVo buildVo = CacheManager.SP.worldVo.buildDataMap.Values.Where(o => o.bulidingcode == buildCode).FirstOrDefault();
        if (buildVo != null)
        {
            buildVo.isCreateWhenGotoWorld = need;
            buildVo.isShow = need;
        }
    }

    /// <summary>
    /// Returns the CObjectManager wrapper for the variant that isX_Ray selects, using either the
    /// x-ray ID or the normal ID. The result is null when the code has no BuildVo or when the
    /// selected ID is not registered.
    /// </summary>
    public CGameObject2D GetBuildingGameObj2DByBuildCode(int buildCode)
    {
        BuildVo vo = this.GetBuildVoByBuildCode(buildCode);
        if (vo != null)
        {
            if (vo.isX_Ray)
            {
                return CObjectManager.SP.GetObject2D(vo.cgameobjid_x_ray);
            }
            else
            {
                return CObjectManager.SP.GetObject2D(vo.cgameobjid);
            }
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Looks first for a scene object named after the model, then falls back to the wrapper's
    /// m_MainObject. An empty model name, which GetModelNameByBuildCode returns for an unknown code
    /// or a missing source config, gives null without trying the wrapper.
    /// </summary>
    public UnityEngine.GameObject GetBuildingGameObjByBuildCode(int buildCode)
    {
        string modelName = this.GetModelNameByBuildCode(buildCode);
        if (modelName != string.Empty)
        {
            // The leading slash limits GameObject.Find to root objects of the hierarchy, and Find
            // skips inactive objects, so a parented or hidden building is reached only through the
            // wrapper fallback.
            GameObject obj = GameObject.Find("/" + modelName);
            if (obj != null)
            {
                return obj.gameObject;
            }
            else
            {
                CGameObject2D cg2d = this.GetBuildingGameObj2DByBuildCode(buildCode);
                if (cg2d != null)
                {
                    return cg2d.m_MainObject;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Linear scan over all BuildVos that returns the first one whose bulidingcode matches, or
    /// null. Most lookups in this class go through it, so each one costs time in proportion to the
    /// number of buildings.
    /// </summary>
    public BuildVo GetBuildVoByBuildCode(int buildCode)
    {
        return CacheManager.SP.worldVo.buildDataMap.Values.Where(o => o.bulidingcode == buildCode).FirstOrDefault();
    }

    /// <summary>
    /// Maps an instance name back to its BuildVo. It scans every BuildConfig's Resource_code list
    /// for a source config whose ModelCode equals the name, and the first matching config wins. The
    /// result is null if no config matches or if no BuildVo has that config's code.
    /// </summary>
    public BuildVo GetBuildVoByBuildObjName(string name)
    {
        // A case-insensitive match on "(clone)" removes the last seven characters, the length of
        // that suffix, wherever the match sits in the name; for example "Tower(Clone)" becomes
        // "Tower".
        if (name.ToLower().Contains("(clone)"))
        {
            name = name.Remove(name.Length - 7, 7);
        }
        foreach (var buildConfigItem in CacheManager.buildConfigMap.Values)
        {
            BuildConfig buildConfig = buildConfigItem;
            foreach (var source_code_item in buildConfig.Resource_code)
            {
                // Resource codes with no source config entry are skipped and do not fail the
                // search.
                if (CacheManager.sourceConfigMap.ContainsKey(source_code_item))
                {
                    SourceConfig turretConfig = CacheManager.sourceConfigMap[source_code_item];
                    if (name == turretConfig.ModelCode)
                    {
                        return CacheManager.SP.worldVo.buildDataMap.Values.Where(o => o.bulidingcode == buildConfig.Code).FirstOrDefault();
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Trims the name in the same way as GetBuildVoByBuildObjName, then returns and removes the
    /// show type that ShowBuilding queued for that model. A second call for the same name, or a
    /// name that was never queued, gets RightNow.
    /// </summary>
    public BuildingManager.BuildingShowType GetShowType(string buildingName)
    {
        if (buildingName.ToLower().Contains("(clone)"))
        {
            buildingName = buildingName.Remove(buildingName.Length - 7, 7);
        }
        if (_needFadeShowBuildingList.Keys.Contains(buildingName))
        {
            BuildingInfo buildingInfo = _needFadeShowBuildingList[buildingName];
            _needFadeShowBuildingList.Remove(buildingName);
            return buildingInfo.BuildingShowType;
        }
        else
        {
            return BuildingShowType.RightNow;
        }
    }

    /// <summary>
    /// Returns the ModelCode of the resource that the BuildVo's current variant uses. It returns
    /// string.Empty when the code has no BuildVo or the resource code has no source config. The
    /// buildConfigMap indexer throws KeyNotFoundException if a BuildVo exists but its code has no
    /// config.
    /// </summary>
    private string GetModelNameByBuildCode(int buildCode)
    {
        string modelName = string.Empty;
        BuildVo vo = this.GetBuildVoByBuildCode(buildCode);
        if (vo != null)
        {
            BuildConfig buildConfig = CacheManager.buildConfigMap[buildCode];
            if (vo.isX_Ray)
            {
                // The x-ray variant uses Resource_code[0], the same code that CreateBuilding gives
                // a newly allocated x-ray object.
                if (CacheManager.sourceConfigMap.ContainsKey(buildConfig.Resource_code[0]))
                {
                    SourceConfig sourceConfig = CacheManager.sourceConfigMap[buildConfig.Resource_code[0]];
                    modelName = sourceConfig.ModelCode;
                }
            }
            else
            {
                // Star 3 uses Resource_code[3]; every other star value uses Resource_code[2], as in
                // CreateBuilding. Resource_code must have at least 3 entries.
                int normalResCode = vo.star == 3 ? buildConfig.Resource_code[3] : buildConfig.Resource_code[2];
                if (CacheManager.sourceConfigMap.ContainsKey(normalResCode))
                {
                    SourceConfig sourceConfig2 = CacheManager.sourceConfigMap[normalResCode];
                    modelName = sourceConfig2.ModelCode;
                }
            }
        }
        return modelName;
    }

    /// <summary>
    /// Registers the 2D wrapper for a BuildVo with CObjectManager. It allocates the variant's
    /// object ID on first use and stores it back on the BuildVo, then shows the building unless
    /// isShow is false or the call comes from the world data. A null BuildVo does nothing.
    /// </summary>
    public void CreateBuilding(BuildVo targetBuildVo, bool isShow = true, bool isFadeTo = false, bool isFrozenScreen = false,bool isFromWorldVo = false, Action callBack = null)
    {
        if (targetBuildVo != null)
        {
            BuildConfig buildConfig = CacheManager.buildConfigMap[targetBuildVo.bulidingcode];
            // Grid coordinates are truncated to int before they become a pixel position and a map
            // key.
            int x = (int)targetBuildVo.xy.x;
            int y = (int)targetBuildVo.xy.y;
            int id = 0;
            int res_Code = 0;

            if (targetBuildVo.isX_Ray)
            {
                // ID 0 marks a variant that has no object yet; GetNextID returns negative numbers,
                // so an allocated ID never matches this marker.
                if (targetBuildVo.cgameobjid_x_ray == 0)
                {
                    int newID = CObjectManager.SP.GetNextID();
                    targetBuildVo.cgameobjid_x_ray = newID;
                    id = newID;
                    res_Code = buildConfig.Resource_code[0];
                }
                else
                {
                    id = targetBuildVo.cgameobjid_x_ray;
                }
            }
            else
            {
                // Unlike the x-ray branch, the resource code here is picked from star whether the
                // ID is new or reused.
                if (targetBuildVo.cgameobjid == 0)
                {
                    int newID = CObjectManager.SP.GetNextID();
                    targetBuildVo.cgameobjid = newID;
                    id = newID;
                }
                else
                {
                    id = targetBuildVo.cgameobjid;
                }

                if (targetBuildVo.star == 3)
                {
                    res_Code = buildConfig.Resource_code[3];
                }
                else
                {
                    res_Code = buildConfig.Resource_code[2];
                }
            }
            bool autoRender = true;
            // bulidstate 1 turns the local autoRender off; the value is passed on to
            // CreateObject2D below.
            if (targetBuildVo.bulidstate == 1)
            {
                autoRender = false;
            }
            bool isAsyCreate = false;
            // Creation is asynchronous only when the world scene is loaded and the call does not
            // come from the world data.
            if (Application.loadedLevel == SceneManager.WORLD_SCENE &&
                !isFromWorldVo)
            {
                isAsyCreate = true;
            }
            // Arguments bind by position. isShow fills vib, the grid key fills key, isAsyCreate
            // fills the autoRender parameter, the local autoRender fills state, and isAsy is the
            // literal true. InitAndRenderObject2DS later uses this key to look up the BuildVo in
            // buildDataMap.
            CObjectManager.SP.CreateObject2D(targetBuildVo.bulidingid, id,
                                             res_Code,
                                             MapEidterInfo.GirdToPix(x, y, CacheManager.SP.worldVo.mapEidterInfo.girdW, CacheManager.SP.worldVo.mapEidterInfo.girdH),
                                             new Vector3(1.0f, 1.0f, 1.0f), -1,
                                             isShow,
                                             MapEidterInfo.GetKeyByPoint(x, y),
                                             isAsyCreate,
                                             EObject2DKind.kind_build,
                                             autoRender,
                                             "r",
                                             true,
                                             -1,
                                             true);
            if (isShow)
            {
                //如果是进城往世界创建，不需要初始时显示建筑
                if (!isFromWorldVo)
                {
                    this.ShowBuilding(targetBuildVo.bulidingcode, isFadeTo: isFadeTo, isFrozenScreen: isFrozenScreen, callBack: callBack);
                }
            }
			// Reports task progress with the building code and star as strings; this runs for
			// every non-null BuildVo, whether it is shown or not.
			TaskManager.SP.addTaskProcess(8,string.Empty,string.Empty + targetBuildVo.bulidingcode,string.Empty+targetBuildVo.star);

        }
    }

    /// <summary>
    /// Clears the BuildVo's show flags before looking for the scene object, so the flags change
    /// even when no object is found; the object's BuildCs does the actual destruction.
    /// </summary>
    public void DestroyBuilding(int buildCode)
    {
        this.SetBuildingNeedCreateWhenGotoWorld(buildCode, false);
        GameObject obj = this.GetBuildingGameObjByBuildCode(buildCode);

        if (obj != null)
        {
            obj.GetComponent<BuildCs>().DestroyBuild();
        }
    }

    /// <summary>
    /// Marks the BuildVo as shown and, when a model name is found, queues a show type under it for
    /// GetShowType. It then reactivates the existing object or asks the wrapper to render. The
    /// callback is handed to BuildCs only when the wrapper already has a main object.
    /// </summary>
    public void ShowBuilding(int buildCode, bool isFadeTo = false, bool isFrozenScreen = false, Action callBack = null)
    {
        SetBuildingNeedCreateWhenGotoWorld(buildCode, true);
        string modelName = this.GetModelNameByBuildCode(buildCode);
        if (modelName != string.Empty)
        {
            BuildingShowType showType = BuildingShowType.RightNow;
            // Frozen screen without fade maps to RightNow: isFadeTo false with isFrozenScreen true
            // gives RightNow, and both true gives FadeTo_FrozenScreen.
            if (isFadeTo == true && isFrozenScreen == true)
            {
                showType = BuildingShowType.FadeTo_FrozenScreen;
            }
            else if (isFadeTo == true)
            {
                showType = BuildingShowType.FadeTo;
            }
            BuildingInfo info = new BuildingInfo();
            info.BuildCode = buildCode;
            info.BuildingShowType = showType;
            // If an entry for this model is still pending, the new show type is dropped, and the
            // earlier one stays until GetShowType consumes it.
            if (_needFadeShowBuildingList.Keys.Contains(modelName) == false)
            {
                _needFadeShowBuildingList.Add(modelName, info);
            }
        }

        CGameObject2D cg2dObj = this.GetBuildingGameObj2DByBuildCode(buildCode);
        if (cg2dObj != null)
        {
            // An existing object is reactivated and marked visible and auto-rendered; without one,
            // the wrapper's RenderObject is called instead.
            if (cg2dObj.m_MainObject != null)
            {
                BuildCs buildCs = cg2dObj.m_MainObject.GetComponent<BuildCs>();
                buildCs.CallBack_AfterShow = callBack;
                cg2dObj.m_MainObject.SetActive(true);
                cg2dObj.Vib = true;
                cg2dObj.AutoRender = true;
            }
            else
            {
                cg2dObj.RenderObject();
            }
        }
    }

    /// <summary>
    /// Clears the show flags, then hides the building through BuildCs with isFade passed on when
    /// the scene object is found. Otherwise it only sets Vib to false on the current variant's
    /// wrapper, with no fade.
    /// </summary>
    public void HideBuilding(int buildCode, bool isFade = false)
    {
        SetBuildingNeedCreateWhenGotoWorld(buildCode, false);
        GameObject buildingGO = this.GetBuildingGameObjByBuildCode(buildCode);

        if (buildingGO != null)
        {
            buildingGO.GetComponent<BuildCs>().HideBuild(isFade);
        }
        else
        {
            BuildVo vo = this.GetBuildVoByBuildCode(buildCode);
            if (vo != null)
            {
                CGameObject2D cg2d = null;
                if (vo.isX_Ray)
                {
                    cg2d = CObjectManager.SP.GetObject2D(vo.cgameobjid_x_ray);
                }
                else
                {
                    cg2d = CObjectManager.SP.GetObject2D(vo.cgameobjid);
                }
                if (cg2d != null)
                {
                    cg2d.Vib = false;
                }
            }
        }
    }

    /// <summary>
    /// Covers building codes 1 through 17 inclusive; a code without a BuildVo only performs lookups
    /// that find nothing.
    /// </summary>
    public void HideAllBuilding()
    {
        for (int i = 1; i <= 17; i++)
        {
            HideBuilding(i, false);
        }
    }
    /// <summary>
    /// Same range as HideAllBuilding, shown with no fade and no callback.
    /// </summary>
    public void ShowAllBuilding()
    {
        for (int i = 1; i <= 17; i++)
        {
            ShowBuilding(i);
        }
    }
    private void ShowBuildingByArray(int[] array)
    {
        foreach (var code in array)
        {
            this.ShowBuilding(code);
        }
    }

    /// <summary>
    /// Duplicate IDs are ignored, so each ID is removed at most once per CleanBuildCGamgeObj2D
    /// call.
    /// </summary>
    public void AddNeedBeCleanID(int objID)
    {
        if (_needBeCleanObj_ID_List.Contains(objID) == false)
        {
            _needBeCleanObj_ID_List.Add(objID);
        }
    }

    /// <summary>
    /// Removes and destroys each gathered wrapper through CObjectManager.RemoveObject2D. The list
    /// itself is kept, and RemoveObject2D does nothing for an ID that is no longer registered, so a
    /// repeated call only repeats the lookups.
    /// </summary>
    public void CleanBuildCGamgeObj2D()
    {
        foreach (var id in _needBeCleanObj_ID_List)
        {
            CObjectManager.SP.RemoveObject2D(id);
        }
    }

    /// <summary>
    /// Pixel position of the building's grid cell, computed with the world's grid width and height;
    /// an unknown code gives the origin.
    /// </summary>
    public Vector3 GetBuildingFatherPositionByCode(int code)
    {
        BuildVo build = SP.GetBuildVoByBuildCode(code);
        if (build != null)
        {
            return MapEidterInfo.GirdToPix(build.xy.x, build.xy.y, CacheManager.SP.worldVo.mapEidterInfo.girdW, CacheManager.SP.worldVo.mapEidterInfo.girdH);
        }

        return new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Runs once: it hides codes 1 to 17, then shows the codes allowed by the current guide step.
    /// Steps 2 and 3 show 7 and 10, and steps 4, 5, 6 and 7 each add one code (9, 12, 11, 8). Step
    /// 8 onward, and any ID not listed such as 0 or a negative one, shows the same ten codes.
    /// </summary>
    public void LoginInit(int nowGuideTaskID)
    {
        if (isInited == false)
        {
            isInited = true;
            HideAllBuilding();
            switch (nowGuideTaskID)
            {
                case 1:
                    //没有建筑
                    //全部隐藏
                    break;
                case 2:
                case 3://开始建筑升级任务
                    //有两栋建筑的显示
                    ShowBuildingByArray(new int[] { 7, 10 });
                    break;
                case 4://开始研究所年度及其红点任务
                    ShowBuildingByArray(new int[] { 7, 10, 9 });
                    break;
                case 5://开始医院年度及其红点任务
                    ShowBuildingByArray(new int[] { 7, 10, 9, 12 });
                    break;
                case 6://三个红点提示
                    ShowBuildingByArray(new int[] { 7, 10, 9, 12, 11 });
                    break;
                case 7://商店任务红点提示
                    ShowBuildingByArray(new int[] { 7, 10, 9, 12, 11, 8 });
                    break;
                case 8://建筑全开
                case 9://建筑全开
                case 10://建筑全开
                case 11://建筑全开
                case 12://建筑全开
                case 13://建筑全开
                case 14://建筑全开
                case 15://建筑全开
                case 16://建筑全开
                    ShowBuildingByArray(new int[] { 7, 10, 9, 12, 11, 8, 2, 13, 14, 15 });
                    break;
                default:
                    //建筑全开
                    ShowBuildingByArray(new int[] { 7, 10, 9, 12, 11, 8, 2, 13, 14, 15 });
                    break;
            }
        }
    }

    /// <summary>
    /// Value stored per model name in _needFadeShowBuildingList; GetShowType reads only its show
    /// type.
    /// </summary>
    private class BuildingInfo
    {
        public BuildingShowType BuildingShowType;
        public int BuildCode;
    }

    /// <summary>
    /// Counts the BuildVos whose isShow is true and returns whether the shown counter has reached
    /// that count. For example, three flagged buildings with a counter of 3 give true, a counter of
    /// 2 gives false, and no flagged buildings give true at once.
    /// </summary>
    public bool IsAllBuildingShowOver()
    {
        int shouldShowBuildingCout = 0;
        foreach (var item in CacheManager.SP.worldVo.buildDataMap.Values)
        {
            if (item.isShow)
            {
                shouldShowBuildingCout = shouldShowBuildingCout + 1;
            }
        }
        return showedBuildingCout >= shouldShowBuildingCout
            ? true : false;
    }

    /// <summary>
    /// Advanced only by PlusShowedCount and set to zero only by ResetShowedCount; it counts calls,
    /// not particular buildings.
    /// </summary>
    private int showedBuildingCout = 0;

    public void PlusShowedCount()
    {
        this.showedBuildingCout ++;
    }

    public void ResetShowedCount()
    {
        this.showedBuildingCout = 0;
    }

    #region 研究所，医院专用
    /// <summary>
    /// Rebuilds a building's normal model at a new star level. It hides the current object without
    /// fade, stores the star, and clears cgameobjid so that CreateBuilding allocates a fresh ID and
    /// picks the resource for the new star. It then shows the building with the target config's
    /// settings. An unknown code only runs the hide.
    /// </summary>
    public void ChangeBuildingStart(int buildingCode, int start_level, PerformParaConfig configForSourceBuilding = null, PerformParaConfig configForTargetBuilding = null, Action callBack = null)
    {
        if(configForSourceBuilding == null)
        {
            configForSourceBuilding = new PerformParaConfig();
            configForSourceBuilding.IsFade = false;
            configForSourceBuilding.IsFrozenScreen = false;
        }
        if(configForTargetBuilding == null)
        {
            configForTargetBuilding = new PerformParaConfig();
            configForTargetBuilding.IsFade = false;
            configForTargetBuilding.IsFrozenScreen = false;
        }

        this.HideBuilding(buildingCode, isFade: false);
        BuildVo vo = this.GetBuildVoByBuildCode(buildingCode);
        if (vo != null)
        {
            vo.star = start_level;
            // The previous wrapper stays registered in CObjectManager under its old ID, hidden;
            // only the BuildVo drops it. cgameobjid_x_ray is left unchanged.
            vo.cgameobjid = 0;

            this.CreateBuilding(vo, isShow: true, isFadeTo: configForTargetBuilding.IsFade, isFrozenScreen: configForTargetBuilding.IsFrozenScreen, isFromWorldVo: false,
                callBack: callBack);
			TaskManager.SP.addTaskProcess(8,string.Empty,string.Empty + vo.bulidingcode,string.Empty+vo.star);
        }
    }
    #endregion

    #region 将军府专用
    /// <summary>
    /// Switches a building to its x-ray variant. The normal variant is hidden first, with the
    /// normal config's fade, while isX_Ray still points at it. isX_Ray is then set, so the
    /// following lookups resolve the x-ray model and ID. An existing x-ray object is shown and a
    /// missing one is created, both with the x-ray config; a building already in x-ray mode skips
    /// the hide.
    /// </summary>
    public void ChangeBuidingToXRay(int buildingCode, PerformParaConfig configForXRay = null, PerformParaConfig configForNormal = null)
    {
        if (configForXRay == null)
        {
            configForXRay = new PerformParaConfig();
            configForXRay.IsFade = false;
            configForXRay.IsFrozenScreen = false;
        }
        if (configForNormal == null)
        {
            configForNormal = new PerformParaConfig();
            configForNormal.IsFade = false;
            configForNormal.IsFrozenScreen = false;
        }

        BuildVo vo = this.GetBuildVoByBuildCode(buildingCode);
        if (vo != null)
        {
            if (vo.isX_Ray == false)
            {
                this.HideBuilding(buildingCode, isFade: configForNormal.IsFade);
                vo.isX_Ray = true;
                GameObject go = this.GetBuildingGameObjByBuildCode(buildingCode);
                if (go != null)
                {
                    ShowBuilding(buildingCode,configForXRay.IsFade,configForXRay.IsFrozenScreen);
                }
                else
                {
                    CreateBuilding(vo,isShow: true, isFadeTo: configForXRay.IsFade, isFrozenScreen: configForXRay.IsFrozenScreen, isFromWorldVo: false, callBack: null);
                }
            }
            else
            {
                GameObject go = this.GetBuildingGameObjByBuildCode(buildingCode);
                if (go != null)
                {
                    ShowBuilding(buildingCode, configForXRay.IsFade, configForXRay.IsFrozenScreen);
                }
                else
                {
                    CreateBuilding(vo, isShow:true, isFadeTo: configForXRay.IsFade, isFrozenScreen: configForXRay.IsFrozenScreen, isFromWorldVo: false, callBack: null);
                }
            }
        }
    }

    /// <summary>
    /// Mirror of ChangeBuidingToXRay: it hides the x-ray variant with the x-ray config's fade
    /// before clearing isX_Ray, then shows or creates the normal variant with the normal config.
    /// </summary>
    public void ChangeBuidingToNormal(int buildingCode, PerformParaConfig configForXRay = null, PerformParaConfig configForNormal = null)
    {
        if (configForXRay == null)
        {
            configForXRay = new PerformParaConfig();
            configForXRay.IsFade = false;
            configForXRay.IsFrozenScreen = false;
        }
        if (configForNormal == null)
        {
            configForNormal = new PerformParaConfig();
            configForNormal.IsFade = false;
            configForNormal.IsFrozenScreen = false;
        }

        BuildVo vo = this.GetBuildVoByBuildCode(buildingCode);
        if (vo != null)
        {
            if (vo.isX_Ray == true)
            {
                this.HideBuilding(buildingCode, isFade: configForXRay.IsFade);
                vo.isX_Ray = false;
                GameObject go = this.GetBuildingGameObjByBuildCode(buildingCode);
                if (go != null)
                {
                    ShowBuilding(buildingCode, configForNormal.IsFade, configForNormal.IsFrozenScreen);
                }
                else
                {
                    CreateBuilding(vo, isShow: true, isFadeTo: configForNormal.IsFade, isFrozenScreen: configForNormal.IsFrozenScreen, isFromWorldVo: false, callBack: null);
                }
            }
            else
            {
                GameObject go = this.GetBuildingGameObjByBuildCode(buildingCode);
                if (go != null)
                {
                    ShowBuilding(buildingCode, configForNormal.IsFade, configForNormal.IsFrozenScreen);
                }
                else
                {
                    CreateBuilding(vo, isShow: true, isFadeTo: configForNormal.IsFade, isFrozenScreen: configForNormal.IsFrozenScreen, isFromWorldVo: false, callBack: null);
                }
            }
        }
    }
    #endregion
}

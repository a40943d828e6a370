/*
 * Wraps one map or battle object whose Unity GameObject is cloned from a loaded asset. The asset
 * is chosen through CacheManager.sourceConfigMap by Code. RefreashRender runs from the constructor
 * and resets all state. It resolves the asset name, then either hands this instance to
 * GameAppCs.SP.InitCGameObjectFunction when the asset is already known, or queues a CAsset load
 * that carries this instance. Init builds the scene object and registers the instance with an
 * added CListener component. Breath, OnTimer and OnMouseUp then act on that object and on the
 * world data found by Key. Destroy removes the object and releases the asset name, so Init must
 * run again before anything shows.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// 2D物体类 
/// </summary>
public class CGameObject2D:IBehaviourListener
{
    #region 参数

    /// <summary>
    /// Root clone made by Init. It is null before Init succeeds and after Destroy, and most methods
    /// then return early.
    /// </summary>
    public GameObject m_MainObject;

    /// <summary>
    /// Init sets this to the same object as m_MainObject. Direction, GetTransForm and Move read
    /// their transform from it.
    /// </summary>
    private GameObject m_ModelObject;

    /// <summary>
    /// Assigned only in Init, so StartTimerCount and EndTimerCount rely on Init having built the
    /// object first.
    /// </summary>
    private CListener behaviour;

    #region Get/Set参数

    /// <summary>
    /// Sent to HttpSendManager.SP.SendCollectCoin when a type 2 building is clicked.
    /// </summary>
    public int ID { get; set; }

    /// <summary>
    /// Key into CacheManager.sourceConfigMap. It picks the model code, the asset folder, the
    /// version and ObjectType.
    /// </summary>
    public int Code { get; set; }

    public int CGameObjID { get; set; }

    /// <summary>
    /// CGameObject不带路径的名字
    /// </summary>
    public string CGameObjName { get; protected set; }

    /// <summary>
    /// Lookup key for buildDataMap, InparkingMap, OutparkingMap and ecDragonDataMap in OnMouseUp
    /// and OnTimer.
    /// </summary>
    public int Key { get; set; }

    /// <summary>
    /// When this is true and the asset is already known, RefreashRender renders at once through
    /// InitCGameObjectFunction.
    /// </summary>
    public bool AutoRender { get; set; }

    public string Name { get; protected set; }
    /// <summary>
    /// 模型类型
    /// </summary>
    public EObject2DType ObjectType { get; protected set; }

    /// <summary>
    /// kind_dragon adds "_" plus Dir to the asset name and skips the sorting-order step. In
    /// Battle2DScene it also adds a head and the move effect. Init enqueues kind_build names into
    /// LoadManager.SP.assetName.
    /// </summary>
    public EObject2DKind ObjectKind { get; protected set; }



    /// <summary>
    /// 模型Code
    /// </summary>
    public string ModelCode { get; protected set; }
    /// <summary>
    /// 建筑物脚本
    /// </summary>
    public BuildCs BuildCs { get; private set; }

    /// <summary>
    /// 动画状态
    /// </summary>
    public bool State { get; set; }

    /// <summary>
    /// 龙方向
    /// </summary>
    public string Dir { get; protected set; }
    /// <summary>
    /// sprite组件
    /// </summary>
    public UnityEngine.SpriteRenderer Spr { get; protected set; }
    /// <summary>
    /// 死亡状态
    /// </summary>
    public int Die { get; set; }
    /// <summary>
    /// 血量状态
    /// </summary>
    public int Hp { get; set; }
    /// <summary>
    /// 透明度
    /// </summary>
    public float Aph { get; protected set; }
    /// <summary>
    /// 头脚本
    /// </summary>
    public HeadCs headCs { get; set; }
    /// <summary>
    /// 头物体
    /// </summary>
    public GameObject headObj { get; set; }
    /// <summary>
    /// 头位置
    /// </summary>
    public Vector3 headPos { get; set; }

    /// <summary>
    /// 移动特效脚本
    /// </summary>
    public BackEffectCs backEffectCs { get; protected set; }
    /// <summary>
    /// 飞机位串中
    /// </summary>
    public int PositionIndex { get; set; }

    /// <summary>
    /// 资源名字
    /// </summary>
    public string SourceName { get; set; }

    /// <summary>
    /// 龙名字
    /// </summary>
    public string DragonName { get; set; }

    /// <summary>
    /// 评价
    /// </summary>
    public string Quality { get; set; }

    public int FightValue { get; set; }
    #endregion

    #region 非Get/Set参数

    /// <summary>
    /// 初始化位置
    /// </summary>
    public Vector3 Pos;

    /// <summary>
    /// 初始化缩放
    /// </summary>
    public Vector3 Scale;

    /// <summary>
    /// 层级
    /// </summary>
    public int Layer { get; set; }

    /// <summary>
    /// 震动
    /// </summary>
    public bool Vib { get; set; }

    /// <summary>
    /// A value of -1 makes Init leave the render order alone. Any other value goes to ChanageDepth
    /// right after cloning.
    /// </summary>
    public int Depth { get; set; }

    public bool ChangeDepthID { get; set; }

    /// <summary>
    /// 是否已经被创建过
    /// </summary>
    public bool Created { get; set; }
    #endregion

    #endregion

    #region 构造函数

    /// <summary>
    /// All setup is delegated to RefreashRender, so constructing an instance can already start an
    /// asset load or an immediate render.
    /// </summary>
    public CGameObject2D(int id,int cgameobjid ,int code, Vector3 pos, Vector3 scale,int layer = -1,bool vib = false,
        int key = 0,bool autoRender =false,EObject2DKind kind = EObject2DKind.kind_build,bool state =true,string dir="r",bool isAsy =false,
        int depth = -1,bool changeDepthID =true)
    {
        RefreashRender(id, cgameobjid, code, pos, scale, layer, vib,key, autoRender, kind,state,dir,isAsy,depth, changeDepthID);
    }
    #endregion
    /// <summary>
    /// 初始化移动特效
    /// </summary>
    public void addMoveEffects()
    {
        // Each call adds another BackEffectCs component. Init calls it only for dragons inside
        // Battle2DScene.
        this.backEffectCs = m_MainObject.AddComponent(typeof(BackEffectCs)) as BackEffectCs;
    }

    /// <summary>
    /// 绘制物体
    /// </summary>
    public void Init(string name, Vector3 vec3, Vector3 scale, int layer = -1, bool vib = true, bool changeDepthID = true)
    {
        // Builds only when no object exists yet and the loader holds an asset under name.
        // Otherwise only the visibility call at the end runs.
        if (m_MainObject == null && LoadManager.SP.ContainsKeyFromSources(name))
        {
            if (!this.Created)
            {
                this.Created = true;
            }
            //资源克隆
            m_MainObject = LoadManager.SP.CreateSourceByName(name) as GameObject;
            // The clone is renamed to the asset name so it can be found by that name in the scene.
            m_MainObject.name = name;
            // Main and model are one object here, which is why Destroy's second DestroyImmediate
            // is skipped. A destroyed Unity object compares equal to null.
            m_ModelObject = m_MainObject;
           
            // The depth is applied before the layer and position, so a later ChanageLayer2 does
            // not undo it.
            if (Depth != -1)
            {
                ChanageDepth(Depth, changeDepthID);
            }
            //设置信息
            this.Layer = layer;
            this.Vib = vib;
            //设置坐标
            Position = vec3;
            this.Scale = scale;
            m_MainObject.transform.localScale = scale;
            //是否修改层级
            if (layer != -1)
            {
                ChanageLayer2(layer);
            }
            //获取渲染组件
            Spr =m_MainObject.GetComponent(typeof(UnityEngine.SpriteRenderer)) as UnityEngine.SpriteRenderer;

            if (Spr == null)
            {
                Spr = m_MainObject.transform.GetComponentsInChildren<UnityEngine.SpriteRenderer>().FirstOrDefault();
            }

            if (ObjectKind != EObject2DKind.kind_dragon)
            {
                if (Spr != null)
                    {
                        // Objects lower on the map draw in front. For example, with mapH 100, an
                        // object at y 30 gets order 70 and one at y 60 gets 40.
                        Spr.sortingOrder = (int)CacheManager.SP.worldVo.mapEidterInfo.mapH - (int)vec3.y;
                    }
            }
            else
            {
                // Heads and move effects are added only when the active scene is Battle2DScene.
                if (Application.loadedLevelName == "Battle2DScene")
                {
                    //将头像添加上去
                    FightManager.SP.battleUICs.CreateHead(this);
                    //添加移动特效
                    addMoveEffects();
                }
            }

            //添加心跳
            behaviour = m_MainObject.AddComponent(typeof(CListener)) as CListener;
            behaviour.AddListener(this);
            //获取动画列表
            this.BuildCs = m_MainObject.GetComponentInChildren(typeof(BuildCs)) as BuildCs;
            if (this.BuildCs == null)
            {
                this.BuildCs = m_MainObject.GetComponentInChildren(typeof(BuildCs)) as BuildCs;
            }
            if (this.BuildCs != null)
            {
                // Applies the State stored by RefreashRender or ControllAnimator to the building
                // animator that was just found.
                ControllAnimator(this.State);
            }
            this.Aph = 1;
            Debug.Log("                                                                             物体创建完成"+name);
            if (this.ObjectKind == EObject2DKind.kind_build)
            {
                // Only building assets are recorded in the loader's assetName queue.
                LoadManager.SP.assetName.Enqueue(name);
            }
        }
        // This runs even when nothing was created, in which case SetVisible returns false and the
        // object stays absent.
        this.SetVisible(vib);
    }

    /// <summary>
    /// 刷新信息
    /// </summary>
    public void RefreashRender(int id, int cgameobjid, int code, Vector3 pos, Vector3 scale, int layer = -1, bool vib = false,
        int key = 0, bool autoRender = false, EObject2DKind kind = EObject2DKind.kind_build, bool state = true, string dir = "r",bool isAsy =false, 
        int depth = -1,bool changeDepthID =true)
    {
        // Every call resets identity, placement, Die to 0 (alive), Aph to opaque and Created to
        // false, even for an unknown code.
        ID = id;
        Code = code;
        CGameObjID = cgameobjid;
        ObjectKind = kind;
        AutoRender = autoRender;
        Key = key;
        State = state;
        Layer = layer;
        Pos = pos;
        Scale = scale;
        Vib = vib;
        Depth = depth;
        ChangeDepthID = changeDepthID;
        Die = 0;
        Aph = 1;
        Created = false;
        // Non-dragon kinds keep whatever Dir was set before, because the default "r" is applied
        // only to dragons.
        if (kind == EObject2DKind.kind_dragon)
        {
            Dir = dir;
        }
        // For an unknown code the method stops here, and CGameObjName and ObjectType keep their
        // earlier values.
        if (CacheManager.sourceConfigMap.ContainsKey(code))
        {
            var sourceConfig = CacheManager.sourceConfigMap[code];
            // Config Type 0 maps to a plain object. Every other value maps to a cartoon.
            if (sourceConfig.Type == 0)
            {
                ObjectType = EObject2DType.eOT_Object;
            }
            else
            {
                ObjectType = EObject2DType.eOT_Cartoon;
            }
            string name;

            if (kind != EObject2DKind.kind_dragon)
            {
                name  = sourceConfig.ModelCode;
            }
            else
            {
                // Dragon assets are stored per direction. For example, model code "d1" with Dir
                // "r" gives the name "d1_r".
                name = sourceConfig.ModelCode + "_" + Dir;
            }
            // If the loader already knows this name, nothing is loaded again. The existing source
            // is reused.
            bool sameFlag = LoadManager.SP.CheckedSameAssetByKey(name);

            if (sameFlag)
            {

                var gameObj = LoadManager.SP.GetSourceByName(name);
                if (kind != EObject2DKind.kind_dragon)
                {
                    name = sourceConfig.ModelCode;
                }
                else
                {
                    name = sourceConfig.ModelCode + "_" + Dir;
                }
                CGameObjName = name;
                // Renders now only when the source exists and AutoRender was requested. Otherwise
                // the caller must call Init later.
                if (gameObj != null && autoRender)
                {
                    GameAppCs.SP.InitCGameObjectFunction(this);
                }
            }
            else
            {
                #region 动态加载
                if (kind != EObject2DKind.kind_dragon)
                {
                    if (!LoadManager.SP.CheckedSameAssetByKey(name))
                    {
                        // Asset type 2 with the configured version. The loader gets the model name
                        // and a bundle path.
                        CAsset asset = new CAsset();
                        asset.type = 2;
                        asset.ver = sourceConfig.Ver;
                        if (kind != EObject2DKind.kind_dragon)
                        {
                            asset.name = sourceConfig.ModelCode;
                            // An empty or null folder is left out. For example, folder "b/" and
                            // model "m1" give localAppSourcePathURL + "b/m1.unity3d".
                            if (sourceConfig.Dir != null && sourceConfig.Dir != string.Empty)
                            {
                                asset.source = LoadManager.localAppSourcePathURL + sourceConfig.Dir + sourceConfig.ModelCode + ".unity3d";
                            }
                            else
                            {
                                asset.source = LoadManager.localAppSourcePathURL + sourceConfig.ModelCode + ".unity3d";
                            }
                        }
                        else
                        {
                            asset.name = sourceConfig.ModelCode + "_" + Dir;
                            asset.source = LoadManager.localAppSourcePathURL + sourceConfig.Dir + asset.name + ".unity3d";
                        }
                        // The name is recorded before the load finishes, so Destroy and
                        // ReBuildRender compare against the requested asset.
                        CGameObjName = asset.name;
                        // Lets the loader hand the loaded asset back to this instance.
                        asset.cGameObject = this;
                        // Asynchronous loads start at once with isWhile false. Otherwise the asset
                        // is registered as a one-item load task.
                        if (isAsy)
                        {
                            asset.isWhile = false;
                            LoadManager.SP.StartAsyLoad(asset);
                        }
                        else
                        {
                            List<CAsset> assets = new List<CAsset>();
                            assets.Add(asset);
                            LoadManager.SP.RegisterLoadTask(assets);
                        }
                    }
                }
                else
                {
                    if (!LoadManager.SP.CheckedSameAssetByKey(name))
                    {
                        CAsset asset = new CAsset();
                        asset.type = 2;
                        asset.ver = sourceConfig.Ver;
                        if (kind != EObject2DKind.kind_dragon)
                        {
                            asset.name = sourceConfig.ModelCode;
                            if (sourceConfig.Dir != null && sourceConfig.Dir != string.Empty)
                            {
                                asset.source = LoadManager.localAppSourcePathURL + sourceConfig.Dir + sourceConfig.ModelCode + ".unity3d";
                            }
                            else
                            {
                                asset.source = LoadManager.localAppSourcePathURL + sourceConfig.ModelCode + ".unity3d";
                            }
                        }
                        else
                        {
                            // C# string concatenation treats a null folder as empty, so a dragon
                            // path with no folder is base + "d1_r.unity3d".
                            asset.name = sourceConfig.ModelCode + "_" + Dir;
                            asset.source = LoadManager.localAppSourcePathURL + sourceConfig.Dir + asset.name + ".unity3d";
                        }
                        
                        CGameObjName = asset.name;
                        asset.cGameObject = this;
                        if (isAsy)
                        {
                            asset.isWhile = false;
                            LoadManager.SP.StartAsyLoad(asset);
                        }
                        else
                        {
                            List<CAsset> assets = new List<CAsset>();
                            assets.Add(asset);
                            LoadManager.SP.RegisterLoadTask(assets);
                        }
                    }
                }
                #endregion
            }
        }


    }

    /// <summary>
    /// 开始渲染建筑物
    /// </summary>
    public void RenderObject()
    {
        // Only sets flags. It does not create the object; that still needs Init.
        AutoRender =true;
        Vib = true;
    }

    /// <summary>
    /// 建筑动画状态切换
    /// </summary>
    public void ControllAnimator(bool st)
    {
        // State is stored even without BuildCs, so Init applies it once the building script is
        // found.
        State = st;
        if(this.BuildCs != null)
        {
            if (!State)
            {
                this.BuildCs.StopAnimator();
            }
            else
            {
                this.BuildCs.PlayAnimator();
            }
        }
    }

    /// <summary>
    /// 刷新建筑皮肤
    /// </summary>
    /// <param name="name"></param>
    /// <param name="vec3"></param>
    /// <param name="scale"></param>
    public void ReBuildRender(string name,Vector3 vec3, Vector3 scale)
    {
        // Rebuilds only when the skin name changes. Destroy releases the old asset, then Init runs
        // with its defaults: layer -1 and visible.
        if (name != CGameObjName)
        {
            Destroy();
            CGameObjName = name;
            Init(name,vec3, scale);
        }
    }

    /// <summary>
    /// 是否出现
    /// </summary>
    public bool IsAppear
    {
        // Set by OnAppear and cleared by OnDisappear.
        get;
        protected set;
    }

    #region 心跳方法

    /// <summary>
    /// 呼吸
    /// </summary>
    public virtual void Breath()
    {
        //死亡状态
        if (Die == 1||Die == 2)
        {
            // Without a sprite the fade never advances, so Die stays at 1 or 2.
            if (Spr != null)
            {
                if (Die == 1)
                {
                    // Stage 1 fades from 1 by 0.04 per call, about 25 calls. At 0 it moves to
                    // stage 2 and restores full opacity.
                    Aph = Aph - 0.04f;
                    if (Aph <= 0)
                    {
                        Die = 2;
                        Aph = 1;
                    }
                }
                else
                {
                    // Stage 2 fades again. Reaching 0 sets Die 3, leaves the sprite invisible and
                    // hides the head, and later calls change nothing.
                    Aph = Aph - 0.04f;
                    if (Aph <= 0)
                    {
                        Die = 3;
                        
                        Aph = 0;
                        if (headObj != null)
                        {
                            headObj.SetActive(false);
                        }
                            
                    }
                }

                // Tint is reset to white with the current alpha, so any other sprite color is
                // replaced while fading.
                Spr.color = new Color(1f, 1f, 1f, Aph);
            }
        }
    }


    /// <summary>
    /// 改变层级
    /// </summary>
    /// <param name="layer"></param>
    public void ChanageDepth(int layer,bool changeDepthID =true)
    {
        // Requires m_MainObject to exist. Only the first renderer returned gets the new order and,
        // when asked, sorting layer ID 2.
        Renderer[] renders = m_MainObject.GetComponentsInChildren<Renderer>();
        if (renders.Length > 0)
        {
            renders[0].sortingOrder = layer;
            if (changeDepthID)
            {
                renders[0].sortingLayerID = 2;
            }
        }
    }
    #endregion

    #region  层级切换
    /// <summary>
    /// 层级切换
    /// </summary>
    /// <param name="layer"></param>
    public void ChanageLayer2(int layer)
    {
        // Layer is stored even when no object exists yet, so a later Init or caller can reuse it.
        Layer = layer;
        if (m_MainObject != null)
        {
            // Includes the root transform. Every object in the hierarchy moves to the layer,
            // except those already on layer 15.
            Transform[] trans = m_MainObject.GetComponentsInChildren<Transform>();
            for (int i = 0; i < trans.Length; i++)
			{
                if (trans[i].gameObject.layer != 15)
                {
                    trans[i].gameObject.layer = layer;
                }	
			}            
        }
    }

    public void ChangeMaterialsShader(bool flag)
    {
    }

    public void ChangeAphl(float aph = 0)
    {
    }
    #endregion

    #region 物体动作

    /// <summary>
    /// 死亡
    /// </summary>
    public void Death(int type =2)
    {
        
        // Die 1 starts the two-stage fade that Breath carries out. The background shake uses type,
        // which defaults to 2.
        Die = 1;
        FightManager.SP.battleCs.ShakeBg(type);
    }
    #endregion

    #region 设置方法
    /// <summary>
    /// 设置 是否可见
    /// </summary>
    /// <param name="IsVisible"></param>
    /// <returns></returns>
    public bool SetVisible(bool bIsVisible)
    {
        // Returns false when there is no object to show or hide.
        if (m_MainObject != null)
        {
            m_MainObject.SetActive(bIsVisible);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否可见
    /// </summary>
    /// <returns></returns>
    public bool IsVisible()
    {
        // False whenever the object has not been created.
        return m_MainObject != null && m_MainObject.active == true;
    }

    /// <summary>
    /// 销毁对象
    /// </summary>
    public void Destroy()
    {
        // The name is captured first because the asset entry must be released under the current
        // CGameObjName.
        string name = this.CGameObjName;
        if ( m_MainObject != null)
        {
            GameObject.DestroyImmediate(m_MainObject);
            if (m_ModelObject != null)
            {
                GameObject.DestroyImmediate(m_ModelObject);
            }
            
        }

        // Both references are cleared so IsCreated, Move and the attach methods treat the instance
        // as empty.
        m_MainObject = null;
        m_ModelObject = null;
        // The loader is told to drop the source even when no scene object existed.
        LoadManager.SP.DelSourceByName(name,false);
    }

    /// <summary>
    /// object是否已完成创建
    /// </summary>
    public bool IsCreated()
    {
        // True only between a successful Init and the next Destroy.
        return m_MainObject != null && m_ModelObject != null;
    }

    /// <summary>
    /// 位置设置获取
    /// </summary>
    public Vector3 Position
    {
        // Reads the live transform when present, else the cached Pos from the constructor or the
        // last set.
        get
        {
            if (m_MainObject != null)
            {
                return m_MainObject.transform.position;
            }
            else
            {
                return Pos;
            }
        }
        set
        {
            Pos = value;
            if (m_MainObject != null)
            {
                m_MainObject.transform.position = value;
            }
        }
    }

    /// <summary>
    /// 方向设置获取
    /// </summary>
    public Vector3 Direction
    {
        get
        {
            // Returns Euler angles in degrees, or zero when no model exists. The setter is ignored
            // in that case.
            if (m_ModelObject != null)
            {
                return m_ModelObject.transform.eulerAngles;
            }
            else
            {
                return Vector3.zero;
            }
        }
        set
        {
            if (m_ModelObject != null)
            {
                m_ModelObject.transform.rotation = Quaternion.Euler(value);
            }
        }
    }

    /// <summary>
    /// 获取变形器
    /// </summary>
    /// <returns></returns>
    public Transform GetTransForm()
    {
        if (m_ModelObject != null)
        {
            return m_ModelObject.transform;
        }
        return null;
    }
    #endregion

    #region 物体移动
    /// <summary>
    /// 物体移动
    /// </summary>
    /// <param name="motion">Motion.</param>
    public void Move(Vector3 motion)
    {
        // Does nothing before Init, after Destroy or for a zero motion.
        if (m_MainObject == null || m_ModelObject == null)
        {
            return;
        }
        if (motion == Vector3.zero)
        {
            return;
        }
        Vector3 dst = m_ModelObject.transform.position + new Vector3(motion.x, 0, motion.z);
        dst.y = m_ModelObject.transform.position.y;

        // Turns only toward horizontal motion. A purely vertical motion translates without
        // rotating.
        if ((motion.x != 0) || (motion.z != 0))
        {
            RotateTowards(new Vector3(motion.x, 0, motion.z));
        }

        // The full motion, including y, is applied in world space.
        m_MainObject.transform.Translate(motion, Space.World);
    }

    protected virtual void RotateTowards(Vector3 dir)
    {
        Quaternion curRot = m_MainObject.transform.rotation;
        Quaternion targetRot = Quaternion.LookRotation(dir);
        // Moves a fraction of the way each call. With a fixedDeltaTime of 0.02 that is 0.16 of the
        // remaining angle.
        curRot = Quaternion.Slerp(curRot, targetRot, 8.0f * Time.fixedDeltaTime);
        Vector3 v = curRot.eulerAngles;
        // Pitch and roll are cleared so the object only turns around its vertical axis.
        v.z = 0f;
        v.x = 0f;
        curRot = Quaternion.Euler(v);
        m_MainObject.transform.rotation = curRot;
    }
    #endregion

    #region 挂接物体
    /// <summary>
    /// 挂接物体
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="localPos"></param>
    /// <param name="bLookAtMe"></param>
    /// <returns></returns>
    public bool AttachObject(GameObject obj, Vector3 localPos, bool bLookAtMe = false,bool isHead = false)
    {
        // Returns false when either object is missing.
        if (m_MainObject == null || obj == null)
        {
            return false;
        }

        

        // A head attachment is remembered along with its HeadCs component, and Breath hides it
        // after death.
        if (isHead)
        {
            headObj = obj;

            if (obj !=null)
            {
                headCs = headObj.GetComponent<HeadCs>();
            }
        }


        // obj becomes a child of this object, placed at localPos with unit scale.
        obj.transform.parent = m_MainObject.transform;
        obj.transform.localPosition = localPos;
        obj.transform.localScale = Vector3.one;
        if (bLookAtMe)
        {
            obj.transform.LookAt(m_MainObject.transform);
        }

        // A child attached to a hidden object is deactivated as well, so it stays hidden when this
        // object is shown again.
        if (!IsVisible())
        {
            obj.SetActiveRecursively(false);
        }

        return true;
    }

    /// <summary>
    /// 挂接物体2
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="localPos"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool AttachObject2(GameObject obj, Vector3 localPos, int type = 0)
    {
        if (m_MainObject == null || obj == null)
        {
            return false;
        }
        // The reverse of AttachObject: this object becomes a child of obj.
        m_MainObject.transform.parent = obj.transform;
        m_MainObject.transform.localPosition = localPos;
        // Type 1 keeps the current local scale. Other types reset it to one.
        if (type != 1)
        {
            m_MainObject.transform.localScale = new Vector3(1,1,1);
        }

        if (!IsVisible())
        {
            m_MainObject.SetActive(false);
        }

        return true;
    }
    #endregion

    #region 绘制设置
    /// <summary>
    /// 设置动画精灵
    /// </summary>
    /// <param name="k">层级</param>
    public bool SetSpriteRender(int k, bool en = true)
    {
        if (m_MainObject == null)
        {
            return false;
        }
        UnityEngine.SpriteRenderer sprite = m_MainObject.GetComponentInChildren<UnityEngine.SpriteRenderer>();
        // Caps the order at 2 with no lower bound. For example, k = 5 gives 2 and k = -3 gives -3.
        if (k < 2)
        {
            sprite.sortingOrder = k;
        }
        else
        {
            sprite.sortingOrder = 2;
        }
        return true;
    }
    #endregion
    #region 动画播放
    public void PlayAnimation(EAnimName name)
    {

    }

    /// <summary>
    /// 切入屏幕绘制
    /// </summary>
    public virtual void OnAppear()
    {
        // Only records the flag. It does not create the object.
        IsAppear = true;
    }

    /// <summary>
    /// 移出屏幕销毁
    /// </summary>
    public virtual void OnDisappear()
    {
        // Leaving the screen destroys the object, so showing it again needs a new Init.
        Destroy();
        IsAppear = false;
    }

    #endregion

    #region 脚本事件处理
    public virtual void OnMonoAwake()
    {

    }

    public virtual void OnMonoStart()
    {

    }

    public virtual void OnMonoUpdate()
    {

    }

    public virtual void OnMonoDestroy()
    {

    }

    public virtual void OnMouseOver()
    {

    }

    /// <summary>
    /// 点击事件处理
    /// </summary>
    public virtual void OnMouseUpAsButton()
    {
    }

    public virtual void OnMouseEnter()
    {

    }

    /// <summary>
    /// 鼠标点击事件
    /// </summary>
    public virtual void OnMouseUp()
    {
        // Click routing depends on Key and on whether a friend's home is open. The first matching
        // map wins: own buildings, then the friend's inner trade points, then own outer trade
        // points, then trade dragons.
        if (!CacheManager.SP.isInFriendHome && CacheManager.SP.worldVo.buildDataMap.ContainsKey(Key))
        {
            BuildVo build = CacheManager.SP.worldVo.buildDataMap[Key];
            // Buildings without a config ignore the click.
            if (build.Config != null)
            {

                // Config.Type picks the building's action.
                if (build.Config.Type == 1)
                {
                    Debug.Log("点到了居民建筑");
                }
                else if (build.Config.Type == 2)
                {
                    Debug.Log("点到了商业建筑");
                    HttpSendManager.SP.SendCollectCoin(this.ID);
                }
                else if (build.Config.Type == 3)
                {
                    // In the x-ray guide state, each building code sets a guide step, sends a
                    // guide battle code, hides the lead and restores the building. It then marks
                    // the next building as x-ray.
                    if (build.isX_Ray)
                    {
                        if (build.bulidingcode == 2)
                        {
                            NewbieGuideManager.Instance.stepID = 2;
                            HttpSendManager.SP.SendGuideBattle(5003);
                            NewbieGuideManager.Instance.HideLead();
                            BuildingManager.SP.ChangeBuidingToNormal(2);
                            BuildingManager.SP.ChangeBuidingToXRay(15);
                        }
                        else if (build.bulidingcode == 13)
                        {
                            NewbieGuideManager.Instance.stepID = 4;
                            HttpSendManager.SP.SendGuideBattle(5005);
                            NewbieGuideManager.Instance.HideLead();
                            BuildingManager.SP.ChangeBuidingToNormal(13);
                            BuildingManager.SP.ChangeBuidingToXRay(14);
                        }
                        else if (build.bulidingcode == 14)
                        {
                            NewbieGuideManager.Instance.stepID = 5;
                            HttpSendManager.SP.SendGuideBattle(5006);
                            NewbieGuideManager.Instance.HideLead();
                            BuildingManager.SP.ChangeBuidingToNormal(14);
                        }
                        else if (build.bulidingcode == 15)
                        {
                            NewbieGuideManager.Instance.stepID = 3;
                            HttpSendManager.SP.SendGuideBattle(5004);
                            NewbieGuideManager.Instance.HideLead();
                            BuildingManager.SP.ChangeBuidingToNormal(15);
                            BuildingManager.SP.ChangeBuidingToXRay(13);
                        }
                        // The mask is shown for any x-ray type 3 building, even one whose code
                        // matches none of the cases above.
                        NewbieGuideManager.Instance.ShowMask();
                    }
                    else
                    {
                        // FactoryManager gets the key and building data before the building view
                        // opens.
                        FactoryManager.SP.resourceCode = this.Key;
                        FactoryManager.SP.vo = build;
                        FactoryManager.SP.ShowBulid(build.bulidingid);
                    }
                }
                else if (build.Config.Type == 4)
                {
                    Debug.Log("点到了未开垦建筑");
                }
                else if (build.Config.Type == 5)
                {
                    Debug.Log("点到了待出售建筑");
                    HttpSendManager.SP.SendBuyPlane(0);
                }
                else if (build.Config.Type == 6)
                {
                    Debug.Log("点到了待建造建筑");
                    ArrayList l = new ArrayList();
                    l.Add(this.ID);
                }
                else if (build.Config.Type == 7)
                {
                    Debug.Log("点到了主基地");
                    // Package data is prepared only for a main base that is not in x-ray state.
                    if (!build.isX_Ray)
                    { 
                        PackageCs_New.PrepareData(1);
                    }
                    if (NewbieGuideManager.Instance.isGuide && !TaskManager.SP.isGuideOver)
                    {
                        NewbieGuideManager.Instance.ShowMask();
                        if (NewbieGuideManager.Instance.newbieGuideID == 2)
                        {
                            NewbieGuideManager.Instance.nowGuide.clickNo = 2;
                        }
                    }
                }
                else if (build.Config.Type == 8)
                {
                    Debug.Log("生物能源中心");
                    if (build.isX_Ray)
                    {
                        BuildingManager.SP.ChangeBuidingToNormal(8);
                        HttpSendManager.SP.SendGuideBattle(5002);
                        NewbieGuideManager.Instance.HideLead();
                    }
                    else
                    {
                        GameAppCs.SP.Ui2dManager.ShowUIByName2(StorageUI.NAME, true, 2);
                    }
                }
                else if (build.Config.Type == 9)
                {
                    Debug.Log("战斗龙装配中心");
                    // With no weapons loaded yet, asks the server for the package. Otherwise it
                    // goes straight to the army screen.
                    if (CacheManager.SP.worldVo.weaponsGet.Count == 0)
                    {
                        System.Text.StringBuilder json = new System.Text.StringBuilder();
                        LitJson.JsonWriter w = new LitJson.JsonWriter(json);
                        // The request body has the form {"ucode":<user
                        // code>,"type":"2","from":"2"}.
                        w.WriteObjectStart();
                        w.WritePropertyName("ucode");
                        w.Write(CacheManager.SP.userVo.ucode);
                        w.WritePropertyName("type");
                        w.Write("2");
                        w.WritePropertyName("from");
                        w.Write("2");
                        w.WriteObjectEnd();
                        string jsonmsg = json.ToString();
                        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.getPackage", jsonmsg, true, false, string.Empty);
                    }
                    else
                    {
                        GameAppCs.SP.GotoArmy();
                    }
                }
                else if (build.Config.Type == 10)
                {
                    Debug.Log("恐龙孵化中心");
                    if (build.isX_Ray)
                    {
                        // The same fade and frozen-screen settings are passed for both effect
                        // arguments of the restore.
                        BuildingManager.PerformParaConfig OldEffect = new BuildingManager.PerformParaConfig();
                        OldEffect.IsFade = true;
                        OldEffect.IsFrozenScreen = true;

                        NewbieGuide_1.isClickKongLongFuHuaZhongXin = true;

                        BuildingManager.SP.ChangeBuidingToNormal(10, OldEffect, OldEffect);
                        NewbieGuideManager.Instance.ShowMask();
                        NewbieGuideManager.Instance.nowGuide.clickNo = 2;
                    }
                    else
                    {
                        HttpSendManager.SP.SendGoDna(true);
                        if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 2)
                        {
                            // Guide 2 moves one step forward on this click.
                            NewbieGuideManager.Instance.stepID++;
                            NewbieGuideManager.Instance.ShowMask();
                            NewbieGuideManager.Instance.nowGuide.clickNo = 7;
                        }
                        if (NewbieGuideManager.Instance.isGuide && (NewbieGuideManager.Instance.newbieGuideID == 9 || NewbieGuideManager.Instance.newbieGuideID == 13 || NewbieGuideManager.Instance.newbieGuideID == 14 || NewbieGuideManager.Instance.newbieGuideID == 15))
                        {
                            NewbieGuideManager.Instance.ShowMask();
                        }
                    }
                }
                else if (build.Config.Type == 11)
                {
                    Debug.Log("科技研发中心");
                    // During guide 6 the mask is shown whatever the building's state.
                    if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 6)
                    {
                        NewbieGuideManager.Instance.ShowMask();
                    }
                    if (build.isX_Ray)
                    {
                        BuildingManager.SP.ChangeBuidingToNormal(11);
                        HttpSendManager.SP.SendGuideBattle(5001);
                        NewbieGuideManager.Instance.HideLead();
                    }
                    else
                    {
                        HttpSendManager.SP.SendRefleshequip();
                    }
                }
                else if (build.Config.Type == 12)
                {
                    Debug.Log("资源交易中心");
                    if (build.isX_Ray)
                    {
                        if (NewbieGuideManager.Instance.isGuide)
                        {
                            switch (NewbieGuideManager.Instance.newbieGuideID)
                            {
                                // Only guide 4 reacts to an x-ray trade center. Other guide ids do
                                // nothing.
                                case 4:
                                    NewbieGuideManager.Instance.stepID = 2;
                                    HttpSendManager.SP.SendGuideBattle(5000);
                                    NewbieGuideManager.Instance.HideLead();
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Outside the guide the store opens. During the guide a normal click does
                        // nothing.
                        if (!NewbieGuideManager.Instance.isGuide)
                        {
                            GameAppCs.SP.GotoStore();
                        }
                    }
                }
                else if (build.bulidingcode == 16)
                {
                    Debug.Log("点到了内贸易点");
                }
                else if (build.bulidingcode == 17)
                {
                    Debug.Log("点到了外贸易点");
                }
            }
        }
        else if (CacheManager.SP.isInFriendHome && CacheManager.SP.worldVo.InparkingMap.ContainsKey(Key))
        {
            Debug.Log("点到了好友上自己的内贸点");
            InparkingVo inparking = TradeWorldManager.SP.InparkingMap[Key];
            TradeWorldManager.SP.SendHarvest(inparking);
        }
        else if (!CacheManager.SP.isInFriendHome && CacheManager.SP.worldVo.OutparkingMap.ContainsKey(Key))
        {
            Debug.Log("dbg:点中了外贸点");
            OutparkingVo outparkingVo = CacheManager.SP.worldVo.OutparkingMap[Key];
            Debug.Log("dbg:         外贸点ID" + outparkingVo.Outparkingid);
            // Isbusy 0 means the point is free. The point is marked for trading and the friend
            // trade UI opens.
            if (outparkingVo.Isbusy == 0)    //还没有派遣贸易龙 贸易龙已经回老巢了
            {

                //贸易点绑定到好友 
                TraderManager.SP.isTrading = true;
                TraderManager.SP.outtradeid = outparkingVo.Outparkingid;


                Debug.Log("                 绑定到好友的贸易点");

                GameAppCs.SP.Ui2dManager.ShowUIByName2(FriendTradeUI.NAME, true, 2);
                if (NewbieGuideManager.Instance.isGuide)
                {
                    NewbieGuideManager.Instance.ShowMask();
                }
            }
            else //贸易龙出去了
            {
                // The dragon code is turned into a string and parsed back to an int key. For
                // example, 301 becomes "301" and then 301 again in tradeDragonConfigMap.
                TraderManager.SP.dragonid = CacheManager.SP.worldVo.ecDragonDataMap[outparkingVo.Econdragonid].econdragonid;
                TraderManager.SP.dragoncode = "" + CacheManager.SP.worldVo.ecDragonDataMap[outparkingVo.Econdragonid].econdragoncode;
                TraderManager.SP.myConfig = CacheManager.tradeDragonConfigMap[int.Parse(TraderManager.SP.dragoncode)];

                TraderManager.SP.dragonid = outparkingVo.Econdragonid;
                TraderManager.SP.outtradeid = outparkingVo.Outparkingid;
                TraderManager.SP.friend_ucode = outparkingVo.Frienducode;
                // Marks this as a harvest click before RefleshEconDragon(true) runs.
                TraderManager.SP.isClickHarvest = true;

                TraderManager.SP.RefleshEconDragon(true);
                if (NewbieGuideManager.Instance.isGuide)
                {
                    NewbieGuideManager.Instance.ShowMask();
                }
            }
        }
        else if (CacheManager.SP.worldVo.ecDragonDataMap.ContainsKey(Key))//搜寻贸易龙
        {
            if (!CacheManager.SP.isInFriendHome)
            {
                var ecDragon = CacheManager.SP.worldVo.ecDragonDataMap[Key];

                TraderManager.SP.dragonid = ecDragon.econdragonid;
                TraderManager.SP.dragoncode = "" + ecDragon.econdragoncode;
                TraderManager.SP.myConfig = CacheManager.tradeDragonConfigMap[int.Parse(TraderManager.SP.dragoncode)];
                TraderManager.SP.inTradeID = ecDragon.inparkingid;
                TraderManager.SP.outtradeid = ecDragon.outparkingid;
                // friend_ucode comes from the first outer point whose id matches the dragon's. It
                // stays unchanged if none matches.
                foreach (int outKey in CacheManager.SP.worldVo.OutparkingMap.Keys)
                {
                    if (ecDragon.outparkingid == CacheManager.SP.worldVo.OutparkingMap[outKey].Outparkingid)
                    {
                        TraderManager.SP.friend_ucode = CacheManager.SP.worldVo.OutparkingMap[outKey].Frienducode;
                        break;
                    }
                }

                Debug.Log("dbg:选中了贸易龙");
                TraderManager.SP.isClickHarvest = true;
                TraderManager.SP.RefleshEconDragon(true);
                if (NewbieGuideManager.Instance.isGuide)
                {
                    NewbieGuideManager.Instance.ShowMask();
                }
            }
            else
            {
                Debug.Log("点到了好友上自己的贸易龙");
                var ecDragon2 = CacheManager.SP.worldVo.ecDragonDataMap[Key];
                TradeWorldManager.SP.SendHarvest(ecDragon2);
            }

            // The sound plays for both own and friend-home dragon clicks.
            GameAppCs.SP.PlayAudio("Sound_03");

        }
    }
    #endregion

    #region 计时器
    /// <summary>
    /// 开启计时器
    /// </summary>
    /// <param name="delayTime">延迟时间毫秒</param>
    public void StartTimerCount(int delayTime,int totleTime)
    {
        // The listener handles the timing. delayTime is given in milliseconds.
        behaviour.StartTimerCount(delayTime,totleTime);
    }

    /// <summary>
    /// 结束计时器
    /// </summary>
	public void EndTimerCount()
    {
        behaviour.EndTimerCount();
    }

    /// <summary>
    /// 挂载计时器调用
    /// </summary>
    /// <param name="tm"></param>
    public void OnTimer(int tm)
    {
        // Each tick counts the building's duesec down by one and stops at 0. Keys with no building
        // are ignored.
        if (CacheManager.SP.worldVo.buildDataMap.ContainsKey(this.Key))
        {
            BuildVo build = CacheManager.SP.worldVo.buildDataMap[this.Key];
            if (build.duesec > 0)
            {
                build.duesec--;
            }
            
        }
    }
    #endregion
    
    public virtual void OnMouseExit()
    {
    }


    public virtual void OnControllerColliderHit(ControllerColliderHit hit)
    {

    }
}

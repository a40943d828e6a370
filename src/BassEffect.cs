/*
 * Tracks one visual effect through a state machine. Init resolves the model name from the
 * SourceConfig for Code and starts an async bundle load if that source is neither loaded nor
 * already requested. Each Breathe call advances the state. While in Init, it hands the effect to
 * GameAppCs once the source is present. In Play, it counts DelayTm down, then activates the object
 * and plays the audio clip. In Playing, it counts TotalTm down to OnStop when NeedDelete is set.
 * OnStop may ask the owning skill to recall the effect, then destroys the object.
 */
using UnityEngine;
public class BassEffect{
    private EEffectState state;
    private string audioName;
    private AudioSource audioSource;
    private AudioClip audioClip;
    /// <summary>
    /// Set only when this instance started the bundle load, so Destroy can reset that asset's
    /// count.
    /// </summary>
    private  CAsset asset=null;
    protected int roadIndex = 0;
    public bool AutoStart;//预留
    public EEffectState State(){
        return state;
    }
    public bool CanPlay{get;protected set;}
    public bool NeedDelete{get;protected set;}
    public bool NeedMove{get;protected set;}
    public bool NeedReCall{get;protected set;}
    public GameObject gameObject{get;protected set;}
    public MoveEffectCs moveEffectCs{get;protected set;}
    public string Key{get;protected set;}
    public int Code{get;protected set;}
    public int Layer{get;protected set;}
    public int sortingOrder{get;protected set;}
    public BassSkill Skill{get;protected set;}
    public int TotalTm{get;protected set;}
    public int DelayTm{get;protected set;}
    public Vector3 Pos{get;protected set;}
    public Vector3 Dir{get;protected set;}
    public Vector3 TargetVec{get;protected set;}
    public int D{get;protected set;}
    public int Index{get;protected set;}
    public float Rate{get;set;}
    public Vector3 Position
    {
        get
        {
            if (gameObject != null)
            {
                return gameObject.transform.position;
            }
            return Vector3.zero;
        }

        set
        {
            if (gameObject != null)
            {
                gameObject.transform.position = value;
            }
        }
    }
    public Vector3 Direction
    {
        get
        {
            if (gameObject != null)
            {
                return gameObject.transform.eulerAngles;
            }  
            return Vector3.zero;
        }

        set
        {
            if (gameObject != null)
            {
                gameObject.transform.rotation =Quaternion.Euler(value);
            }
        }
    }
    /// <summary>
    /// State starts at None and Rate is stored before Init, because Init does not take rate and
    /// CreateEffectObject later passes Rate to MoveEffectCs.
    /// </summary>
    public BassEffect(string key, int code, int layer, Vector3 pos, Vector3 dir, int totalTm, int delayTm, bool needDelete, bool canPlay,
                        BassSkill skill, bool needMove, Vector3 targetVec, bool needReCall = false, string audioName = null, 
                        int sortingOrder = 10, int index = 0,float rate=0.3f){
        state=EEffectState.enum_State_None;
        Rate =rate;
        Init(key, code, layer, pos, dir, totalTm, delayTm, needDelete, canPlay, skill, needMove, targetVec,needReCall,audioName,sortingOrder,index);

    }
    public void Init(string key, int code, int layer, Vector3 pos, Vector3 dir, int totalTm, int delayTm, bool needDelete, bool canPlay, 
                        BassSkill skill, bool needMove, Vector3 targetVec, bool needReCall, string audioName, int sortingOrder, int index)
    {
        Key = key;
        Code = code;
        Layer = layer;
        Pos = pos;
        Dir = dir;
        TotalTm = totalTm;
        DelayTm = delayTm;
        NeedDelete = needDelete;
        CanPlay = canPlay;
        Skill = skill;
        NeedMove = needMove;
        SourceConfig sourceConfig = CacheManager.sourceConfigMap[code];
        TargetVec = targetVec;
        NeedReCall=needReCall;
        roadIndex = 0;
        this.sortingOrder = sortingOrder;
        Index = index;
        this.audioName=audioName;

        string modelCode=sourceConfig.ModelCode;
        // Indices 1 to 3 and -1 to -3 use a variant model; for example, ModelCode "X" with index
        // -2 becomes "X_01". Index 0 or any other value keeps the base name. OnInit repeats this
        // rule, so both must match.
        if (index != 0)
        {
            if(index == 1 || index == 2 || index == 3 || index == -1 || index == -2 || index == -3  )
            {
                modelCode += "_01";
            }
        }

        Object asset = LoadManager.SP.GetSourceByName(modelCode);
        // Init is set even when no load is started, so Breathe keeps calling OnInit until the
        // source turns up.
        state = EEffectState.enum_State_Init;
        if (asset == null && CacheManager.sourceConfigMap.ContainsKey(code))
        {
            // Skips the load if the same key is already being fetched or is loaded, so two effects
            // sharing a model do not request it twice.
            if (!LoadManager.SP.CheckedSameAssetByKey(modelCode)&&LoadManager.SP.GetSourceByName(modelCode)==null)   
            {
                    Debug.Log("baseefffect...true");
                    this.asset=new CAsset();
                    this.asset.type=2;
                    this.asset.ver=sourceConfig.Ver;
                    this.asset.name=modelCode;
                    // The bundle path is the local source URL, then the optional Dir, then the
                    // name with ".unity3d".
                    if(sourceConfig.Dir!=null&&sourceConfig.Dir!=string.Empty){
                       this.asset.source=LoadManager.localAppSourcePathURL+sourceConfig.Dir+this.asset.name+".unity3d";
                    }else{
                        this.asset.source=LoadManager.localAppSourcePathURL+this.asset.name+".unity3d";   
                    }
                    LoadManager.SP.StartAsyLoad(this.asset);
                  
            }else{
               
            }
        }
        else
        {
          
        }
    }
    protected void OnInit()
    {
        if (state == EEffectState.enum_State_Init)
        {
            SourceConfig sourceConfig = CacheManager.sourceConfigMap[Code];
            string modelCode=sourceConfig.ModelCode;
            if (Index != 0)
            {
                if(Index == 1 || Index == 2 || Index == 3 || Index == -1 || Index == -2 || Index == -3 )
                {
                    modelCode += "_01";
                }
            }
            // Nothing happens until the source is present; OnInit runs again on every Breathe
            // while the state stays Init.
            bool same=LoadManager.SP.ContainsKeyFromSources(modelCode);     
            if (same==true)
            {   
              
                GameAppCs.SP.InitEffectFunction(modelCode,this);             
            }     
        }
    }
    public GameObject CreateEffectObject(string name)
    {
       bool same = LoadManager.SP.ContainsKeyFromSources(name);
        if ( same==true)
        {
            gameObject = LoadManager.SP.CreateSourceByName(name) as GameObject; 
            gameObject.layer = Layer;
           Component[] ms= gameObject.GetComponentsInChildren(typeof(Transform));
           for (int i = 0; i < ms.Length;i++ ){
                ms[i].gameObject.layer = Layer;
                // A sortingOrder of 0 leaves renderers untouched. Otherwise every child renderer
                // gets the Layer number as its sortingLayerID, together with the given order.
                if(sortingOrder!=0&&ms[i].gameObject.GetComponent<Renderer>()!=null){
                    ms[i].gameObject.GetComponent<Renderer>().sortingLayerID=Layer;
                    ms[i].gameObject.GetComponent<Renderer>().sortingOrder=sortingOrder;
                }
           }
            // The object stays hidden until OnPlay, which runs only after the delay has counted
            // down.
            gameObject.SetActive(false);
            gameObject.name=name;
            // "effect_23" always goes to a fixed spot and ignores Pos.
            if(name.Equals("effect_23")){
                 Position =new Vector3(-1.9f,-1.1f,-2f);
            }else{
                Position = Pos;
            }
           
            // A zero Dir keeps the prefab's own rotation.
            if (Dir != Vector3.zero)
            {
                Direction = Dir;
            }
            state = EEffectState.enum_State_Inited;
            // Play only switches the state to Play; activation waits for later Breathe calls.
            if (CanPlay)
            {
                Play();
            }
            if (NeedMove)
            {
                   moveEffectCs= gameObject.AddComponent(typeof(MoveEffectCs)) as MoveEffectCs;
                   moveEffectCs.InitEffectCs(TargetVec,TotalTm,this,Rate);
            }
        }

        return gameObject;
    }

    public void Breathe()
    {
        if (state == EEffectState.enum_State_Init)
        {
            OnInit();
        }
        else if (state == EEffectState.enum_State_Inited && !CanPlay)
        {
            //do nothing
        }
        else if (state == EEffectState.enum_State_Play)
        {
            // Counts in Breathe calls. With DelayTm 2, the first two calls lower it to 0, and the
            // third calls OnPlay.
            if (DelayTm <= 0)
            {
                OnPlay();
            }
            else
            {
                DelayTm--;
            }
        }
        else if (state == EEffectState.enum_State_Playing)
        {
            // A TotalTm of -10 never expires. Otherwise, TotalTm 1 is lowered to 0 on one call,
            // and the next call stops the effect.
            if (NeedDelete&&TotalTm!=-10)
            {
                if (TotalTm <= 0)
                {
                    OnStop();
                }
                else
                {
                    TotalTm--;
                }
            }
        }
        else
        {
            //nothing to do     
        }
    }

    public void Play()
    {
        // Also replays a stopped effect, but only while its object still exists; OnStop destroys
        // and nulls it, so an effect ended there cannot replay.
        if (state == EEffectState.enum_State_Inited || (gameObject != null && state == EEffectState.enum_State_Stop))
        {
            state = EEffectState.enum_State_Play;
            CanPlay = true;
            if (NeedMove)
            {
            }
        }
    }

    /// <summary>
    /// Timers are overwritten even when the current state makes Play do nothing.
    /// </summary>
    public void Play(int totalTm, int delayTm = 0)
    {
        TotalTm = totalTm;
        DelayTm = delayTm;
        Play();
    }

    public void Stop()
    {
        OnStop();
    }

    protected void OnPlay()
    {
        state = EEffectState.enum_State_Playing;
        if (gameObject != null)
        {
            gameObject.SetActive(true);
			if(audioName!=null){
                audioClip=AudioManager.SP.GetAudio(audioName);
                // The audio source is looked up on the UI camera once and cached for later plays.
                if(audioSource==null){
                    audioSource=GameAppCs.SP.uiCamera.GetComponent<AudioSource>();   
                }
				if(audioSource!=null){
					audioSource.clip=audioClip;
					audioSource.Play();  
				}
			}
        }
    
    }

    protected void OnStop()
    {
        state = EEffectState.enum_State_Stop;
        // Moving or recallable effects report back to their skill unless the fight has ended;
        // destruction happens either way.
        if (NeedMove || NeedReCall)
        {
            if (!FightManager.SP.isOver)
            {
                Skill.reCall_1(this);
            }
        }
        Destroy();
    }

    public void Hide()
    {

        if (gameObject != null)
        {
            gameObject.SetActive(false);
        }
    }

    public void Destroy()
    {

        Hide();
        // Resets the load count on the asset this effect requested, if any.
        if(asset!=null){
            asset.count=0;
        }
        Object.Destroy(gameObject);
        gameObject = null;
    }
}

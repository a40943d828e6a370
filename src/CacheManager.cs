/*
 * Process-wide store of game data. Static dictionaries hold the configuration tables, most of them
 * keyed by an int code, while the singleton reached through SP holds the current user, world, task
 * and instance state and assorted UI flags. Building code reads buildConfigMap and sourceConfigMap
 * together to turn a resource code into a model name. It reads the world's buildDataMap, grid size
 * and parking maps through SP.worldVo.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using LitJson;
using Debug = UnityEngine.Debug;
public class CacheManager
{
    /// <summary>
    /// Created during type initialization; the instance fields are reached through SP, and the
    /// static tables through the class name.
    /// </summary>
    private static CacheManager manager = new CacheManager();
    public static CacheManager SP
    {
        get
        {
            return manager;
        }
    }

    //战斗龙设定表
    public static Dictionary<int, BattleDragonConfig> battleDragonConfigMap = new Dictionary<int, BattleDragonConfig>();
    //技能配置信息
    public static Dictionary<int, SkillConfig> skillConfigMap = new Dictionary<int, SkillConfig>();
    //人物配置信息
    public static Dictionary<int, RoleConfig> roleConfigMap = new Dictionary<int, RoleConfig>();
    //内城建筑当前基本信息
    public static Dictionary<int, BuildConfig> buildConfigMap = new Dictionary<int, BuildConfig>();
    //消费表
    public static Dictionary<int, EnergyConfig> engryConfigMap = new Dictionary<int, EnergyConfig>();
    //炼金配置表
    public static Dictionary<int, ProductConfig> productConfigMap = new Dictionary<int, ProductConfig>();
    //扩建表
    public static Dictionary<int, MapExpandConfig> mapexpandConfigMap = new Dictionary<int, MapExpandConfig>();
    //源资表
    public static Dictionary<int, SourceConfig> sourceConfigMap = new Dictionary<int, SourceConfig>();
    //规则表
    public static Dictionary<int, RuleConfig> ruleConfigMap = new Dictionary<int, RuleConfig>();
    //运营龙
    public static Dictionary<int, TradeDragonConfig> tradeDragonConfigMap = new Dictionary<int, TradeDragonConfig>();
    //福利殿资源表
    public static Dictionary<int, WarehouseConfig> warehouseConfigMap = new Dictionary<int, WarehouseConfig>();
    //发现
    public static Dictionary<int, DiscoverConfig> discoverConfigMap = new Dictionary<int, DiscoverConfig>();
    //鉴定表
    public static Dictionary<int, IdentifyConfig> identifyConfigMap = new Dictionary<int, IdentifyConfig>();
    //工作配置表
    public static Dictionary<int, ProfessionConfig> professionConfigMap = new Dictionary<int, ProfessionConfig>();
    //装备强化配置表
    public static Dictionary<int, GuanConfig> guanConfigMap = new Dictionary<int, GuanConfig>();
    //奖励表
    public static Dictionary<int, RewardConfig> rewardConfigMap = new Dictionary<int, RewardConfig>();
    //任务配置表
    public static Dictionary<int, TaskConfig> taskConfigMap = new Dictionary<int, TaskConfig>();
    //装备配置表
    public static Dictionary<int, EquipConfig> equipConfigMap = new Dictionary<int, EquipConfig>();
    //装备组合关系表
    public static Dictionary<int, EquipGroupConfig> equipGroupConfigMap = new Dictionary<int, EquipGroupConfig>();
    //道具配置表
    public static Dictionary<int, PropConfig> propConfigMap = new Dictionary<int, PropConfig>();
    //充值配置表
    public static Dictionary<string, RechargeConfig> rechargeConfigMap = new Dictionary<string, RechargeConfig>();
    //配置表
    public static Dictionary<int, DistributionSourceConfig> distributionSourceConfigMap = new Dictionary<int, DistributionSourceConfig>();
    //配置表
    public static List<DistributionSourceConfig> localDistributionSourceConfig = new List<DistributionSourceConfig>();
    //配置表
    public static Dictionary<int, GoodsConfig> goodsConfigMap = new Dictionary<int, GoodsConfig>();
    //配置表
    public static Dictionary<int, BufferConfig> bufferConfigMap = new Dictionary<int, BufferConfig>();
    /// <summary>
    /// Keyed by string, like rechargeConfigMap; the other dictionaries use int keys.
    /// </summary>
    public static Dictionary<string, LanguageConfig> languageConfigMap = new Dictionary<string, LanguageConfig>();
	public bool isInFriendHome;
    public UserVo buy_owner = new UserVo();
    /// <summary>
    /// World state read by the building and object managers: buildDataMap of BuildVos, looked up by
    /// the grid key of a wrapper, the map editor grid width and height, and the dragon and parking
    /// maps. It starts as a new WorldVo, not null.
    /// </summary>
    public WorldVo worldVo = new WorldVo();
    public UserVo userVo = new UserVo();

    public TaskVo taskVo = TaskVo.Clone(null);

    public List<InstanceVo> instanceVos = new List<InstanceVo>();

    public List<int> instanceFlags = new List<int>(); 

    public List<ActiveConfig> ActivityVo = new List<ActiveConfig>();

    public List<ActiveConfig> ActivityVo_Cache = new List<ActiveConfig>();


    public int equCount = 0;


    public int equpFreshDiamondCost = 0;


    public int select = 0;

    public int currentChapterId = 0;//当前章节id
	public int currentDinoCategory;//用于选关
    public int currenmtCarbonId = 0;

    public LocalData localData = new LocalData();

    //抽龙使用的的瓶子类型
    public List<int> bottleTypes = new List<int>();

    //瓶子的数量
    public List<int> bottleNums = new List<int>();

    //DNA数量
    public List<int> dnaNums = new List<int>();

    //是否显示新手标记
    public bool isNeedShowTap = false;

    //是否需要播放超级功能解锁动画
    public bool needShowMedal = false;

    //图鉴状态
    public List<int> bookStates = new List<int>();

    public UnityEngine.Object mainArrow = new UnityEngine.Object();

    //是否弹出时空跃进功能开启界面
    public bool showOpenArmy = true;

    public void destroy()
    {
    }
    
    public void clear()
    {
    }
}

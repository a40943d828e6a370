using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

/// <summary>
/// 军队界面：浏览战斗恐龙，查看属性、升品，给装备栏穿装备
/// </summary>
public class ArmyCs : UIBaiscCs
{
    public static string NAME = "ArmyCs";
    public static ArmyCs Instance;

    //当前恐龙
    public BattledragonVo vo;
    //右侧装备列表
    public GameObject rightEqp;

    public UILabel dragonName;
    public UILabel levelLabel;
    public UILabel hpLabel;
    public UILabel atkLabel;
    public UILabel defLabel;
    public UILabel speedLabel;
    //升品后预计属性
    public UILabel nextLabel;
    public GameObject leftBtn;
    public GameObject rightBtn;
    public GameObject upgradeBtn;
    public GameObject eqpBtn;
    public GameObject closeBtn;

    private List<BattledragonVo> dragons = new List<BattledragonVo>();
    private int index;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void Start()
    {
        UIEventListener.Get(leftBtn).onClick = OnClik;
        UIEventListener.Get(rightBtn).onClick = OnClik;
        UIEventListener.Get(upgradeBtn).onClick = OnClik;
        UIEventListener.Get(eqpBtn).onClick = OnClik;
        UIEventListener.Get(closeBtn).onClick = OnClik;
    }

    void OnEnable()
    {
        rightEqp.SetActive(false);
        ShowDrag();
    }

    /// <summary>
    /// 刷新恐龙列表和当前恐龙
    /// </summary>
    public void ShowDrag()
    {
        dragons = CacheManager.SP.worldVo.dragonDataMap.Values.OrderBy(o => o.battledragonid).ToList();
        if (dragons.Count == 0)
        {
            vo = null;
            return;
        }
        if (vo != null)
        {
            int i = dragons.FindIndex(o => o.battledragonid == vo.battledragonid);
            index = i < 0 ? 0 : i;
        }
        index = Mathf.Clamp(index, 0, dragons.Count - 1);
        vo = dragons[index];
        dragonName.text = vo.Config.dragon_name;
        levelLabel.text = vo.battledragonlevel.ToString();
        hpLabel.text = vo.TotalHP.ToString();
        atkLabel.text = vo.TotalCommonAT.ToString();
        defLabel.text = vo.TotalCommonDF.ToString();
        speedLabel.text = vo.TotalSpeed.ToString();
        nextLabel.text = string.Empty;
        HttpSendManager.SP.SendIsUpdateDragon(vo);
    }

    /// <summary>
    /// 装备类型对应的装备栏序号（1起）；没有选中恐龙返回0
    /// </summary>
    public int CheckEqp(int type)
    {
        if (vo == null)
        {
            return 0;
        }
        return type;
    }

    private void Replace(BattledragonVo dragon)
    {
        CacheManager.SP.worldVo.dragonDataMap[dragon.battledragonid] = dragon;
        vo = dragon;
        ShowDrag();
    }

    public void Eqp_Succeed(BattledragonVo dragon)
    {
        Replace(dragon);
        rightEqp.SetActive(false);
    }

    public void SellEquip_Succeed(EquipVo equipVo)
    {
        ShowDrag();
    }

    /// <summary>
    /// 升品后预计属性
    /// </summary>
    public void GetDragonProperty_Succeed(List<BattledragonVo> list)
    {
        if (list.Count > 0)
        {
            BattledragonVo next = list[0];
            nextLabel.text = next.TotalHP + "/" + next.TotalCommonAT + "/" + next.TotalCommonDF + "/" + next.TotalSpeed;
        }
    }

    /// <summary>
    /// 能否升品：flag大于0可升
    /// </summary>
    public void IsUpgradeDragon_Succeed(int flag, int gold, int diamond)
    {
        upgradeBtn.GetComponent<UIButton>().isEnabled = flag > 0;
    }

    public void UpgradeDragon_Succeed(JsonData jsonData)
    {
        JsonData js = jsonData.IsArray ? jsonData[0] : jsonData;
        Replace(BattledragonVo.Clone(js));
        HttpSendManager.SP.getRoleExp();
    }

    public void OnUnlockSlotSucced(JsonData jsonData)
    {
        HttpSendManager.SP.getRoleExp();
        ShowDrag();
    }

    private void OnClik(GameObject obj)
    {
        if (obj == leftBtn || obj == rightBtn)
        {
            if (dragons.Count > 0)
            {
                index = (index + (obj == leftBtn ? dragons.Count - 1 : 1)) % dragons.Count;
                vo = dragons[index];
                ShowDrag();
            }
        }
        else if (obj == upgradeBtn)
        {
            if (vo != null)
            {
                HttpSendManager.SP.SendUpdateDragon(vo);
            }
        }
        else if (obj == eqpBtn)
        {
            rightEqp.SetActive(!rightEqp.activeSelf);
        }
        else if (obj == closeBtn)
        {
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
            GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
        }
    }
}

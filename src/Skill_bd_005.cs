/*
 * Plays the skill's start effect on the caster, pops its name and ends after two Breathe ticks,
 * without touching any target HP. The effect code comes from the config's Resource_a_code, chosen
 * by the caster's side. The new BassEffect is given this skill as an argument; reCall_1 does
 * nothing when called. AfterShot returns control through FightManager.OnDoFight(false, null).
 */
using UnityEngine;

/// <summary>
/// 刃甲技能
/// </summary>
public class Skill_bd_005 : BassSkill
{

    private float ShotRockon = 0;

    private int[] data = null;
    private int flag2 = 0;

    private int count = 0;
    public Skill_bd_005(string key, FightCmd cmd = null)
        : base(key, cmd)
    {

    }

    public static string NAME = BassSkill.BD_HEAD + "_" + 5;

    protected override void BeforeShot()
    {

        Debug.Log("执行了刃甲技能");

        SkillConfig cfgT = CacheManager.skillConfigMap[fightCmd.SkillCode];

        DragonVo v = FightManager.SP.Team[fightCmd.MasterId];
        CGameObject2D goT = CObjectManager.SP.GetObject2D(v.Id);
        Vector3 poT = FightManager.SP.getPosByIndex(v.Id);

        int code = 0;
        Vector3 po = Vector3.zero;
        Vector3 poTarg = Vector3.zero;
        Vector3 poUI = Vector3.zero;


        if (goT != null)
        {
            // poTarg stays at Vector3.zero when the caster has no 2D object.
            poTarg = goT.Position;
        }


        // With no Resource_a_code, no effect is added. Otherwise index 0 is used when MasterId is
        // zero or more and index 1 when it is negative, so a negative MasterId needs at least two
        // entries.
        if (cfgT.Resource_a_code != null)
        {
            if (fightCmd.MasterId >= 0)
            {
                code = (int)cfgT.Resource_a_code[0];
            }
            else
            {
                code = (int)cfgT.Resource_a_code[1];

            }
            // The effect is placed at the caster's position on the buffer layer; po and poUI are
            // both left at zero.
            BassEffect eff = new BassEffect("start", code, (int)UnityConstValue.BATTLE_LAYER.BUFFER,
                                                        poTarg, po, 50,
                                                        10, true, true, this,
                                                        false, poUI, false, null, 10, 0, 0.3f);

            EffectManager.SP.AddEffect(eff);

        }

        //创建技能名字 
        PopSkillNameCs tPopSkName = FightManager.SP.battleUICs.CreatePopSkillBnae();
        tPopSkName.gameObject.layer = (int)UnityConstValue.BATTLE_LAYER.NAME;//设置角色层级
        goT.AttachObject(tPopSkName.gameObject, new Vector3(-0.5f, -0.2f, 0));

        // A MasterId above zero offsets the name 2.5 left, otherwise 2 right, so MasterId 0 counts
        // with the negatives here.
        if (fightCmd.MasterId > 0)
        {
            // 敌我
            tPopSkName.SetName(cfgT.Name, new Vector3(-2.5f, -0.2f, 0) + poT);
        }
        else
        {
            tPopSkName.SetName(cfgT.Name, new Vector3(2f, -0.2f, 0) + poT);
        }
        count = 1;
    }

    protected override void DoShot()
    {
        base.DoShot();

    }

    protected override void AfterShot()
    {

        FightManager.SP.OnDoFight(false, null);
    }

    public override void Breathe()
    {
        if (count == 0)
        {
            this.state = 0;
            AfterShot();
        }
        else
        {
            count--;
        }
    }

    public override void reCall_1(BassEffect eff)
    {


    }



}

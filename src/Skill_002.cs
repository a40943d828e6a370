/*
 * Plays an area skill: an optional start effect on the caster, plus one end_1 effect on each
 * target's td_1 point. BeforeShot registers these effects in effs, calls LoadManager.SP.StartLoad
 * and then DoShot. reCall_1 starts every waiting end effect when the start effect calls back,
 * knocks the first target back on each end callback, and sets count to 3 so that Breathe can
 * finish through AfterShot.
 */
using UnityEngine;


public class Skill_002 : BassSkill
{

    private float ShotRockon = 0;
    private int[] data;
    private int count;
    public Skill_002(string key, FightCmd cmd = null)
        : base(key, cmd)
    {

    }

    public static string NAME = BassSkill.PT_HEAD + "_" + 2;

    protected override void BeforeShot()
    {
      
        DragonVo mDragonVo = FightManager.SP.Team[fightCmd.MasterId];
        data = (int[])fightCmd.Targets[0];
        DragonVo targetDragon = FightManager.SP.Team[data[0]];
        int resourceId = 0;
        Vector3 movePos = Vector3.zero;
        Vector3 masterPos = Vector3.zero;
        Vector3 doPos = Vector3.zero;

        CGameObject2D objMaster = CObjectManager.SP.GetObject2D(fightCmd.MasterId);
        if (objMaster != null)
        {
            // masterPos is the object's own position when Active is not 0, and its st_1 child's
            // position when Active is 0.
            masterPos = objMaster.Position;
        }
        
        if (fightCmd.Active == 0)
        {
            if (objMaster != null)
                masterPos = objMaster.GetTransForm().Find("st_1").position;
            BassEffect eff;
            if (mDragonVo.Config.pt_resources != null)
            {
                if (fightCmd.MasterId >= 0)
                {
                    resourceId = mDragonVo.Config.pt_resources[0];
                }
                else
                {
                    resourceId = mDragonVo.Config.pt_resources[1];
                }
                // start exists only when pt_resources is set; without it no start callback
                // arrives, so nothing in reCall_1 starts the end effects.
                eff = new BassEffect("start", resourceId, 0, masterPos, movePos, 50, SpriteLayer.Layer10, true, true, this, false, doPos, true);
                EffectManager.SP.AddEffect(eff);
                effs.Add(eff);
            }

            if (mDragonVo.Config.pt_2_resources != null)
            {
                if (fightCmd.MasterId >= 0)
                {
                    resourceId = mDragonVo.Config.pt_2_resources[0];
                }
                else
                {
                    resourceId = mDragonVo.Config.pt_2_resources[1];
                }
                // A target whose object is missing gets no end_1, and data ends up holding the
                // last target.
                for (int i = 0; i < fightCmd.Targets.Count; i++)
                {
                    data = (int[])fightCmd.Targets[i];
                    DragonVo t = FightManager.SP.Team[(int)data[0]];
                    CGameObject2D obj = CObjectManager.SP.GetObject2D(t.Id);
                    if (obj != null)
                    {
                        Vector3 p = obj.GetTransForm().Find("td_1").position;
                        eff = new BassEffect("end_1", resourceId, 8, p, movePos, 50, SpriteLayer.Layer30, true, false, this, false, p, true, "Sound_13");
                        EffectManager.SP.AddEffect(eff);
                        effs.Add(eff);
                    }
                }
            }

            
        }

        LoadManager.SP.StartLoad();
        DoShot();
    }

    protected override void DoShot()
    {
        base.DoShot();
    }

    protected override void AfterShot()
    {
        FightManager.SP.OnDoFight(true, fightCmd);
    }

    public override void Breathe()
    {
        if (count == 3)
        {
            state = 0;
            AfterShot();
        }
        else
        {
        }

    }
   
    public override void reCall_1(BassEffect eff)
    {
        // There is no break, so every end effect that is not Playing starts together.
        if (eff.Key.StartsWith("start"))
        {
        for (int i = 0; i < effs.Count; i++)
        {
            BassEffect e = effs[i];
            if (e.Key.StartsWith("end") && e.State() != EEffectState.enum_State_Playing)
            {
                e.Play();
            }
        }
        }
        if (eff.Key.StartsWith("end"))
        {
            // Every end callback works on the first entry of Targets, so with several targets that
            // target's back effect is set up once per end effect.
            data = (int[])fightCmd.Targets[0];
            DragonVo targetDragon = FightManager.SP.Team[data[0]];
            CGameObject2D objTarDragon2d = CObjectManager.SP.GetObject2D(targetDragon.Id);
            if (objTarDragon2d != null)
            {
                Vector3 position = objTarDragon2d.Position;
                objTarDragon2d.backEffectCs.srcPos = position;
                objTarDragon2d.backEffectCs.start = true;
                //根据目标找到向量并归一化,打击点移动0.5格        
                if (fightCmd.MasterId >= 0)
                {
                    // Shifts by half the unit vector from P2 to P1: about (0.434, 0.248) for
                    // MasterId >= 0, or (-0.447, -0.224) otherwise.
                    Vector3 P1 = new Vector3(-0.4214766f, -2.838933f, 0);
                    Vector3 P2 = new Vector3(-2.794979f, -4.196264f, 0);
                    Vector3 P3 = P1 - P2;
                    P3 = Vector3.Normalize(P3);
                    position += P3 * 0.5f;
                }
                else
                {
                    Vector3 P1 = new Vector3(5.714157f, 0.1667233f, 0);
                    Vector3 P2 = new Vector3(8.060957f, 1.344068f, 0);
                    Vector3 P3 = P1 - P2;
                    P3 = Vector3.Normalize(P3);
                    position += P3 * 0.5f;

                }
                objTarDragon2d.backEffectCs.InitEffectCs(position, 3,fightCmd);

            }
        }
        // count is set on every callback, start included, so the next Breathe after any callback
        // ends the skill.
        count = 3;
    }


}

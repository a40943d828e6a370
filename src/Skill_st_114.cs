/*
 * Shows the skill name and starts or stops this skill's looping effect depending on the fight
 * command, then delays the hand-back to the fight loop. BeforeShot handles command 11 (show name,
 * add effect) or 12/14 (remove and stop effect) and arms a countdown that Breathe runs down before
 * AfterShot resumes the fight.
 */
using System;
using UnityEngine;

public class Skill_st_114 : BassSkill
{
	private float ShotRockon;
	public Skill_st_114(string key, FightCmd cmd = null)
		: base(key, cmd)
	{
	}
	
	private int[] data;
	private int flag2;
	//计数器
	private int count;
	
	public static string NAME = BassSkill.BD_HEAD + "_" + 114;
	
	
	protected override void BeforeShot()
    {
		// Command 11 registers the effect under this master-and-skill key, and commands 12 and 14
		// look it up by the same key to stop it.
		String KEY = fightCmd.MasterId + "_" + fightCmd.SkillCode;
		if(fightCmd.Cmd == 11)
		{
			DragonVo dragonVo = FightManager.SP.Team[fightCmd.MasterId];
			CGameObject2D obj2D = CObjectManager.SP.GetObject2D(dragonVo.Id);
			Vector3 v = FightManager.SP.getPosByIndex(dragonVo.Id);
			
			PopSkillNameCs fsCs = FightManager.SP.battleUICs.CreatePopSkillBnae();
			fsCs.gameObject.layer = 15;
			obj2D.AttachObject(fsCs.gameObject, new Vector3(-0.5f, -0.2f, 0), false, false);
			SkillConfig config = CacheManager.skillConfigMap[fightCmd.SkillCode];
			// A positive MasterId puts the name 2.5 units left of the dragon's position; otherwise
			// it goes 2.0 units right.
			if(fightCmd.MasterId>0)
			{
				fsCs.SetName(config.Name, new Vector3(-2.5f, -0.2f, 0)+v);
			}
			else
			{
				fsCs.SetName(config.Name, new Vector3(2.0f, -0.2f, 0)+v);
			}
			
			int[] code = config.Resource_a_code;
			int effCode = (int)code[0];
			// Repeated command 11 for the same master does not add a second effect.
			if (!EffectManager.SP.HaveEffectDic(fightCmd.MasterId, effCode))
			{
				BassEffect effect = new BassEffect(KEY, effCode, 15, new Vector3(v.x,v.y,0), new Vector3(0,0,0), -10, 10, true, true, this, false, v, false, null, 0, 0, 0.3f);
				EffectManager.SP.AddEffectDic(fightCmd.MasterId, effect);
                EffectManager.SP.AddEffect(effect);
			}
		}
		else if(fightCmd.Cmd == 12 || fightCmd.Cmd ==14)
		{
			EffectManager.SP.DelEffectBySkill(fightCmd.MasterId,fightCmd.SkillCode);
			BassEffect be = EffectManager.SP.getEffect(KEY);
			if(be!=null)
				be.Stop();
		}
         
		// With count set to 10, Breathe decrements on ten calls and runs AfterShot on the
		// eleventh.
		count = 10;
    }
	
	
	
	protected override void DoShot()
    {
		
		
		base.DoShot();
    }
	
	
	protected override void AfterShot()
    {
        FightManager.SP.OnDoFight();
    }
	
	
    public override void Breathe()
    {
		
		if (count == 0)
        {
                state = 0;
                AfterShot();
        }
        else
        {
            count--;
        }
	}
	
	public override void reCall_1(BassEffect eff){
	}
}

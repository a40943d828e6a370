/*
 * Only pops the skill name beside the caster, then ends on the second Breathe call after
 * BeforeShot. No effects are made and no targets or HP are touched. AfterShot returns control
 * through FightManager.OnDoFight(false, null).
 */
using UnityEngine;


public class Skill_bd_008 : BassSkill
{
	
	private float ShotRockon = 0;
	
	private int[] data=null;
	private int flag2=0;
	
	private int count=0;

	public Skill_bd_008(string key,FightCmd cmd = null)
		: base (key,cmd)
	{
		
	}
	
	public static string NAME = BassSkill.BD_HEAD+"_"+8;
	
	protected override void BeforeShot()
	{
		
		DragonVo v= FightManager.SP.Team[fightCmd.MasterId];
		
		CGameObject2D goT =  CObjectManager.SP.GetObject2D(v.Id);
		
		Vector3 poT= FightManager.SP.getPosByIndex (v.Id);
		
		//创建技能名字 
		PopSkillNameCs tPopSkName = FightManager.SP.battleUICs.CreatePopSkillBnae();
		tPopSkName.gameObject.layer=(int)UnityConstValue.BATTLE_LAYER.NAME;//设置角色层级
		goT.AttachObject (tPopSkName.gameObject,new Vector3(-0.5f,-0.2f,0));
		
		SkillConfig cfgT=CacheManager.skillConfigMap [fightCmd.SkillCode];
		
		// The name sits 2.5 left of the caster when MasterId is above zero, and 2 right otherwise,
		// including 0.
		if (fightCmd.MasterId > 0) {
			// 敌我
			tPopSkName.SetName (cfgT.Name, new Vector3 (-2.5f, -0.2f, 0) + poT);
		} else {
			tPopSkName.SetName (cfgT.Name, new Vector3 (2f, -0.2f, 0) + poT);
		}
		count = 1;
	}
	
	protected override void DoShot()
	{
		base.DoShot ();
		
	}
	
	protected override void AfterShot()
	{
		
		FightManager.SP.OnDoFight (false,null);
	}
	
	public override void Breathe()
	{
		// With count 0 the skill ends: state goes to 0 and AfterShot runs. Otherwise one tick is
		// consumed.
		if (count == 0) {
			this.state = 0;
			AfterShot();
		} else {
			count-- ;
		}
	}
	
	public override void reCall_1(BassEffect eff){
		
		
	}
	
}

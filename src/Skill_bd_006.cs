/*
 * Applies a damage or heal result with no effect animation. BeforeShot pops the skill name by the
 * caster, then walks every target entry. For each one it shows the HP change over that target,
 * refreshes its head hp and power, and calls Death when remaining HP is zero or less. It also
 * takes the change from FightManager.mnAllHp and redraws the matching side's total bar. After one
 * waiting tick, Breathe calls AfterShot, which returns control through
 * FightManager.OnDoFight(false, null). Entries are int[]: 0 is the Team key, 1 is remaining HP, 3
 * is power and 4 is the change.
 */
using UnityEngine;


public class Skill_bd_006 : BassSkill
{
	
	private float ShotRockon = 0;
	
	private int[] data=null;
	private int flag2=0;
	
	private int count=0;

	public Skill_bd_006(string key,FightCmd cmd = null)
		: base (key,cmd)
	{
		
	}
	
	public static string NAME = BassSkill.BD_HEAD+"_"+6;
	
	protected override void BeforeShot()
	{
		
		DragonVo v= FightManager.SP.Team[fightCmd.MasterId];
		// Targets needs at least one entry; each entry below looks up its own target object and
		// position.
		data=(int[])(fightCmd.Targets[0]);
		
		DragonVo vR=FightManager.SP.Team[data[0]];
		Debug.Log("             "+v.MaxHp+"            "+vR.MaxHp);
		CGameObject2D goT =  CObjectManager.SP.GetObject2D(v.Id);
		CGameObject2D goR =  CObjectManager.SP.GetObject2D(vR.Id);
		
		Vector3 poT= FightManager.SP.getPosByIndex (v.Id);
		
		//创建技能名字 
		PopSkillNameCs tPopSkName = FightManager.SP.battleUICs.CreatePopSkillBnae();
		tPopSkName.gameObject.layer=(int)UnityConstValue.BATTLE_LAYER.NAME;//设置角色层级
		goT.AttachObject (tPopSkName.gameObject,new Vector3(-0.5f,-0.2f,0));
		
		SkillConfig cfgT=CacheManager.skillConfigMap [fightCmd.SkillCode];
		
		if (fightCmd.MasterId > 0) {
			// 敌我
			tPopSkName.SetName (cfgT.Name, new Vector3 (-2.5f, -0.2f, 0) + poT);
		} else {
			tPopSkName.SetName (cfgT.Name, new Vector3 (2f, -0.2f, 0) + poT);
		}
		
		//根据目标数来区分  创建哪些血量变化 
		for (int i = 0; i < fightCmd.Targets.Count; i++) {
			data=(int[])(fightCmd.Targets[i]);
			vR=FightManager.SP.Team[data[0]];
			goR=CObjectManager.SP.GetObject2D(vR.Id);
			Vector3 poPT= FightManager.SP.getPosByIndex (vR.Id);
			// The number is attached to the target's object, and the name pop to the caster's.
			PopNumCs popHP= FightManager.SP.battleUICs.CreatePopNum(1);
			popHP.gameObject.layer=(int)UnityConstValue.BATTLE_LAYER.HPEFFECT;//设置角色层级
			goR.AttachObject (popHP.gameObject,new Vector3(-0.5f,-0.2f,0));
			
			if (data[4]<0)
			{  
				popHP.SetHp (data[4]+"",new Vector3 (-0.5f,1.5f,0)+poPT);
			}
			else if (data[4]>0)
			{
				popHP.SetHp ("+"+data[4],new Vector3 (-0.5f,1.5f,0)+poPT);
			}
			
			
			//血条变化
			int hpT = data [4];
			// For a dead target the head shows 0 HP, and Death gets 2 when MasterId is zero or
			// more, 1 when negative. hpT is set to 0, so mnAllHp does not drop for this entry.
			if (data[1]<=0)
			{
				//死亡刷新 血 bar 
				
				if(goR.headCs!=null)
				{
					goR.headCs.SetHp(0,vR);//刷新头像
					goR.headCs.SetPower(data[3],vR.MaxMp);//刷新头像
				}
				//死亡
				if(fightCmd.MasterId >= 0) {
					goR.Death(2);
				} else {
					goR.Death(1);
				}
				
				hpT = 0;
			}
			else
			{
				if(goR.headCs!=null)
				{
					goR.headCs.SetHp(data[1],vR);//刷新头像
					goR.headCs.SetPower(data[3],vR.MaxMp);//刷新头像
				}
				// A surviving target lowers the total by |data[4]|. For example, with mnAllHp 500
				// and data[4] = -40, it becomes 460.
				hpT = Mathf.Abs(data [4]); 
			}
			FightManager.SP.mnAllHp=FightManager.SP.mnAllHp-hpT;
			// A target Id above zero updates bar 1 against mAllHp, otherwise bar 2 against eAllHp,
			// both from the shared mnAllHp.
			if(vR.Id>0){
				FightManager.SP.battleUICs.changeAllHp (1, FightManager.SP.mnAllHp, FightManager.SP.mAllHp);
			}else{
				FightManager.SP.battleUICs.changeAllHp (2, FightManager.SP.mnAllHp, FightManager.SP.eAllHp);
			}
			//移出buffer
			///删除所有的Eff 
			if(data[1]<=0){
				EffectManager.SP.DelEffectDic (data [0]);
			}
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

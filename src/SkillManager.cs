/*
 * Creates, tracks and advances battle skill objects for fight commands. A skill is either reused
 * from skillMap and fired with Shot, or built by JudgSkillByKey. JudgSkillByKey forms a name from
 * the command's Active type and matches it against each skill class's NAME. Started skills go into
 * doingSkillList; Breathe advances them and removes those whose state reaches 0, and Clear resets
 * both collections. One shared instance is reached through SP.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillManager
{
  /// <summary>
  /// Skills by key; a key found here is fired again with Shot instead of building a new object.
  /// </summary>
  private Dictionary<string , BassSkill> skillMap =
    new Dictionary<string, BassSkill> ();
  /// <summary>
  /// Running skills in start order; Breathe, GetSkillByIndex and GetSkillSize all read this list.
  /// </summary>
  private List<BassSkill> doingSkillList = new List<BassSkill> ();

  private static SkillManager manager = new SkillManager ();

  public SkillManager ()
  {
  }

  public static SkillManager SP {
    get {
      return manager;
    }
  }

  /// <summary>
  /// Runs the skill for a command. First it empties the caster's power bar when all of these hold:
  /// the command is an active skill (Active 1), the caster's skill_title is above 0, and some
  /// target has a second value of 0 or less.
  /// </summary>
  public void DoSkill (string key, FightCmd cmd)
  {
    DragonVo upDragon = FightManager.SP.Team[cmd.MasterId];
    bool isAtk = false;
    // isAtk is true only for Active 1 commands, as soon as one target has arr[1] <= 0; targets
    // with second values 5 and 0 give true.
    if (cmd.Active.Equals (1)) {
      foreach (int[]arr in cmd.Targets) {
        if (arr[1] <= 0) {
          isAtk = true;
          break;
        }
      }
    }
    if (upDragon != null && cmd.Active == 1 && upDragon.Config.skill_title > 0 && isAtk) {
      Debug.Log ("横幅==" + upDragon.Config.skill_title + ",命令编号=" + cmd.Id);
      
      int dragonId = cmd.MasterId;
      DragonVo vo = FightManager.SP.Team[dragonId];
      CGameObject2D cObj = CObjectManager.SP.GetObject2D (vo.Id);
      // Sets the caster's head display to a power of 0 out of its MaxMp.
      cObj.headCs.SetPower (0f, vo.MaxMp);
      
      GetSkillByKey (key, cmd);
    } else {
      GetSkillByKey (key, cmd);
    }
  }

  /// <summary>
  /// Returns null when JudgSkillByKey finds no matching class. A skill already in doingSkillList is
  /// not added a second time.
  /// </summary>
  public BassSkill GetSkillByKey (string key, FightCmd cmd = null)
  {
    BassSkill skill;
    if (skillMap.ContainsKey (key)) {
      skill = skillMap[key];
      skill.Shot (cmd);
    } else {
      skill = JudgSkillByKey (key, cmd);
    }
    if (doingSkillList.Contains (skill)) {
    } else if (skill != null) {
      doingSkillList.Add (skill);
    }
    return skill;
  }

  /// <summary>
  /// 生产对应技能工具
  /// </summary>
  private BassSkill JudgSkillByKey (string key, FightCmd cmd)
  {
    // Stays null if no class matches skillName.
    BassSkill skill = null;
    
    string skillName = string.Empty;
    
    // Active 0 joins PT_HEAD and the caster's pt_code, Active 1 joins BS_HEAD and bs_code, and
    // Active 2 joins BD_HEAD and the command's SkillCode, each with an underscore between. Any
    // other Active leaves skillName empty.
    if (cmd.Active == 0) {
      BattleDragonConfig config = FightManager.SP.Team[cmd.MasterId].Config;
      
      skillName = BassSkill.PT_HEAD + "_" + config.pt_code;
      Debug.Log("config.code    "+config.code+"   config.dragon_name"+config.dragon_name+"  config.quality"+config.quality);
    } else if (cmd.Active == 1) {
      BattleDragonConfig config = FightManager.SP.Team[cmd.MasterId].Config;
      
      skillName = BassSkill.BS_HEAD + "_" + config.bs_code;
      Debug.Log("config.code    "+config.code+"   config.dragon_name"+config.dragon_name+"  config.quality"+config.quality);
      
      int dragonId = cmd.MasterId;
      DragonVo vo = FightManager.SP.Team[dragonId];
      CGameObject2D cObj = CObjectManager.SP.GetObject2D (vo.Id);
      // Active skills also zero the caster's power bar here, as DoSkill does under its own
      // conditions.
      cObj.headCs.SetPower (0f, vo.MaxMp);
    } else if (cmd.Active == 2) {
      skillName = BassSkill.BD_HEAD + "_" + cmd.SkillCode;
    }
    
    Debug.Log("命令ID   = " + cmd.Id + "攻击技能编号   ="+ key + 
      ",技能类型    ="+cmd.Active+",攻击技能名称    =" + skillName
      + ",被动技能编号    =" + cmd.SkillCode);
      
    // The first class whose NAME equals skillName is built with the key and command, so the order
    // of these checks decides which class wins on a shared name.
    if (Skill_001.NAME == skillName) {
      skill = new Skill_001 (key, cmd);
    } else if (Skill_bs_002.NAME == skillName) {
      skill = new Skill_bs_002 (key, cmd);
    } else if (Skill_003.NAME == skillName) {
      skill = new Skill_003 (key, cmd);
    } else if (Skill_bs_004.NAME == skillName) {
      skill = new Skill_bs_004 (key, cmd);
    } else if (Skill_bs_005.NAME == skillName) {
      skill = new Skill_bs_005 (key, cmd);
    } else if (Skill_006.NAME == skillName) {
      skill = new Skill_006 (key, cmd);
    } else if (Skill_bs_007.NAME == skillName) {
      skill = new Skill_bs_007 (key, cmd);
    } else if (Skill_008.NAME == skillName) {
     skill = new Skill_008 (key, cmd);
    } else if (Skill_bs_008.NAME == skillName) {
      skill = new Skill_bs_008 (key, cmd);
    } else if (Skill_bs_009.NAME == skillName) {
      skill = new Skill_bs_009 (key, cmd);
    } else if (Skill_010.NAME == skillName) {
      skill = new Skill_010 (key, cmd);
    } else if (Skill_bs_011.NAME == skillName) {
      skill = new Skill_bs_011 (key, cmd);
    } else if (Skill_012.NAME == skillName) {
      skill = new Skill_012 (key, cmd);
    } else if (Skill_bs_013.NAME == skillName) {
      skill = new Skill_bs_013 (key, cmd);
    } else if (Skill_014.NAME == skillName) {
      skill = new Skill_014 (key, cmd);
    } else if (Skill_015.NAME == skillName) {
      skill = new Skill_015 (key, cmd);
    } else if (Skill_016.NAME == skillName) {
      skill = new Skill_016 (key, cmd);
    } else if (Skill_bs_016.NAME == skillName) {
      skill = new Skill_bs_016 (key, cmd);
    } else if (Skill_017.NAME == skillName) {
      skill = new Skill_017 (key, cmd);
    } else if (Skill_bs_018.NAME == skillName) {
      skill = new Skill_bs_018 (key, cmd);
    } else if (Skill_019.NAME == skillName) {
      skill = new Skill_019 (key, cmd);
    } else if (Skill_020.NAME == skillName) {
      skill = new Skill_020 (key, cmd);
    } else if (Skill_021.NAME == skillName) {
      skill = new Skill_021 (key, cmd);
    } else if (Skill_bs_021.NAME == skillName) {
      skill = new Skill_bs_021 (key, cmd);
    } else if (Skill_bs_022.NAME == skillName) {
      skill = new Skill_bs_022 (key, cmd);
    } else if (Skill_bs_023.NAME == skillName) {
      skill = new Skill_bs_023 (key, cmd);
    } else if (Skill_024.NAME == skillName) {
      skill = new Skill_024 (key, cmd);
    } else if (Skill_bs_025.NAME == skillName) {
      skill = new Skill_bs_025 (key, cmd);
    } else if (Skill_050.NAME== skillName){
    	skill = new Skill_050 (key, cmd);
    } else if (Skill_051.NAME == skillName){
    	skill = new Skill_051 (key, cmd);
    } else if (Skill_052.NAME == skillName){
    	skill = new Skill_052 (key, cmd);
    } else if (Skill_bd_001.NAME == skillName) {
      skill = new Skill_bd_001 (key, cmd);
    } else if (Skill_bd_002.NAME == skillName) {
      skill = new Skill_bd_002 (key, cmd);
    } else if (Skill_bd_003.NAME == skillName) {
      skill = new Skill_bd_003 (key, cmd);
    } else if (Skill_bd_004.NAME == skillName) {
      skill = new Skill_bd_004 (key, cmd);
    } else if (Skill_bd_005.NAME == skillName) {
      skill = new Skill_bd_005 (key, cmd);
    } else if (Skill_bd_006.NAME == skillName) {
      skill = new Skill_bd_006 (key, cmd);
    } else if (Skill_bd_007.NAME == skillName) {
      skill = new Skill_bd_007 (key, cmd);
    } else if (Skill_bd_008.NAME == skillName) {
      skill = new Skill_bd_008 (key, cmd);
    } else if (Skill_bd_009.NAME == skillName) {
      skill = new Skill_bd_009 (key, cmd);
    } else if (Skill_bd_010.NAME == skillName) {
      skill = new Skill_bd_010 (key, cmd);
    } else if (Skill_bd_011.NAME == skillName) {
      skill = new Skill_bd_011 (key, cmd);
    } else if (Skill_bd_012.NAME == skillName) {
      skill = new Skill_bd_012 (key, cmd);
    } else if (Skill_bd_013.NAME == skillName) {
      skill = new Skill_bd_013 (key, cmd);
    } else if (Skill_bd_014.NAME == skillName) {
      skill = new Skill_bd_014 (key, cmd);
    } else if (Skill_bd_015.NAME == skillName) {
      skill = new Skill_bd_015 (key, cmd);
    } else if (Skill_bd_016.NAME == skillName) {
      skill = new Skill_bd_016 (key, cmd);
    } else if (Skill_bd_017.NAME == skillName) {
      skill = new Skill_bd_017 (key, cmd);
    } else if (Skill_bd_018.NAME == skillName) {
      skill = new Skill_bd_018 (key, cmd);
    } else if (Skill_bd_019.NAME == skillName) {
      skill = new Skill_bd_019 (key, cmd);
    } else if (Skill_bd_020.NAME == skillName) {
      skill = new Skill_bd_020 (key, cmd);
    } else if (Skill_bd_021.NAME == skillName) {
      skill = new Skill_bd_021 (key, cmd);
    } else if (Skill_bd_022.NAME == skillName) {
      skill = new Skill_bd_022 (key, cmd);
    } else if (Skill_bd_023.NAME == skillName) {
      skill = new Skill_bd_023 (key, cmd);
    } else if (Skill_bd_024.NAME == skillName) {
      skill = new Skill_bd_024 (key, cmd);
    } else if (Skill_bd_025.NAME == skillName) {
      skill = new Skill_bd_025 (key, cmd);
    } else if (Skill_bd_026.NAME == skillName) {
      skill = new Skill_bd_026 (key, cmd);
    } else if (Skill_bd_027.NAME == skillName) {
      skill = new Skill_bd_027 (key, cmd);
    } else if (Skill_bd_028.NAME == skillName) {
      skill = new Skill_bd_028 (key, cmd);
    } else if (Skill_bd_029.NAME == skillName) {
      skill = new Skill_bd_029 (key, cmd);
    } else if (Skill_bd_030.NAME == skillName) {
      skill = new Skill_bd_030 (key, cmd);
    } else if (Skill_bd_031.NAME == skillName) {
      skill = new Skill_bd_031 (key, cmd);
    } else if (Skill_bd_032.NAME == skillName) {
      skill = new Skill_bd_032 (key, cmd);
    } else if (Skill_bd_033.NAME == skillName) {
      skill = new Skill_bd_033 (key, cmd);
    } else if (Skill_bd_034.NAME == skillName) {
      skill = new Skill_bd_034 (key, cmd);
    } else if (Skill_bd_035.NAME == skillName) {
      skill = new Skill_bd_035 (key, cmd);
    } else if (Skill_bd_036.NAME == skillName) {
      skill = new Skill_bd_036 (key, cmd);
    } else if (Skill_bd_037.NAME == skillName) {
      skill = new Skill_bd_037 (key, cmd);
    } else if (Skill_bd_038.NAME == skillName) {
      skill = new Skill_bd_038 (key, cmd);
    } else if (Skill_bd_039.NAME == skillName) {
      skill = new Skill_bd_039 (key, cmd);
    } else if (Skill_bd_040.NAME == skillName) {
      skill = new Skill_bd_040 (key, cmd);
    } else if (Skill_bd_041.NAME == skillName) {
      skill = new Skill_bd_041 (key, cmd);
    } else if (Skill_bd_042.NAME == skillName) {
      skill = new Skill_bd_042 (key, cmd);
    } else if (Skill_bd_043.NAME == skillName) {
      skill = new Skill_bd_043 (key, cmd);
    }else if(cmd.Targets != null && ((int[])cmd.Targets[0])[1] > 0){
	    if (Skill_st_101.NAME == skillName) {	      
		      skill = new Skill_st_101 (key, cmd);
	    } else if (Skill_st_102.NAME == skillName){
		      skill = new Skill_st_102 (key, cmd);
	    } else if (Skill_st_103.NAME == skillName){
		      skill = new Skill_st_103 (key, cmd);
	    } else if (Skill_st_104.NAME == skillName) {
		      skill = new Skill_st_104 (key, cmd);
	    } else if (Skill_st_105.NAME == skillName) {	    	
		      skill = new Skill_st_105 (key, cmd);
	    } else if (Skill_st_106.NAME == skillName) {
		      skill = new Skill_st_106 (key, cmd);
	    } else if (Skill_st_107.NAME == skillName) {
		      skill = new Skill_st_107 (key, cmd);
	    } else if (Skill_st_108.NAME == skillName) {
		      skill = new Skill_st_108 (key, cmd);
	    } else if (Skill_st_109.NAME == skillName) {
		      skill = new Skill_st_109 (key, cmd);
	    } else if (Skill_st_110.NAME == skillName) {
		      skill = new Skill_st_110 (key, cmd);
	    } else if (Skill_st_111.NAME == skillName) {
		      skill = new Skill_st_111 (key, cmd);
	    } else if (Skill_st_112.NAME == skillName) {
		      skill = new Skill_st_112 (key, cmd);
	    } else if (Skill_st_113.NAME == skillName) {
		      skill = new Skill_st_113 (key, cmd);
	    } else if (Skill_st_114.NAME == skillName) {
		      skill = new Skill_st_114 (key, cmd);
	    }
    }else{
    	// Reached when no earlier name matched and the target condition failed: it calls
    	// FightManager.SP.OnDoFight(false, null) and returns null.
    	FightManager.SP.OnDoFight (false, null);
    }
    return skill;
  }

  /// <summary>
  /// index must be below GetSkillSize. Breathe removes finished skills, so a skill's index can
  /// shift between calls.
  /// </summary>
  public BassSkill GetSkillByIndex (int index)
  {
    return doingSkillList[index];
  }

  /// <summary>
  /// 呼吸
  /// </summary>
  public void Breathe ()
  {
    // Walks backwards so RemoveAt does not skip an entry. A state of 0 marks a finished skill,
    // which is removed and then cleared; any other state is advanced with Breathe.
    for (int i = doingSkillList.Count - 1; i >= 0; i--) {
      BassSkill skill = doingSkillList[i];
      if (skill.GetState () != 0) {
        skill.Breathe ();
      } else {
        doingSkillList.RemoveAt (i);
        skill.Clear ();
      }
    }
  }

  public int GetSkillSize ()
  {
    return doingSkillList.Count;
  }

  public void Clear ()
  {
    // Clears every running skill and every cached skill, then empties both collections.
    for (int i = 0; i < doingSkillList.Count; i++) {
      BassSkill skill = doingSkillList[i];
      skill.Clear ();
    }
    
    foreach (string key in skillMap.Keys) {
      BassSkill skill = skillMap[key];
      skill.Clear ();
    }
    
    skillMap.Clear ();
    doingSkillList.Clear ();
  }
}

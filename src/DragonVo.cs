/*
 * Holds one battle unit's identity, queue index, stats, skills and position. clone_1 builds one
 * from a positional JSON array and attaches its BattleDragonConfig from CacheManager by code.
 */
using System;
using UnityEngine;
public class DragonVo
{
	public DragonVo()
	{
	}

	public int Id {get;set;}

	public int Code {get;set;}

    public string Name { get; set; }

    /// <summary>
    /// 龙娘在出兵龙娘队列里面的位置，0-n
    /// </summary>
    public int Index { get; set; }

	public Vector3 Position {get;set;}

	public Vector3 Direction {get;set;}
	
	public int Level {get;set;}
	public byte Sex {get;set;}
	public int Hp {get;set;}
	public int Mp {get;set;}
	public int MaxHp {get;set;} 
	public int MaxMp {get;set;}
	public string GenSkill {get;set;}
	public string AdvSkill_1 {get;set;}
	
	public int EObjectType {get;set;}

    /// <summary>
    /// 龙娘出兵带的技能
    /// </summary>
	public int SkillCode {get;set;}
	public int cgameobjid {get;set;}

    public BattleDragonConfig Config { get; set; }

    /// <summary>
    /// 龙娘攻击力
    /// </summary>
    public int FightValue { get; set; }


    /// <summary>
    /// Reads array slots [0] index (also used as Id), [1] code, [2] HP, [3] max MP and [4] attack.
    /// For example, [2,105,800,60,120] gives Index=Id=2, Code=105, Hp=MaxHp=800, MaxMp=60 and
    /// FightValue=120. Mp always starts at 0, so the unit starts at full HP and empty MP.
    /// </summary>
    public static DragonVo clone_1(LitJson.JsonData data)
    {
        DragonVo vo = new DragonVo();
        vo.Index = int.Parse(data[0].ToString());
        vo.Id = vo.Index;
        vo.Code = int.Parse(data[1].ToString());
        vo.Config = CacheManager.battleDragonConfigMap[vo.Code];
        vo.MaxHp = vo.Hp = int.Parse(data[2].ToString());
        vo.MaxMp = int.Parse(data[3].ToString());
        //攻击力
        vo.FightValue = int.Parse(data[4].ToString());

        vo.Mp = 0;
        return vo;
    }
}

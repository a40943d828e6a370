/*
 * Holds one placed building's ids, level and production fields, timers, map position, and links to
 * its config and scene objects. Clone builds a new instance from a server JSON object whose values
 * are all read as strings. Clone2 fills a new or existing instance from an id, a code and a grid
 * position. Clear resets most fields to their defaults.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildVo
{
	public int bulidingid = 0;
	public int star = 0;
	public int pop = 0;
	public int exp = 0;
	public int planestate = 0;
	public int bulidstate = 0;
	public int bulidingcode = 0;
	public int currentproductid = 0;
	public int rulecode = 0;
	public int waitsec = 0;
	public int duesec = 0;
	public bool isCreateWhenGotoWorld = true;
	public bool isX_Ray;
	public int cgameobjid_x_ray {get;set;}
	public int cgameobjid {get;set;}
	public Dictionary<int,int> code2idMap = new Dictionary<int, int>();
	public int startsec;
	public int endsec;
	public Vector2 xy;
	public int mapexpandcode = 0;
	public string ucode = null;
	public BuildConfig Config {get;set;}

    /// <summary>
    /// 控制建筑物物是否显示
    /// </summary>
    public bool isShow = true;

    /// <summary>
    /// 建筑物升级中是否随机任务
    /// </summary>
    public int bRandomTask = 0;

	/// <summary>
	/// Zeroes or nulls the numeric, string and config fields and drops the map, so code2idMap is
	/// null afterwards and must be reassigned before it is used again. waitsec, xy, isShow,
	/// isX_Ray, isCreateWhenGotoWorld and cgameobjid_x_ray keep their values.
	/// </summary>
	public void Clear()
	{
		code2idMap.Clear ();
		code2idMap = null;
		bulidingid = 0;
		star = 0;
		pop = 0;
		exp = 0;
		planestate = 0;
		bulidstate = 0;
		bulidingcode = 0;
		currentproductid = 0;
		rulecode = 0;
		duesec = 0;
		startsec = 0;
		endsec = 0;
		mapexpandcode = 0;
		ucode = null;
		Config = null;
        cgameobjid = 0;
        bRandomTask = 0;
	}

	public static BuildVo Clone(LitJson.JsonData json,BuildVo vo = null)
	{
		// The vo argument is replaced at once, so a fresh BuildVo is always returned and a passed
		// instance is left untouched. Config and cgameobjid are not set here.
		vo = new BuildVo ();
		vo.bulidingid = int.Parse (json ["bulidingid"].ToString());//建筑物实例（用户对应的编号)
		vo.ucode = json ["ucode"].ToString (); 
		vo.star = int.Parse (json ["star"].ToString ()); //建筑物星级（训练场实例）
		vo.pop = int.Parse (json ["pop"].ToString ()); // （训练场兵实例）
		vo.exp = int.Parse (json ["exp"].ToString ()); //经验值（训练场经验值）
		vo.planestate = int.Parse (json ["planestate"].ToString ()); //建筑物状态（建中／完工）
		vo.bulidstate = int.Parse (json ["bulidstate"].ToString ());//状态（建筑物状态）
		vo.startsec = int.Parse (json ["startsec"].ToString ());//启动时间（可用来计算时间单位秒）
		vo.bulidingcode = int.Parse (json ["bulidingcode"].ToString ()); //建筑物code见对照表 
		// xy arrives as one "x,y" string: "12,7" becomes (12, 7). A value with no comma makes
		// arr[1] throw IndexOutOfRangeException.
		string str = json ["xy"].ToString();
		string[] arr = str.Split(",".ToCharArray());
		Vector2 v2 = new Vector2 (float.Parse(arr[0]),float.Parse(arr[1]));
		vo.xy = v2; //坐标x,y
		vo.currentproductid = int.Parse (json ["currentproductid"].ToString ());//产品编号（结合建筑物code一同使用实例代表）
		vo.rulecode = int.Parse (json ["rulecode"].ToString()); //奇兵类型训练折扣编号
		vo.waitsec = int.Parse (json ["waitsec"].ToString()); //等待时间（秒）
		vo.duesec = int.Parse (json ["duesec"].ToString()); //持续时间（秒）
		return vo;
	}

	public static BuildVo Clone2(int id ,int code ,int x ,int y ,BuildVo vo = null)
	{
		if (vo == null) {
			vo = new BuildVo ();
		}

		// The instance id and the scene object id get the same value. On a reused vo, every field
		// except id, code and xy keeps its old value.
		vo.bulidingid = vo.cgameobjid = id;
		vo.bulidingcode = code;
		vo.xy = new Vector2 (x, y);
		return vo;
	}
}

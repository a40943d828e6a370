/*
 * Holds one ranking row: ucode, name, rank, level, strategy score, refresh time, role type,
 * maximum gain and the list of battle unit codes. Clone reads these from keyed JSON.
 */
using System.Collections.Generic;
public class RoleRankVo
{
	public RoleRankVo()
	{
	}

	public string ucode
	{
		get;
		set;
	}

	public string rame
	{
		get;
		set;
	}

	public int rank
	{
		get;
		set;
	}

	public int level
	{
		get;
		set;
	}

	public long strategy
	{
		get;
		set;
	}

	public string refleshtime
	{
		get;
		set;
	}

	public int roletype
	{
		get;
		set;
	}
	public long maxget
	{
		get;
		set;
	}

	public List<int> list = new List<int>();
	/// <summary>
	/// Returns the same List instance as list, not a copy, so a change made through either is seen
	/// by both.
	/// </summary>
	public List<int> battledDragonList
	{
		get
		{
			return list;
		}
	}
	/// <summary>
	/// The name property rame is read from the key "rame". strategy and maxget are parsed as long.
	/// battledragoncodelist is read with Count and an indexer and is not checked to be an array.
	/// </summary>
	public static RoleRankVo Clone(LitJson.JsonData jsondata)
	{
		RoleRankVo vo = new RoleRankVo ();
		vo.ucode = jsondata ["ucode"].ToString ();
		vo.rame = jsondata ["rame"].ToString ();
		vo.rank = int.Parse (jsondata ["rank"].ToString ());
		vo.level = int.Parse (jsondata ["level"].ToString ());
		vo.strategy = long.Parse (jsondata ["strategy"].ToString ());
		vo.refleshtime = jsondata ["refleshtime"].ToString ();
		vo.roletype =  int.Parse(jsondata["roletype"].ToString());
		vo.maxget =  long.Parse(jsondata["maxget"].ToString());
		LitJson.JsonData jsond = jsondata ["battledragoncodelist"];
		for (int i = 0; i < jsond.Count; i++) {
				vo.list.Add (int.Parse (jsond [i].ToString ()));
		}
		return vo;
	}
}

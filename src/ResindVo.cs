/*
 * Holds a resource point's occupation and control times, the occupier's and controller's ucodes,
 * and the occupation gain. Clone reads these from keyed JSON.
 */
using UnityEngine;
public class ResindVo
{
	public ResindVo()
	{
	}

	public long occupysec
	{
		get;
		set;
	}

	public long controlsec
	{
		get;
		set;
	}

    public string controlucode { get; set; }

    public string occupyucode { get; set; }

    public int occupygain { get; set; }

	/// <summary>
	/// Both time values are parsed as long, and occupygain as int.
	/// </summary>
	public static ResindVo Clone(LitJson.JsonData jsonData)
    {
		LitJson.JsonData luaTable = jsonData; 
		ResindVo vo = new ResindVo();
		vo.occupysec = long.Parse (luaTable ["occupysec"].ToString());
		vo.controlsec = long.Parse (luaTable ["controlsec"].ToString());
		vo.occupyucode = luaTable ["occupyucode"].ToString();
		vo.controlucode = luaTable ["controlucode"].ToString();
		vo.occupygain = int.Parse(luaTable["occupygain"].ToString());
		return vo;
    }
}

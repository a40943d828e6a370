/*
 * Holds one territory log entry: enemy ucode and name, result, active flag, date, type, log code
 * and times. Clone reads these from keyed JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
public class TerrMessVo
{
	public TerrMessVo()
	{
	}

	public string enemyucode
	{
		get;
		set;
	}

	public string enemyname
	{
		get;
		set;
	}

	public int result
	{
		get;
		set;
	}

	public int active
	{
		get;
		set;
	}

	public string date 
	{
		get;
		set;
	}

	public string type {
		get ;
		set ;
	}

	public string logCode{
		get ;
		set ;
	}

	public int times {
		get ;
		set ;
	}

	/// <summary>
	/// type and logCode fall back to "-1" when their keys are absent. times is required. The name
	/// comes from "enemyrname" and the date from "startdate".
	/// </summary>
	public static TerrMessVo  Clone(LitJson.JsonData jsondata)
	{
		return new TerrMessVo () {
				enemyucode = jsondata ["enemyucode"].ToString (),
				enemyname = jsondata ["enemyrname"].ToString (),
				result = int.Parse (jsondata ["result"].ToString ()),
				active = int.Parse (jsondata ["active"].ToString ()),
				type = ((IDictionary)jsondata).Contains("type") ? jsondata ["type"].ToString () : "-1",
				logCode = ((IDictionary)jsondata).Contains("logCode") ? jsondata ["logCode"].ToString () : "-1",
				times = int.Parse (jsondata ["times"].ToString ()),
				date = jsondata ["startdate"].ToString ()
		};
	}
}

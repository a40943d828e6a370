/*
 * Holds one enemy record: ucode, name, result, active flag, rank and date. Clone reads it from
 * keyed JSON.
 */
using LitJson;
public class EnemyVo
{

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

	public int rank 
	{
		get;
		set;
	}

	public EnemyVo()
	{
	}

	/// <summary>
	/// The name comes from the key "enemyrname" and date from "startdate". All other properties use
	/// keys that match their own names.
	/// </summary>
	public static EnemyVo  Clone(LitJson.JsonData jsondata)
	{
		return new EnemyVo () {
				enemyucode = jsondata ["enemyucode"].ToString (),
				enemyname = jsondata ["enemyrname"].ToString (),
				result = int.Parse (jsondata ["result"].ToString ()),
				active = int.Parse (jsondata ["active"].ToString ()),
			    rank = int.Parse(jsondata["rank"].ToString()),
				date = jsondata ["startdate"].ToString ()
		};
	}
}

/*
 * Holds one friend or contact entry: ids, name, parking counts, level, ranking, relation flags,
 * role type, strategy and invade values. Clone reads the full set from JSON; Clone_back reads only
 * the identity fields, role type and strategy.
 */
using LitJson;
public class FriendVo
{
	public FriendVo()
	{
	}

	public string ucode
	{
		get;
		set;
	}

	public string rolename
	{
		get;
		set;
	}
	public string rolecode
	{
		get;
		set;
	}

	public string roleid
	{
		get;
		set;
	}

	public int parkingcount
	{
		get;
		set;
	}

	public int restcount
	{
		get;
		set;
	}

	public int level {
		get;
		set;
	}

	public int ranking{
		get;
		set;
	}

	public int isInBlack {
		get;
		set;
	}

	public int isrequest{
		get ;
		set ;
	}

	public int isdenied{
		get ;
		set ;
	}

	public int roletype{
		get;
		set;
	}

	public int strategy
	{
		get;
		set;
	}

	public int invade
	{
		get;
		set;
	}

	/// <summary>
	/// Maps friendid to roleid, frienducode to rolecode, outparking_bind to parkingcount,
	/// intparking_rest to restcount and battlelevel to level. ucode, isInBlack, isrequest and
	/// isdenied are not read, so they stay null or 0.
	/// </summary>
	public static FriendVo Clone(LitJson.JsonData jsonData)
	{
		return new FriendVo () {
				roleid = jsonData ["friendid"].ToString (),
				rolecode = jsonData ["frienducode"].ToString (),
				rolename = jsonData ["rolename"].ToString (),
				parkingcount = int.Parse (jsonData ["outparking_bind"].ToString ()),
				restcount = int.Parse (jsonData ["intparking_rest"].ToString ()),
                level = int.Parse (jsonData ["battlelevel"].ToString ()),
				ranking = int.Parse(jsonData["ranking"].ToString()),

				roletype = int.Parse(jsonData["roletype"].ToString()),

				strategy = int.Parse(jsonData["strategy"].ToString()),
				invade = int.Parse(jsonData["invade"].ToString())
		};
	}

	/// <summary>
	/// Reads only five keys. parkingcount, restcount, level, ranking and invade stay 0, and ucode
	/// stays null.
	/// </summary>
	public static FriendVo Clone_back(LitJson.JsonData jsonData)
	{
		return new FriendVo () {
			roleid = jsonData ["friendid"].ToString (),
			rolecode = jsonData ["frienducode"].ToString (),
			rolename = jsonData ["rolename"].ToString (),
			roletype = int.Parse(jsonData["roletype"].ToString()),

			strategy = int.Parse(jsonData["strategy"].ToString())
		};
	}

}

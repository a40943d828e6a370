/*
 * Holds one transport unit's server state, parking links and timers, plus runtime scene fields
 * (cgameobjid, drags, isInited) that the code sets separately. Clone fills the server fields from
 * keyed JSON and looks up the TradeDragonConfig by econdragoncode.
 */
using UnityEngine;
public class EcondragonVo
{
	public int econdragonid;
	public string ucode = null;
	public int dragonstate;
	public int startsec;
	public int econdragoncode;
	public int waitsec;
    public int inparkingid;
    public int outparkingid;
    public int isbind;
    public int duesec;
    public long gain;
    public string createdate;
    public string updatedate;
    
    public string friendName;
    public string friendType;

	public int cgameobjid {get;set;}
	public bool isInited;
    //desc:0是正常值(运输机回巢了),1是被劫状态（原来已经离开状态的运输机得到的值）
    public int state; 

	public Vector2 xy;
	public CGameObject2D drags;
    //策划表
    public TradeDragonConfig Config { get; set; }
	/// <summary>
	/// startsec, isbind, gain, the date strings, xy, the friend fields and state are not read here.
	/// They keep their defaults, so state stays 0 and isInited is forced to false.
	/// </summary>
	public static EcondragonVo Clone(LitJson.JsonData jsonData)
	{
		EcondragonVo vo = new EcondragonVo ();
		vo.econdragonid = int.Parse (jsonData ["econdragonid"].ToString ());
		vo.ucode = jsonData ["ucode"].ToString ();
	 	vo.dragonstate = int.Parse (jsonData ["dragonstate"].ToString ());
		vo.econdragoncode = int.Parse (jsonData ["econdragoncode"].ToString ());
		vo.waitsec = int.Parse (jsonData ["waitsec"].ToString ());
        vo.inparkingid = int.Parse (jsonData ["inparkingid"].ToString ());
        vo.outparkingid = int.Parse (jsonData ["outparkingid"].ToString ());
        vo.duesec = int.Parse (jsonData ["duesec"].ToString ());
		vo.Config = CacheManager.tradeDragonConfigMap[vo.econdragoncode];
        vo.isInited = false;
		return vo;
	}
}

/*
 * Holds one outbound parking slot: owner and friend codes, busy flag, building code, the transport
 * unit assigned to it, and its map position. Clone fills these from keyed JSON.
 */
using UnityEngine;
public class OutparkingVo
{
	public OutparkingVo()
	{
	}

	public int Outparkingid {get;set;}

	public string Ucode {get;set;}

	public string Frienducode {get;set;}

	public int Friendid {get;set;}

	public int Isbusy {get;set;}

	public int Mapexpandcode {get;set;}

    public Vector2 xy { get; set; }
    /// <summary>
    /// 运输机
    /// </summary>
	public int Econdragonid {get;set;}

	public int Bulidingcode {get;set;}

	public int cgameobjid {get;set;}
	public BuildConfig Config {get;set;}

    public int parkingCode { get; set; }

	/// <summary>
	/// Friendid, Mapexpandcode, Config, cgameobjid and parkingCode are not read here. Unlike the
	/// inbound slot, Frienducode is read.
	/// </summary>
	public static OutparkingVo  Clone(LitJson.JsonData jsonData)
	{
		OutparkingVo vo = new OutparkingVo ();
		vo.Outparkingid = int.Parse (jsonData ["outparkingid"].ToString ()); 
		vo.Ucode = jsonData ["ucode"].ToString ();
		vo.Isbusy = int.Parse (jsonData ["isbusy"].ToString ());
		vo.Bulidingcode = int.Parse (jsonData ["bulidingcode"].ToString ());
		vo.Econdragonid = int.Parse (jsonData ["econdragonid"].ToString ()); //开始值为0咯
		vo.Frienducode = jsonData ["frienducode"].ToString ();
		// Splits the "x,y" string on the comma: "4,2" becomes (4, 2). A value with fewer than two
		// parts throws IndexOutOfRangeException.
		string str = jsonData ["xy"].ToString ();
		string[] arr = str.Split (",".ToCharArray ());
		Vector2 xy = new Vector2 (float.Parse (arr [0]), float.Parse (arr [1]));
		vo.xy = xy;
		return vo;
	}
}

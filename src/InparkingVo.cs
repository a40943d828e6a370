/*
 * Holds one inbound parking slot: owner, busy flag, building code, the transport unit assigned to
 * it, and its map position. Clone fills these from keyed JSON.
 */
using UnityEngine;
public class InparkingVo
{
	public InparkingVo()
	{
	}

	public int Inparkingid {get;set;}

	public string Ucode  {get;set;}

	public string Frienducode  {get;set;}

	public int Friendid  {get;set;}

    public Vector2 xy { get; set; }
    
	public int Isbusy {get;set;}

	/// <summary>
	/// 运输机
	/// </summary>
	public int Econdragonid {get;set;}

	public int Bulidingcode {get;set;}

	public BuildConfig Config {get;set;}

    public int cgameobjid { get; set; }

    public int parkingCode { get; set; }

	/// <summary>
	/// Frienducode, Friendid, Config, cgameobjid and parkingCode are not read here. They stay null
	/// or 0 until the code sets them.
	/// </summary>
	public static InparkingVo Clone(LitJson.JsonData jsonData)
	{
		InparkingVo vo = new InparkingVo ();
		vo.Inparkingid = int.Parse (jsonData ["inparkingid"].ToString ());	
		vo.Ucode = jsonData ["ucode"].ToString ();	
		vo.Isbusy = int.Parse (jsonData ["isbusy"].ToString ());	
		vo.Bulidingcode = int.Parse (jsonData ["bulidingcode"].ToString ());	
		vo.Econdragonid  = int.Parse (jsonData ["econdragonid"].ToString ());	
		// Splits the "x,y" string on the comma: "3,9" becomes (3, 9). A value with fewer than two
		// parts throws IndexOutOfRangeException.
		string str = jsonData ["xy"].ToString ();
		string[] arr = str.Split (",".ToCharArray ());
		float x = float.Parse (arr [0]);
		float y = float.Parse (arr [1]);
		Vector2 xy = new Vector2 (x, y);
		vo.xy = xy;
		return vo;
	}
}

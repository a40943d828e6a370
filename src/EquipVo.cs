/// <summary>
/// Holds one equipment item: its ids, owner ucode, bound state, freshness flag and EquipConfig. It
/// can be parsed from JSON or copied field by field from another EquipVo.
/// </summary>
public class EquipVo
{ 
	public EquipVo()
	{
	}

	public int equipid {get;set;}
	public int equipcode {get;set;}
	public int groupcode{ get;set;}
	public string ucode { get;set;} 
	public int battledragonid { get;set;}
	public int isbind{get;set;}
    public int fresh { get;set;}
	public EquipConfig Config { get;set;}

	/// <summary>
	/// battledragonid is always set to 0 here, whatever the JSON holds. Config is looked up in
	/// CacheManager.equipConfigMap by equipcode.
	/// </summary>
	public static EquipVo Clone(LitJson.JsonData jsonData)
	{
		EquipVo vo = new EquipVo ();
		vo.equipid = int.Parse (jsonData ["equipid"].ToString ());	
		vo.equipcode = int.Parse (jsonData ["equipcode"].ToString ());	
		vo.groupcode = int.Parse (jsonData ["groupcode"].ToString ());	
		vo.ucode = jsonData ["ucode"].ToString ();	
		vo.fresh = int.Parse (jsonData ["fresh"].ToString ());	
		vo.battledragonid = 0;
		vo.isbind = int.Parse (jsonData ["isbind"].ToString ());
		vo.Config = CacheManager.equipConfigMap [vo.equipcode];
		return vo;
	}

	/// <summary>
	/// A shallow copy: every property is copied, and the copy shares the same Config object and
	/// string references as oriVo.
	/// </summary>
	public static EquipVo Clone(EquipVo oriVo)
	{
        return new EquipVo() { equipid = oriVo.equipid, equipcode = oriVo.equipcode, groupcode = oriVo.groupcode, 
        fresh = oriVo.fresh,ucode = oriVo.ucode, battledragonid = oriVo.battledragonid, isbind = oriVo.isbind, Config = oriVo.Config};	
	}
}

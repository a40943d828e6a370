/// <summary>
/// Holds one product stack's id, code, current count and ProductConfig. Clone parses it from JSON.
/// </summary>
public class ProductVo
{
	public ProductVo()
	{
	}

	public int Id {get;set;}
	public int Code {get;set;}
	public int Count {get;set;}
	public ProductConfig Config {get;set;}

	/// <summary>
	/// Reuses vo when one is given. Config is assigned only when productConfigMap has the code, so
	/// a missing code leaves Config null on a new vo or unchanged on a reused one.
	/// </summary>
	public static ProductVo Clone(LitJson.JsonData json,ProductVo vo = null){
		if(vo == null){
			vo = new ProductVo ();
		}
		vo.Id = int.Parse(json["productid"].ToString());
		vo.Code = int.Parse (json ["productcode"].ToString ());
		vo.Count = int.Parse (json ["currentvolume"].ToString ());
		if (CacheManager.productConfigMap.ContainsKey (vo.Code)) {
			ProductConfig t = CacheManager.productConfigMap [vo.Code];
			vo.Config = t;
		}
		return vo;
	}
}

/*
 * Builds a JSON body holding the user's ucode and the chosen medal, and sends it to the
 * BehaviorAction.buyVip HTTP action as soon as the object is constructed.
 */
using System.Text;
using LitJson;

/// <summary>
/// 购买徽章
/// </summary>
public class MedalBuyData 
{
	public MedalBuyData(string medalbuy)
	{
		string servicePath=GameAppCs.SP.registerHttpServicePath;
		string serviceAction="BehaviorAction.buyVip";
		string param;
		StringBuilder stringBuilder=new StringBuilder();
		JsonWriter jw=new JsonWriter(stringBuilder);
		jw.WriteObjectStart();
		jw.WritePropertyName("ucode");
		jw.Write(CacheManager.SP.userVo.ucode);
		jw.WritePropertyName("medal");
		jw.Write(medalbuy);
		jw.WriteObjectEnd();
		param=stringBuilder.ToString();

		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath,serviceAction,param,true,false,string.Empty);
	}
}

/*
 * Each time a MedalGet is constructed, it sends two requests to the register service path:
 * getmedallist with a JSON body holding the user's ucode, then getCurrentSec with an empty body.
 */
using UnityEngine;
using System.Text;
using LitJson;

public class MedalGet {
	//奖章的http通信
	public MedalGet(){
		string path = GameAppCs.SP.registerHttpServicePath;
		string action = "BehaviorAction.getmedallist";
		string param;
		StringBuilder sb = new StringBuilder ();
		JsonWriter jw = new JsonWriter(sb);
		jw.WriteObjectStart();
		jw.WritePropertyName("ucode");
		jw.Write(CacheManager.SP.userVo.ucode);
		jw.WriteObjectEnd();
		param=sb.ToString();
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath,action,param,true,false,string.Empty);
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath,"BehaviorAction.getCurrentSec","",true,false,string.Empty);

	}

}

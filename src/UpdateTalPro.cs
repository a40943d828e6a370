/*
 * Constructing this object sends the player's talent changes. The JSON object holds the cached
 * ucode, the given usepoint string and an items array built from GeniusData.SP.upchange. It goes
 * to SendHttpMsg under the "BehaviorAction.updatetalenttree" context.
 */
using UnityEngine;
using System.Text;


using LitJson;



public class UpdateTalPro{

	public UpdateTalPro(string usepoint){



		string mURL = GameAppCs.SP.registerHttpServicePath;
		
		string mContext = "BehaviorAction.updatetalenttree";
		
		string mGameUser = string.Empty;
		StringBuilder mSB = new StringBuilder ();
		LitJson.JsonWriter mWriter = new LitJson.JsonWriter (mSB);
		
		
		
		mWriter.WriteObjectStart();
		mWriter.WritePropertyName("ucode");	      
		mWriter.Write(CacheManager.SP.userVo.ucode);
		mWriter.WritePropertyName("usepoint");	      
		mWriter.Write(usepoint);
		
		
		mWriter.WritePropertyName("items");
		mWriter.WriteArrayStart();
		// Each entry becomes {"num": …, "talentname": …} in list order. An empty list sends
		// "items":[].
		for (int i = 0; i < GeniusData.SP.upchange.Count; i++) {
			
			TalentVo m=GeniusData.SP.upchange[i];
			
			mWriter.WriteObjectStart();
			
			
			mWriter.WritePropertyName("num");
			mWriter.Write(m.num);
			
			mWriter.WritePropertyName("talentname");
			mWriter.Write(m.talentname);
			
			mWriter.WriteObjectEnd();
		}
		mWriter.WriteArrayEnd();
		mWriter.WriteObjectEnd();
		
		mGameUser = mSB.ToString ();
		
		GameAppCs.SP.SendHttpMsg(mURL, mContext, mGameUser, true, false, string.Empty);
		
		
	}
}

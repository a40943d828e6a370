/*
 * Constructing this object requests the talent tree. It writes {"ucode": …} for the cached user
 * and passes it to SendHttpMsg with registerHttpServicePath and the "BehaviorAction.talenttree"
 * context, and nothing is returned to the caller.
 */
using UnityEngine;
using System.Text;


using LitJson;



public class TalentTreePro{



	public TalentTreePro(){
		
		
		
		string mURL = GameAppCs.SP.registerHttpServicePath;
		
		string mContext = "BehaviorAction.talenttree";
		
		string mGameUser = string.Empty;
		StringBuilder mSB = new StringBuilder ();
		LitJson.JsonWriter mWriter = new LitJson.JsonWriter (mSB);
		
		
		
		mWriter.WriteObjectStart();
		mWriter.WritePropertyName("ucode");	      
		mWriter.Write(CacheManager.SP.userVo.ucode);
		mWriter.WriteObjectEnd();
		
		mGameUser = mSB.ToString ();
		
		GameAppCs.SP.SendHttpMsg(mURL, mContext, mGameUser, true, false, string.Empty);
		
		
	}
	
	
	
}

/*
 * Constructing this object sends a talent tree reset request. A JSON object holding only the
 * cached user's ucode is passed to SendHttpMsg with registerHttpServicePath and the
 * "BehaviorAction.resettalenttree" context.
 */
using UnityEngine;
using System.Text;


using LitJson;



public class ResetTalTree{



	public ResetTalTree(){
		
		
		
		string mURL = GameAppCs.SP.registerHttpServicePath;
		
		string mContext = "BehaviorAction.resettalenttree";
		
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

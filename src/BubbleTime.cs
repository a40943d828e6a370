/*
 * Shows a countdown bubble with a time label and a fill bar, and removes itself when the time runs
 * out. OnEnable starts a loop that redraws the label and bar once a second from surplusTime and
 * baseTime, then counts surplusTime down. At zero, it restores the parent's same-named sprite to
 * opaque white and destroys the bubble. OpenBuild routes a tap to TraderManager or to a harvest
 * request, the same way the money bubble does.
 */
using UnityEngine;
using System.Collections;

public class BubbleTime : UIBaiscCs {
	public static string NAME = "BubbleTime";

	public UILabel timeLab;
	public UISprite timeProgress;
	
	[HideInInspector]
	public int id; //建筑物ID
	[HideInInspector]
	public int baseTime;//基础时间
	[HideInInspector]
	public int surplusTime;//剩余时间
	float timeScale;//进度条
	
	[HideInInspector]
	public int bulidingid;
	
	void OnEnable () {
		StopCoroutine ("TimeCompute");
		// Unity stops an object's coroutines when it is disabled, so the countdown is started
		// again on each enable from the current surplusTime.
		StartCoroutine (TimeCompute ());

		UISprite[] spArray = this.transform.GetComponentsInChildren<UISprite>();
		for (int i = 0; i < spArray.Length; i++) {
			if(spArray[i].atlas==null && GameAppCs.SP.Ui2dManager.uiMap.ContainsKey("TradeUIAtlas"))
				spArray[i].atlas=GameAppCs.SP.Ui2dManager.uiMap["TradeUIAtlas"].obj as UIAtlas;
		}
	}
	
	IEnumerator TimeCompute(){
		while(true){
			// The remaining seconds are split into hours, minutes and seconds. For example, 3725
			// shows as "1 : 2 : 5", and the fields are not zero-padded.
			int hour=(int)((float)surplusTime/60/60);
			int min=(int)((float)surplusTime/60-(float)hour*60);
			int secs=(int)((float)surplusTime-(float)hour*60*60-(float)min*60);			
			timeLab.text=""+hour+" : "+min+" : "+secs;
			// The bar fills as time passes. With baseTime 100 and surplusTime 25, fillAmount is
			// 0.75.
			timeScale=1f-(float)surplusTime/(float)baseTime;			
			timeProgress.fillAmount=timeScale;
			yield return new WaitForSeconds(1f);
			if(surplusTime<=0){
				if(transform.parent!=null){
					// This expects the parent to have a child with the parent's own name that
					// carries a SpriteRenderer. That sprite is set back to full white.
					transform.parent.FindChild(transform.parent.name).GetComponent<SpriteRenderer>().color=new Color(1f,1f,1f,1f);
				}
				Destroy(gameObject);
			}	
			// Destroy takes effect at the end of the frame, so this decrement still runs once
			// after the bubble is marked for removal.
			surplusTime--;
		}
	}
	public void OpenBuild () {
        int tempcgameobjID = 0;
        EcondragonVo tempVo = new EcondragonVo();
		foreach (int key in CacheManager.SP.worldVo.ecDragonDataMap.Keys) {
            if (bulidingid == CacheManager.SP.worldVo.ecDragonDataMap[key].econdragonid)
            {
                tempVo = CacheManager.SP.worldVo.ecDragonDataMap[key];
                // Unlike the money bubble, this does not switch to friend-home mode or show the
                // guide mask.
                if (!CacheManager.SP.isInFriendHome)
                {
                    TraderManager.SP.dragonid = tempVo.econdragonid;
                    TraderManager.SP.dragoncode = "" + tempVo.econdragoncode;
                    TraderManager.SP.inTradeID = tempVo.inparkingid;
                    TraderManager.SP.outtradeid = tempVo.outparkingid;
                    //寻找友好ucode
                    foreach (int key2 in CacheManager.SP.worldVo.OutparkingMap.Keys)
                    {
                        if (tempVo.outparkingid == CacheManager.SP.worldVo.OutparkingMap[key2].Outparkingid)
                        {
                            TraderManager.SP.friend_ucode = CacheManager.SP.worldVo.OutparkingMap[key2].Frienducode;
                            break;
                        }
                    }
                    Debug.Log("dev:选中了贸易龙");
                    TraderManager.SP.isClickHarvest = true;

                    TraderManager.SP.RefleshEconDragon(true);
                    break;
                }
                else
                {
                    Debug.Log("点到了好友上自己的贸易龙");
                    TradeWorldManager.SP.SendHarvest(tempVo);
                }

            }
		}
		
	}
}

/*
 * Shows a Unity Ads video on request and reports a finished view to the server. ShowAd blocks
 * further requests through canHit and starts showVideo, which polls until an ad is ready or the
 * wait runs out. The result callback or the timeout then allows a new request. Each enable also
 * attaches a floating pop marker above this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour 
{
	/// <summary>
	/// Stops a second ShowAd while one is pending. ShowAd clears it, and the callback, the timeout
	/// or OnEnable sets it again.
	/// </summary>
	private bool canHit = true;

	//游戏ID 写进来
	[SerializeField]
	private string gameID = "YOUR_UNITY_ADS_GAME_ID";

	void Awake()
	{

		Advertisement.Initialize (gameID,false);

	}

	void OnEnable()
	{

		// Clones the BubbleMoney object from the UI map as a floating marker that cannot be
		// clicked. Every enable creates another clone.
		BubbleMoney temp = (UI_2DManagerCs.SP.uiMap["BubbleMoney"].obj as GameObject).GetComponent<BubbleMoney>();
		GameObject temp2 = temp.gameObject;
		GameObject temp23 = GameObject.Instantiate (temp2) as GameObject;
		temp23.AddComponent<FloatPop> ();
		temp23.name = "floatPop";
		temp23.GetComponent<FloatPop> ().setType(-1);
		temp23.transform.localScale = new Vector3 (0.014f, 0.014f, 0.014f);
		temp23.GetComponent<BoxCollider>().enabled = false;
		temp23.transform.parent = this.transform;
		temp23.transform.localPosition = new Vector3 (0, 1.5f, 0);

		canHit = true;
	
	}

	public static bool isShowing {
		get {
			return Advertisement.isShowing;
		}
	}

	/// <summary>
	/// 设备是否支持广告
	/// </summary>
	public static bool isSupported {
		get {
			return Advertisement.isSupported;
		}
	}

	/// <summary>
	/// 广告是否已经初始化准备
	/// </summary>
	public static bool isInitialized {
		get {
			return Advertisement.isInitialized;
		}
	}
		
	public void ShowAd()
	{
		if (!canHit) {
			return;
		}

		//开启广告之前的 准备的东西
		string zone = string.Empty;
		//观看广告
		canHit = false;
		StartCoroutine (showVideo (zone));
	}


	IEnumerator showVideo(string zone) {
		
		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhandler;
		float timebeg = 0;
		float timeend = 0;
		// Polls every 0.1 s. timeend counts the polls while timebeg stays 0, so 1200 polls × 0.1 s
		// gives roughly the two-minute limit.
		while (true) {
			bool en = Advertisement.IsReady (zone);
			if (en) {
				//如果广告准备好了  打断循环 弹出
				Advertisement.Show (zone, options);
				break;
			}
			//等了120秒还没把广告准备出来 就断了
			if (timeend - timebeg > 1200) {
				canHit = true;
				Debug.LogError ("**************没反应**********************");
				break;
			}
			timeend += 1;
			yield return new WaitForSeconds (0.1f);
		}

	}

	private void AdCallbackhandler(ShowResult result)
	{		
		//返回取消权限
		canHit = true;

		// canHit is reset before the switch, so any result, even Failed, allows a new request.
		// Only Finished reports the reward.
		switch (result) {
		case ShowResult.Finished:
			//上传服务器
			HttpSendManager.SP.SendGetAdsWards();
			Debug.Log ("Ad Finished. Rewarding player...");
			break;
		case ShowResult.Skipped:
			Debug.Log ("Ad skipped. Son, I am dissapointed in you");
			break;
		case ShowResult.Failed:
			Debug.Log ("I swear this has never happened to me before");
			break;
		}
	}
}

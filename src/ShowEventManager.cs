/*
 * Queues localized event messages and shows them one at a time in the EventPop panel under
 * ProtocolCamera, fading each in and out with the panel's TweenAlpha. GetInstance must run first:
 * it creates the host object under GameApp, finds the panel and creates the queue, and all of
 * these live in static fields. AddEventInfo formats and enqueues a message, then starts playback
 * if the panel is hidden. From there StartShow, StartHide and OnHideOver chain through tween
 * finish callbacks until the queue is empty.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using System;

/// <summary>
/// 专门用来跑马刀背景事件信息
/// </summary>
public class ShowEventManager : MonoBehaviour {
	
	/// <summary>
	/// 组件自身实例
	/// </summary>
	static ShowEventManager m_Instance;
	
	/// <summary>
	/// 信息队列
	/// </summary>
	static Queue<string> m_EventInfoQueue;
	
	/// <summary>
	/// 用从 ProtocolCamera 找出来的事件UI
	/// </summary>
	static GameObject eventPop;
	
	/// <summary>
	/// 拿实例
	/// </summary>
	/// <returns></returns>
	public static ShowEventManager GetInstance ()
	{
		if (m_Instance == null) {
			GameObject proEvent = new GameObject ();
			proEvent.name = "ShowEventManagerObj";
			proEvent.transform.parent = GameObject.Find ("GameApp").transform;
			
			eventPop = GameObject.Find ("ProtocolCamera").transform.FindChild ("EventPop").gameObject;
			
			m_EventInfoQueue = new Queue<string> ();
			m_Instance = proEvent.AddComponent<ShowEventManager> ();
		}
		return m_Instance;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// 添加更新到队列
	/// </summary>
	public void AddEventInfo (JsonData info)
	{
		string loc = GameAppCs.SP.GetLocalizeStr();
		// The key is the localize prefix plus the event code, and events whose key is missing are
		// not queued. The data array fills the {0}, {1}… placeholders in order.
		string languageCode = loc + info["code"].ToString ();
		if (CacheManager.languageConfigMap.ContainsKey (languageCode)) {
			try {
				string strName = CacheManager.languageConfigMap[languageCode].Desc;
				List<string> datas = new List<string> ();
				for (int i = 0; i < info["data"].Count; i++) {
					datas.Add (info["data"][i].ToString ());
				}
				string context = string.Format (strName, datas.ToArray ());
				
				// Trims before adding, so the queue peaks at 21 entries: at 21 one is dropped, and
				// the new entry brings the count back to 21.
				if (m_EventInfoQueue.Count > 20) {
					m_EventInfoQueue.Dequeue ();
				}
	
				m_EventInfoQueue.Enqueue (context);
			} catch (Exception ex) {
				 Debug.Log(ex.Message);
			}
		}
		
		// A hidden panel means nothing is playing. While an entry is showing, OnHideOver picks up
		// the next one.
		if (!eventPop.activeSelf) {
			StartShow ();
		}
	}
	
	/// <summary>
	/// 播放
	/// </summary>
	void StartShow ()
	{
		// While the newbie guide is active nothing is shown, and entries wait for a later
		// AddEventInfo call.
		if (m_EventInfoQueue.Count > 0 && !NewbieGuideManager.Instance.isGuide) {
			Debug.Log ("StartShow");
			string show = m_EventInfoQueue.Dequeue ();
			
			UILabel eventLabel = eventPop.transform.FindChild ("Label_Event").GetComponent<UILabel> ();
			eventLabel.text = show;
			eventPop.SetActive (true);
			
			// 从透明到不透明
			TweenAlpha alpha = eventPop.GetComponent<TweenAlpha> ();
			alpha.from = 0;
			alpha.to = 1;
			
			alpha.ResetToBeginning ();
			alpha.AddOnFinished (StartHide);
			
			alpha.PlayForward ();
		}
	}
	
	void StartHide ()
	{
		Debug.Log ("StartHide");
		
		// 从不透明到透明
		TweenAlpha alpha = eventPop.GetComponent<TweenAlpha> ();
		alpha.from = 1;
		alpha.to = 0;
		
		alpha.ResetToBeginning ();
		alpha.AddOnFinished (OnHideOver);
	
		alpha.PlayForward ();
	}
	
	void OnHideOver ()
	{
		Debug.Log ("OnHideOver");
		eventPop.SetActive (false);
		TweenAlpha alpha = eventPop.GetComponent<TweenAlpha> ();
		// Removes both finish callbacks before the next entry is shown.
		alpha.RemoveOnFinished (new EventDelegate (StartHide));
		alpha.RemoveOnFinished (new EventDelegate (OnHideOver));
		
		StartShow ();
	}
}

/*
 * Shows a trade dragon's countdown. On enable it fills titles, both players' names and icons,
 * spawns the dragon model and tints its backdrop by quality, then starts a one-second countdown.
 * TimeCompute turns the remaining seconds into an h : m : s label and lights route arrows in
 * proportion to the elapsed time, moving the dragrun marker along them. When the countdown runs
 * out or the close button is pressed, the spawned model is removed by its id and the panel is
 * hidden. Newbie guide step 10 gets its click numbers and touch areas here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class TradeRouteUI :UIBaiscCs
{
	public static string NAME = "TradeRouteUI";
	public GameObject dino_close;
	public UILabel timeLab;
	public GameObject dinoFather;
	CGameObject2D dinoObj;
	public Transform dragrun;
	public UILabel nameFriend;
	public UILabel nameMy;
	public UISprite iconFriend;
	public UISprite iconMy;
	public UILabel title;
	public UILabel cont;
	
	public List<GameObject> arrow = new List<GameObject>(0);
	public List<UISprite> dinoWalk = new List<UISprite>(0);
	
	[HideInInspector]
	public int surplusTime = 0; // duesec
	[HideInInspector]
	public int baseTime = 0; // waitsec
	[HideInInspector]
	public int dinosaurID = 0;
	[HideInInspector]
	public int dinosaurCode = 0;
	[HideInInspector]
	public string friendCode;
	
	private int timeScale;
	private int arrowCount = 0;
	/// <summary>
	/// Id handed to CObjectManager for the spawned dragon; WaitDino, the close button and the
	/// countdown all use it.
	/// </summary>
	private int cgameobjid = 0;
	private UISprite dinoBack;
	private bool tempBool = true;
	
	private void OnEnable ()
	{
		string localizeStr = GameAppCs.SP.GetLocalizeStr();
		
		title.text = CacheManager.languageConfigMap[localizeStr + "10260"].Desc;
		cont.text = CacheManager.languageConfigMap[localizeStr + "10259"].Desc;
		
		dinoBack = transform.FindChild ("Icon/Back").GetComponent<UISprite> ();
		baseTime = TraderManager.SP.waitsec;
		surplusTime = TraderManager.SP.duesec;
		
		nameFriend.text = TraderManager.SP.friendName;
		nameMy.text = CacheManager.SP.userVo.Rolename;
		
		ChangeIcon (int.Parse(TraderManager.SP.friendType), iconFriend);
		ChangeIcon (CacheManager.SP.userVo.Roletype, iconMy);
		
		// All arrows start hidden; TimeCompute only ever switches them on, so this reset is what
		// clears the previous showing.
		arrowCount = arrow.Count;
		for(int i = 0; i < arrowCount; i++)
		{
			arrow[i].SetActive(false);
		}
		
		StartCoroutine (TimeCompute ());
		
		if(NewbieGuideManager.Instance.isGuide)
		{
			StartCoroutine(WaitGuide());
		}

		string resourceCode = CacheManager.tradeDragonConfigMap [int.Parse (TraderManager.SP.dragoncode)].Resource_code;
		
		// The model is created at scale 0.1 and is only reparented and rescaled later, by
		// WaitDino, once its main object exists.
		cgameobjid = CObjectManager.SP.GetNextID ();
		dinoObj = CObjectManager.SP.CreateObject2D (cgameobjid, cgameobjid, int.Parse (resourceCode), dinoFather.transform.position, new Vector3 (0.1f, 0.1f, 0.1f), 11, true, 0, true, EObject2DKind.kind_dragon, true, "s");

		tempBool = true;
		StartCoroutine (WaitDino ());
		
		// Quality letters are compared upper-cased; any letter other than C, B, A or S leaves a
		// white backdrop.
		switch(CacheManager.tradeDragonConfigMap[int.Parse(TraderManager.SP.dragoncode)].Quality.ToUpper())
		{
		case "C":
			dinoBack.color = new Color32(76,193,60,255);
			break;
		case "B":
			dinoBack.color = new Color32(0,210,255,255);
			break;
		case "A":
			dinoBack.color = new Color32(208,49,255,255);
			break;
		case "S":
			dinoBack.color = new Color32(140,64,0,255);
			break;
		default:
			dinoBack.color = Color.white;
			break;
		}
	}

	private void ChangeIcon(int _type,UISprite _icon)
	{		
		// Only types 0 to 2 set a sprite; any other value keeps the current sprite, which
		// MakePixelPerfect still resizes.
		switch (_type) 
		{
		case 0:
			_icon.spriteName = "Public_01_033";
			break;
		case 1:
			_icon.spriteName = "Public_01_031";
			break;
		case 2:
			_icon.spriteName = "Public_01_078";
			break;
		}
		_icon.MakePixelPerfect();
	}

	private IEnumerator WaitGuide()
	{
		yield return new WaitForSeconds (0.1f);
		if(NewbieGuideManager.Instance.newbieGuideID == 10)
			NewbieGuideManager.Instance.nowGuide.clickNo = 12;
		NewbieGuideManager.Instance.SetTouchArea(dino_close.transform.position,new Vector2(104,104),NewbieGuideManager.PostionType.UIPosition);
		NewbieGuideManager.Instance.HideMask();
		TaskManager.SP.needOpenDirect = true;
	}

	private IEnumerator WaitDino()
	{
		// Polls every 0.1 seconds until CObjectManager has built the model's main object, then
		// parents it under dinoFather at 100x scale on layer 11; clearing the flag ends the loop
		// after that single pass.
		while (tempBool) 
		{
			yield return new WaitForSeconds (0.1f);
			CGameObject2D temp2d = CObjectManager.SP.GetObject2D (cgameobjid);
			if (temp2d != null && temp2d.m_MainObject != null) 
			{
				tempBool = false;
				temp2d.m_MainObject.transform.parent = dinoFather.transform;
				temp2d.m_MainObject.transform.localPosition = new Vector3 (0, 0, 0);
				temp2d.m_MainObject.layer = 11;
				temp2d.m_MainObject.transform.localScale = new Vector3 (100, 100, 100);
			}
		}
	}
	
	private void Start ()
	{
		UIEventListener listener = UIEventListener.Get (dino_close.gameObject);
		listener.onClick = new UIEventListener.VoidDelegate (OnClickSelectCard);
	}
	
	private void OnClickSelectCard (GameObject obj)
	{
		if (dino_close.gameObject == obj) 
		{
			// The model is removed before hiding; the countdown in TimeCompute removes it the same way.
			CObjectManager.SP.RemoveObject2D (cgameobjid);
			GameAppCs.SP.Ui2dManager.HidenUIByName2 (NAME);

			if(NewbieGuideManager.Instance.isGuide)
			{
				if(NewbieGuideManager.Instance.newbieGuideID == 10)
					NewbieGuideManager.Instance.nowGuide.clickNo = 13;
				NewbieGuideManager.Instance.SetTouchArea(GameObject.Find("GameApp/UIContainer/FriendHomeUI(Clone)/TopLeftAnchor/ReturnBtn").transform.position,new Vector2(190,190),NewbieGuideManager.PostionType.UIPosition);
				NewbieGuideManager.Instance.HideMask();
			}
		}
	}

	private IEnumerator TimeCompute()
	{
		while(true)
		{
			// Integer division splits the seconds: 3725 gives 1 hour, 2 minutes and 5 seconds,
			// shown unpadded as "1 : 2 : 5".
			int hour = (int)(surplusTime / 60 / 60);
			int min = (int)(surplusTime / 60 - hour * 60);
			int secs = (int)(surplusTime - hour * 60 * 60 - min * 60);
			
			timeLab.text = String.Empty + hour + " : " + min + " : " + secs;
			
			// Percent of baseTime already used; base 3600 with 1800 left gives 50.
			timeScale = (int)((1 - (float)surplusTime/(float)baseTime)*100);
			
			for(int i = 0; i < arrowCount; i++)
			{
				// Arrow i lights once more than i*8 percent has passed, so 50 percent lights
				// arrows 0 to 6, and dragrun ends on the highest lit one.
				if(timeScale > i * 8)
				{
					arrow[i].SetActive(true);
					dragrun.transform.position = arrow[i].transform.position;
				}
			}
			yield return new WaitForSeconds (1);
			
			// The decrement follows the wait, so the label shows each value for a full second.
			surplusTime --;
			
			if(surplusTime <= 0)
			{
				Debug.Log("dev:     贸易龙归来完成！");

				CObjectManager.SP.RemoveObject2D (cgameobjid);
				GameAppCs.SP.Ui2dManager.HidenUIByName2 (NAME);
			}
		}
	}
}

/*
 * Runs the loading panel for the current trade dragon: it lists stored goods, repeatedly steps the
 * selected cell while add or minus is held, and shows the loaded amount, the capacity and the
 * profit. OnEnable reads the dragon's TradeData from TraderManager, keyed by its id as a string,
 * sums the goods already in its trade pool, spawns the dragon model and rebuilds the goods grid.
 * Button wiring and grid spacing are set up once by Instantiat, from whichever of OnEnable or
 * Start runs first. The buttons close the panel, unbind the trade, or call loadAndSend for the
 * dragon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using LitJson;
public class TradeUI :UIBaiscCs 
{
	public static string NAME = "TradeUI";
	public int currDragonId { get; set; }
	
	public GameObject btnClose;
	public GameObject dinoFather;
	CGameObject2D dinoObj;

	public UISprite progress;
	
	public GameObject btnSend;
	public GameObject btnCancel;
	public GameObject btnAdd;
	public GameObject btnMinus;
	
	public UILabel volumeValue1;
	public UILabel volumeValue2;
	public UILabel profitValue;
	
	public GameObject scrollView;
	public TradeItems tradeItem1;
	public TradeItems tradeItem2;
	public TradeItems tradeItem3;
	/// <summary>
	/// Number of goods cells; AddItem and SetOut set it from productMap, and OnRequestProductPrice
	/// loops over it.
	/// </summary>
	public int pCount;
	
	[HideInInspector]
	public int nowVolumeOut;//记录本次装载货物量
	[HideInInspector]
	public int volume;//记录此条贸易龙总装载量
	[HideInInspector]
	public float nowProfit;
	
	/// <summary>
	/// Cell chosen through setPushBTN; the add and minus handlers do nothing until it is set.
	/// </summary>
	private TradeItems lastTradeItem;
	private TradeItems[] tradeItems;
	private int tradeCount;
	private int nowGoodCode;
	private bool isAddPress;
	private bool isMinusPress;
	/// <summary>
	/// Trade data for the current dragon, assigned in OnEnable and read by AddItem for the amounts
	/// already loaded.
	/// </summary>
	private TradeData td;
	private bool needPrice = true;
	
	private ArrayList list = new ArrayList();
	private Vector2 itemDistance = new Vector2(0,0);

	/// <summary>
	/// Guards Instantiat so listeners and spacing are set up once, whichever of OnEnable or Start
	/// comes first.
	/// </summary>
	private bool isInstantiation = false;

	/// <summary>
	/// Keeps GetDino polling until the spawned model is found.
	/// </summary>
	private bool tempBool = true;

	private void OnEnable()
	{
		if (!isInstantiation)
		{
			Instantiat();
		}

		GameAppCs.SP.Ui2dManager.ShowUIByName2 (popForForma.NAME, false);

		nowVolumeOut = 0;
		nowProfit = 0;

		TraderManager.SP.gainAdd = TraderManager.SP.GetGainAdd ();

		// The trader map is keyed by the dragon id converted to a string.
		if(TraderManager.SP.traderMap.ContainsKey(""+TraderManager.SP.dragonid))
		{
			td = TraderManager.SP.traderMap[""+TraderManager.SP.dragonid];
			
			TraderManager.SP.tradeData = td;
		}

		if (TraderManager.SP.traderMap.ContainsKey (""+TraderManager.SP.dragonid)) {
			TradeData tempData = TraderManager.SP.traderMap[""+TraderManager.SP.dragonid];
			ArrayList tempArrayList = tempData.tradepool;
			for (int i = 0; i < tempArrayList.Count; i++) {
				TradeItem tradeItem = tempArrayList[i] as TradeItem;
				// Sums what the pool already holds: each entry's quantity goes toward the loaded
				// volume and its ComputeProfit result toward the profit.
				nowVolumeOut += tradeItem.num;
				nowProfit += TraderManager.SP.ComputeProfit(int.Parse(tradeItem.code), tradeItem.num);
			}
			// The format groups thousands for zero and positive values (12345 shows as 12,345);
			// negative values use the second section, which has no minus sign.
			profitValue.text = "" + ((int)nowProfit).ToString("#,##0;0");

			volume = TraderManager.SP.myConfig.Load_num;
			// Fill is loaded amount over capacity: 30 of 120 gives 0.25, shown as "30" and "/120".
			progress.fillAmount = (float)nowVolumeOut / (float)volume;
			volumeValue1.text = "" + nowVolumeOut;
			volumeValue2.text = "/" + volume;
		} else {
			Debug.Log("dev:不存在此条贸易龙");
		}

		// Reads TraderManager.SP.tradeData, which the lookup above sets when the dragon is in
		// traderMap.
		string resourceCode = CacheManager.tradeDragonConfigMap [int.Parse (TraderManager.SP.tradeData.tradecode)].Resource_code;

		int cgameobjid = CObjectManager.SP.GetNextID ();
		dinoObj = CObjectManager.SP.CreateObject2D (cgameobjid, cgameobjid, int.Parse(resourceCode), dinoFather.transform.position, new Vector3(1,1,1), 11, true, 0, true, EObject2DKind.kind_dragon, true, "s");

		tempBool = true;
		StartCoroutine (GetDino (cgameobjid));
		AddItem();
		
		if(NewbieGuideManager.Instance.isGuide)
		{
			StartCoroutine(WaitGuide());
		}
		
		if(NewbieGuideManager.Instance.isGuide)
		{
			// While the guide runs, the storage list's UIScrollView is switched off so it cannot
			// be dragged; otherwise it is switched back on.
			transform.FindChild("StorageScrollView").GetComponent<UIScrollView>().enabled = false;
		}
		else
		{
			transform.FindChild("StorageScrollView").GetComponent<UIScrollView>().enabled = true;
		}
	}

	private IEnumerator WaitGuide()
	{
		yield return new WaitForSeconds (0.2f);
		// The 0.2 second wait lets AddItem's clones exist before the grid is searched for the
		// clone named with index 0.
		Transform tempUI = transform.FindChild ("StorageScrollView/StorageUIGrid");
		Transform[] tempList = tempUI.GetComponentsInChildren<Transform> ();
		foreach(Transform ui in tempList)
		{
			if(ui.name == "StorageGoods1(Clone)_0")
			{
				if(NewbieGuideManager.Instance.newbieGuideID == 10)
					NewbieGuideManager.Instance.nowGuide.clickNo = 7;
				NewbieGuideManager.Instance.SetTouchArea(ui.position,new Vector2(748,188),NewbieGuideManager.PostionType.UIPosition);
				NewbieGuideManager.Instance.HideMask();
			}
		}
	}

	private IEnumerator GetDino(int _id)
	{
		while (tempBool) 
		{
			yield return new WaitForSeconds (0.1f);
			CGameObject2D tempObj = CObjectManager.SP.GetObject2D (_id);
			if (tempObj != null && tempObj.m_MainObject != null) 
			{
				tempObj.m_MainObject.transform.parent = dinoFather.transform;
				// The model takes dinoFather's own layer and a local scale of 100, after being
				// created at unit scale in OnEnable.
				tempObj.m_MainObject.transform.gameObject.layer = dinoFather.layer;
				tempObj.m_MainObject.transform.localScale = new Vector3 (100, 100, 100);
				tempObj.m_MainObject.transform.localPosition = new Vector3 (0, 0, 0);
				tempBool = false;
			}
		}
	}
	
	private void Start () 
	{
		if (!isInstantiation)
		{
			Instantiat();
		}
	}

	private void Instantiat()
	{
		isInstantiation = true;

		// Column and row spacing come from the positions of the three template cells.
		itemDistance.x = tradeItem2.transform.localPosition.x - tradeItem1.transform.localPosition.x;
		itemDistance.y = tradeItem3.transform.localPosition.y - tradeItem1.transform.localPosition.y;
		
		UIEventListener listener = UIEventListener.Get (btnClose.gameObject);
		listener.onClick = new UIEventListener.VoidDelegate (OnClickSelectCard);
		
		
		listener = UIEventListener.Get (btnCancel.gameObject);
		listener.onClick = new UIEventListener.VoidDelegate (OnClickSelectCard);
		
		
		listener = UIEventListener.Get (btnSend.gameObject);
		listener.onClick = new UIEventListener.VoidDelegate (OnClickSelectCard);
		
		
		// Add and minus use press rather than click, so holding them drives the repeating
		// coroutines below.
		UIEventListener.Get (btnAdd).onPress = new UIEventListener.BoolDelegate (GoodsAddOrMinus);
		UIEventListener.Get (btnMinus).onPress = new UIEventListener.BoolDelegate (GoodsAddOrMinus);
	}

	public void clearItem()
	{
		if(list != null)
		{
			for(int i = 0; i < list.Count; i++)
			{
				GameObject.Destroy((GameObject)list[i]);
			}
			list.Clear();
		}
	}
	
	public void AddItem()
	{
		clearItem();
		
		Dictionary<int,ProductVo> dictemp = CacheManager.SP.worldVo.productMap;
		pCount = dictemp.Count;
		tradeItems = new TradeItems[pCount];
		
		int j = 0;
		
		// Goods are ordered by descending stock Count and copied into a new dictionary whose keys
		// drive the loop; each value is still read from the original map.
		Dictionary<int,ProductVo> sorted = dictemp.OrderByDescending(temp => temp.Value.Count).ToDictionary(k => k.Key, v => v.Value);
		
		foreach(int key in sorted.Keys)
		{
			ProductVo pv = dictemp[key];
			GameObject tempObj = (GameObject)UnityEngine.Object.Instantiate(tradeItem1.gameObject);
			list.Add(tempObj);
			tempObj.transform.parent = scrollView.transform;
			tempObj.name = tempObj.name + "_" + j;
			tempObj.transform.localScale = new Vector3(1,1,1);
			// Two cells per row: even indices start a row at x = 0 below cell j-2, and odd ones
			// step right from cell j-1; for j = 2, y = tradeItems[0].y + dy = dy.
			if(j == 0)
			{
				tempObj.transform.localPosition = new Vector3(0, 0, 0);
			}
			else if(j != 0 && j % 2 == 0)
			{
				tempObj.transform.localPosition = new Vector3(0, tradeItems[j - 2].transform.localPosition.y + itemDistance.y, 0);
			}
			else
			{
				tempObj.transform.localPosition = new Vector3(tradeItems[j - 1].transform.localPosition.x + itemDistance.x, tradeItems[j - 1].transform.localPosition.y, 0);
			}
			TradeItems ti = tempObj.GetComponent<TradeItems>();
			tradeItems[j] = ti;
			// Requires td from OnEnable; num adds every pool entry whose code matches this good,
			// so 5 in storage with 3 already loaded gives 8.
			int count = td.tradepool.Count;
			
			TradeItem item = null;
			
			int num = pv.Count;
			
			for(int i = 0; i < count; i++)
			{
				item = td.tradepool[i] as TradeItem;
				if(item.code == ""+pv.Code)
				{
					num += item.num;
				}
			}
			tradeItems[j].UpdateItemValues(pv.Config.Name,pv.Count,pv.Config.Base_price,pv.Code,num,pv.Id);
			tradeItems[j].gameObject.SetActive(true);
			j++;
		}
	}

	public void setPushBTN(int code, TradeItems item)//选中货物
	{
		// Only a different previous cell is unhighlighted; reselecting the same cell leaves its
		// highlight alone.
		if ((lastTradeItem != null) && (lastTradeItem != item))
			lastTradeItem.ShowHighLight(false);
		
		nowGoodCode = code;
		lastTradeItem = item;
	}

	public void updateValue()
	{
		// This local td shadows the field and is re-read from traderMap, so the total reflects the
		// pool as it is now.
		TradeData td = TraderManager.SP.traderMap[""+TraderManager.SP.dragonid];
		int count = td.tradepool.Count;
		int volume = 0;
		for(int i = 0; i < count; i++)
		{
			TradeItem item = td.tradepool[i] as TradeItem;
			volume += item.num;
		}
		volumeValue1.text = "" + volume;
		Debug.Log("dev:此贸易龙已装载货物总量      " + volumeValue1.text);
	}
	
	private void SetOut()
	{
		// For each pool entry, every cell whose table_id equals the entry's code gets the quantity
		// added back to its productMap stock, keyed by table_code, and the entry is zeroed.
		TradeData td = TraderManager.SP.traderMap[""+TraderManager.SP.dragonid];
		int count = td.tradepool.Count;
		bool isExists = false;
		for(int i = 0; i < count; i++)
		{
			TradeItem item = td.tradepool[i] as TradeItem;
			pCount = CacheManager.SP.worldVo.productMap.Count;
			for(int j = 0; j < pCount; j++)
			{
				int temp = tradeItems[j].table_id;
				if(int.Parse(item.code) == temp)
				{
					ProductVo v = CacheManager.SP.worldVo.productMap[tradeItems[j].table_code];
					v.Count += item.num;
					item.num = 0;
				}
			}
			
			volumeValue1.text = "/";
		}
	}

	private void GoodsAddOrMinus(GameObject obj,bool _press)
	{
		// With nothing selected, both press and release only show the localized notice.
		if (lastTradeItem == null)
		{
			string localizeStr = GameAppCs.SP.GetLocalizeStr ();
			FriendManager.SP.ShowPop (CacheManager.languageConfigMap [localizeStr + "10215"].Desc);
			return;
		}

		if (btnAdd == obj)
		{
			// The flag is set before the coroutine starts. A short tap still gives one step,
			// because the loop checks the flag, waits 0.1 seconds, steps, and only then sees the
			// flag cleared.
			isAddPress = _press;
			if (_press)
				StartCoroutine(GoodsAdd());
			else
			{
				// Releasing add during guide step 10 moves the touch area to the departure button.
				if(NewbieGuideManager.Instance.isGuide)
				{
					if(NewbieGuideManager.Instance.newbieGuideID == 10)
						NewbieGuideManager.Instance.nowGuide.clickNo = 9;
					NewbieGuideManager.Instance.SetTouchArea(transform.FindChild ("BackUp/BtnDeparture").position,new Vector2(308,88),NewbieGuideManager.PostionType.UIPosition);
				}
				StopCoroutine("GoodsAdd");
			}
		}
		else if (btnMinus == obj)
		{
			isMinusPress = _press;
			if (_press)
				StartCoroutine(GoodsMinus());
			else
				StopCoroutine("GoodsMinus");
		}
	}
	
	/// <summary>
	/// GoodsAdd passes false and GoodsMinus passes true to UpdateItemProgress, once every 0.1
	/// seconds while its flag holds.
	/// </summary>
	private IEnumerator GoodsAdd()
	{
		while (isAddPress)
		{
			yield return new WaitForSeconds(0.1f);
			lastTradeItem.UpdateItemProgress(this,false);
		}
	}
	
	private IEnumerator GoodsMinus()
	{
		while (isMinusPress)
		{
			yield return new WaitForSeconds(0.1f);
			lastTradeItem.UpdateItemProgress(this,true);
		}
	}
	
	private void OnClickSelectCard (GameObject obj)
	{
		if (btnClose.gameObject == obj)
		{
			Debug.Log("dev:关闭贸易装货面板");	
			// Close only hides the panel; cancel first unbinds the trade.
			UI_2DManagerCs.SP.HidenUIByName2(NAME);
		}
		else if (btnCancel.gameObject == obj)
		{
			TraderManager.SP.unbindTrade ();//解绑
						
			GameAppCs.SP.Ui2dManager.HidenUIByName2 (NAME);
		}
		else if(btnSend.gameObject == obj)
		{
			Debug.Log("dev:开始发货");
			// Sending needs cargo: nowVolumeOut, summed from the pool in OnEnable, must be
			// positive, or a localized notice is shown instead. The guide mask is shown in both
			// cases.
			if(nowVolumeOut > 0)
			{
				TraderManager.SP.loadAndSend(""+TraderManager.SP.dragonid);
			}
			else
			{
				string localizeStr = GameAppCs.SP.GetLocalizeStr ();
				FriendManager.SP.ShowPop (CacheManager.languageConfigMap [localizeStr + "10556"].Desc);
			}
			
			if(NewbieGuideManager.Instance.isGuide)
			{
				NewbieGuideManager.Instance.ShowMask();
			}
		}
	}

	private void requestProductPrice()//得到当前市场有关价格系数的服务器端数据
	{
		string tempMsg = string.Empty;

		// Sends an empty message to the radomProductPrice action on the registered HTTP service
		// path.
		GameAppCs.SP.SendHttpMsg( GameAppCs.SP.registerHttpServicePath, "BulidingAction.radomProductPrice", tempMsg,false,false);
	}

	public void OnRequestProductPrice( JsonData jsonData )
	{
		// Reads each cell's entry, keyed by its table_id as a string, and parses it as a float;
		// each of the first pCount cells must have an entry.
		for(int i = 0; i < pCount; i++)
		{
			int temp = tradeItems[i].table_id;
			string key = "" + temp;
			JsonData json = jsonData[key];

			float fl = float.Parse(json.ToString());
		}
	}

	void OnDisable()
	{
		// Removes the model spawned in OnEnable by its object id, so each enable spawns a fresh
		// one.
		if (dinoObj != null)
			CObjectManager.SP.RemoveObject2D (dinoObj.CGameObjID);
	}
}

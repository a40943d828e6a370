/*
 * Lists the player's trade dragons as cloned cells in a three-column scroll grid, rebuilt every
 * time the panel is enabled. AddItem destroys the previous clones, then copies Item1 once per
 * entry of the world's ecDragonDataMap and fills each clone from its trade dragon config.
 * ShowWinSure fills and opens the confirmation child, and disabling the panel hides that child
 * again. During the newbie guide a short delayed step points the touch area at the first cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TradeKnapsackUI : UIBaiscCs 
{
	public static string NAME = "TradeKnapsackUI";
	public GameObject BtnClose;
	public GameObject scrollView;
	public TradeKnapsackItem Item1;
	public TradeKnapsackItem Item2;
	public TradeKnapsackItem Item3;
	private TradeKnapsackItem[] Items;
	private TradeDragonConfig myConfig;
	public TradeKnapsackSure child;

	/// <summary>
	/// Column (x) and row (y) spacing, measured in AddItem from the three template cells.
	/// </summary>
	private Vector2 itemDistance = new Vector2(0,0);
	/// <summary>
	/// Every clone AddItem creates, kept so clearItem can destroy them on the next rebuild.
	/// </summary>
	private ArrayList list = new ArrayList();

	private int EcondragonID;
	private int EcondragonCode;
	
	private int pCount;

	private void Start()
	{
		UIEventListener.Get(BtnClose).onClick = new UIEventListener.VoidDelegate(CloseWin);
	}

	private void CloseWin(GameObject btn)
	{
		GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
	}

	private void OnEnable()
	{
		AddItem();

		if(NewbieGuideManager.Instance.isGuide)
		{
			StartCoroutine(WaitGuide());
		}
	}

	private IEnumerator WaitGuide()
	{
		yield return new WaitForSeconds (0.2f);
		// The 0.2 second wait comes first so the clones from AddItem exist; the search covers
		// every descendant of the grid.
		Transform tempUI = transform.FindChild ("ScrollView/UIGrid");
		Transform[] tempList = tempUI.GetComponentsInChildren<Transform> ();
		foreach(Transform ui in tempList)
		{
			// AddItem names each clone with Unity's clone name plus its index, so this suffix
			// marks the first cell.
			if(ui.name == "Item1(Clone)_0")
			{
				if(NewbieGuideManager.Instance.newbieGuideID == 10)
					NewbieGuideManager.Instance.nowGuide.clickNo = 5;
				NewbieGuideManager.Instance.SetTouchArea(ui.position,new Vector2(168,168),NewbieGuideManager.PostionType.UIPosition);
				NewbieGuideManager.Instance.HideMask();
			}
		}
	}

	private void clearItem()
	{
		if( list != null)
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
		itemDistance.x = Item2.transform.localPosition.x - Item1.transform.localPosition.x;
		itemDistance.y = Item3.transform.localPosition.y - Item1.transform.localPosition.y;

		clearItem();

		Dictionary<int,EcondragonVo> dictemp = CacheManager.SP.worldVo.ecDragonDataMap;
		pCount = dictemp.Count;
		Items = new TradeKnapsackItem[pCount];
		
		int j = 0;		
		
		foreach(int key in dictemp.Keys)
		{
			EcondragonVo pv = dictemp[key];
			GameObject tempObj = (GameObject)Object.Instantiate(Item1.gameObject);
			list.Add(tempObj);
			tempObj.transform.parent = scrollView.transform;
			tempObj.name = tempObj.name + "_" + j;
			tempObj.transform.localScale = new Vector3(1,1,1);
			// Cells fill three to a row: index 0 sits at the origin, each multiple of three starts
			// a new row below cell j-3, and the rest step right from cell j-1. For j = 4, x =
			// Items[3].x + dx = dx and y = Items[3].y = dy.
			if(j == 0)
			{
				tempObj.transform.localPosition = new Vector3(0, 0, 0);
			}
			else if(j != 0 && j % 3 == 0)
			{
				tempObj.transform.localPosition = new Vector3(0, Items[j - 3].transform.localPosition.y + itemDistance.y, 0);
			}
			else
			{
				tempObj.transform.localPosition = new Vector3(Items[j - 1].transform.localPosition.x + itemDistance.x, Items[j - 1].transform.localPosition.y, 0);
			}
			Items[j] = tempObj.GetComponent<TradeKnapsackItem >();
			myConfig = CacheManager.tradeDragonConfigMap[pv.econdragoncode];
			Items[j].ChangeValue(myConfig,pv.econdragonid,pv.econdragoncode,pv.dragonstate);
			Items[j].gameObject.SetActive(true);
			j++;
		}
	}

	public void ShowWinSure(TradeDragonConfig _myConfig,int _id,int _code,int _lv,string _iconName,string _iconBack)
	{
		child.SetValue(_myConfig,_id,_code,_lv,_iconName,_iconBack);
		child.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Keeps the confirmation child from still being open the next time the panel is shown.
	/// </summary>
	private void OnDisable()
	{
		child.gameObject.SetActive(false);
	}
}

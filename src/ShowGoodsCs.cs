/*
 * Reward popup. On enable it builds one card per entry held by the shared show-goods manager: item
 * pages when its type is 0, hand entries when it is 1. It lays the cards out in one centered row,
 * or in two when there are more than five, and then reveals them one after another on a timer. The
 * first tap on the background removes the delay for the cards still waiting. A later tap hides the
 * window by name and resets the book and reward screens if they exist. The cards are destroyed
 * when the window is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowGoodsCs : UIBaiscCs {

	public static string NAME= "ShowGoods";

	public GameObject item;
	public GameObject back;
	/// <summary>
	/// Horizontal distance between neighbouring cards in a row.
	/// </summary>
	private int itemSpace=300;
	/// <summary>
	/// Vertical offset of each row from the centre, used only when there are two rows.
	/// </summary>
	private int itemSpaceHigh=210;

	/// <summary>
	/// Records whether the background has already been tapped once since this opening.
	/// </summary>
	private bool isClick=false;
	private float showTime=3;
	/// <summary>
	/// Delay before each card is shown; the reveal coroutine reads it on every pass, so setting it
	/// to 0 affects only the cards not yet shown.
	/// </summary>
	private float spaceTime=0.5f;
	
	private List<PageItemCs> myItems;
	[HideInInspector]
	public List<HandVo> myVos;
	private List<GameObject> itemList=new List<GameObject>();
	private bool canhit=false;
	
	private static Dictionary<string,int> uo;
	
	void Start () 
	{
		UIEventListener.Get(back).onClick=BtnClose;	
	}

	void OnEnable()
	{
		int count=0;
		itemList=new List<GameObject>();
		if(ShowGoodsManager.SP.type==0){
			myItems=ShowGoodsManager.SP.myItems;
			if(myItems!=null)
			{
				count=myItems.Count;
				for(int i=0;i<count;i++)
				{
					GameObject obj=Instantiate(item) as GameObject;
					obj.transform.parent=back.transform;
					obj.transform.localScale=Vector3.one;
					obj.GetComponent<ShowGoodsItem>().name.text=myItems[i].objName;
					PageItemCs root=obj.GetComponent<ShowGoodsItem>().item;
					UILabel labText=root.transform.Find("Label_Num").GetComponent<UILabel>();
					root.Data=myItems[i].Data;
					root.Type=myItems[i].Type;
					root.SetItemNum(myItems[i].GetItemNum());
					// The count label shows an asterisk before the amount, e.g. "*3".
					labText.text="*"+myItems[i].GetItemNum().ToString();
					root.InitLoad();
					itemList.Add(obj);
				}
			}
		}else if(ShowGoodsManager.SP.type==1){
			myVos=ShowGoodsManager.SP.myVos;
			if(myVos!=null)
			{
				count=myVos.Count;
				for(int i=0;i<count;i++)
				{
					GameObject obj=Instantiate(item) as GameObject;
					obj.transform.parent=back.transform;
					obj.transform.localScale=Vector3.one;
					obj.GetComponent<ShowGoodsItem>().name.text=CacheManager.identifyConfigMap[myVos[i].handcode].name;
					UISprite sprLight=obj.GetComponent<ShowGoodsItem>().light.GetComponent<UISprite>();
					// Glow tint by quality: "c" and "b" white, "a" magenta, "s" and "ss" orange;
					// any other value leaves the sprite's color unchanged.
					switch (myVos[i].quality)
					{
					case "c":
						sprLight.color=new Color(1f,1f,1f);
						break;
					case "b":
						sprLight.color=new Color(1f,1f,1f);
						break;
					case "a":
						sprLight.color=new Color(1f,0f,1f);
						break;
					case "s":
						sprLight.color=new Color(1f,0.6f,0f);
						break;
					case "ss":
						sprLight.color=new Color(1f,0.6f,0f);
						break;
					}
					HandIcon handIcon=obj.GetComponent<ShowGoodsItem>().icon;
					handIcon.showIcon(myVos[i]);
					itemList.Add(obj);
				}
			}
		}

		// Layout runs before the reveal coroutine starts, so every card already has its position
		// when it is activated.
		SetCount(count);
		// These are reset because a tap during the previous opening may have left the delay at 0
		// and the tap flag set.
		spaceTime=0.5f;
		isClick=false;
		StartCoroutine(StartChangge());
	}

	void BtnClose(GameObject btn)
	{
		// First tap only speeds up the reveal; the window closes on the next tap.
		if(!isClick)
		{
			isClick=true;
			spaceTime=0;
		}
		else
		{		
			GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
			if(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME)!=null)
			{
				(GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).dinoextract.handset.recall();
			}
			
			if(GameAppCs.SP.Ui2dManager.getUICs(RewardActive.NAME)!=null)
			{
				(GameAppCs.SP.Ui2dManager.getUICs(RewardActive.NAME) as RewardActive).reset();
			}
		}
	}

	/// <summary>
	/// Centers each row around x=0. With 7 entries the first row sits at y=210 and starts at
	/// x=-600, and the second row sits at y=-210 with 2 entries starting at x=-150. With two rows the
	/// first takes the full-row case and the second uses the count left after it, capped at 5.
	/// </summary>
	private void SetCount(int _count)
	{
		int row=0;
		int rowSpace=0;
		// With five or fewer cards `row` stays 0 and `rowSpace` stays 0, so the single row sits at
		// y=0, e.g. 3 cards start at x=-300; a count of 0 matches no case and positions nothing.
		if(_count>5)
		{
			row++;
			rowSpace=itemSpaceHigh;
		}
		for(int i=0;i<row+1;i++)
		{
			// The value is the number of cards in row i, and each case sets the starting x to
			// -(n-1)*itemSpace/2 so that the row is centered.
			switch(i<row?5:Mathf.Min(_count-row*5,5))
			{
				case 1:
					if(i==0)
					{
						SetPosition(new Vector3(0,rowSpace,0),0);
					}else{
						SetPosition(new Vector3(0,-rowSpace,0),5);
					}
					break;
				case 2:
				if(i==0)
				{
					SetPosition(new Vector3(-itemSpace*0.5f,rowSpace,0),0);
				}else{
					SetPosition(new Vector3(-itemSpace*0.5f,-rowSpace,0),5);
				}
					break;
				case 3:	
				if(i==0)
				{
					SetPosition(new Vector3(-itemSpace,rowSpace,0),0);
				}else{
					SetPosition(new Vector3(-itemSpace,-rowSpace,0),5);
				}
					break;
				case 4:
				if(i==0)
				{
					SetPosition(new Vector3(-itemSpace*1.5f,rowSpace,0),0);
				}else{
					SetPosition(new Vector3(-itemSpace*1.5f,-rowSpace,0),5);
				}
					break;
				case 5:
				if(i==0)
				{
					SetPosition(new Vector3(-itemSpace*2,rowSpace,0),0);
				}else{
					SetPosition(new Vector3(-itemSpace*2,-rowSpace,0),5);
				}
					break;
			}
		}
	}

	/// <summary>
	/// Places cards from `_begin` onward, each one `itemSpace` to the right of `_position`. With
	/// more than five cards, the call for the first row stops at index 5, and the call for the
	/// second row runs to the end of the list.
	/// </summary>
	private void SetPosition(Vector3 _position,int _begin=0)
	{
		int _count=0;
		if(itemList.Count<=5)
		{
			_count=itemList.Count;
		}else{
			if(_begin==0)
			{
				_count=5;
			}else{
				_count=itemList.Count;
			}
		}

		for(int i=_begin;i<_count;i++)
		{
			if(i==0)
			{
				itemList[i].transform.localPosition=_position;
			}else{
				// Cards from index 5 on count their offset from the start of the second row, e.g.
				// with 7 cards index 6 lands at -150+300=150.
				itemList[i].transform.localPosition=_position+new Vector3((i>=5?i-5:i)*itemSpace,0,0);
			}
		}
	}

	/// <summary>
	/// Activates the cards in list order, waiting `spaceTime` before each one.
	/// </summary>
	IEnumerator StartChangge()
	{
		int i=0;
		while (i<itemList.Count)
		{
			yield return new WaitForSeconds(spaceTime);
			itemList[i].SetActive(true);
			i++;
		}
		canhit=true;
	}

	/// <summary>
	/// Destroys the cards and drops the list; OnEnable builds a fresh list on the next opening.
	/// </summary>
	void OnDisable()
	{
		if(itemList!=null)
		{
			for(int i=0;i<itemList.Count;i++)
			{
				Destroy(itemList[i].gameObject);
			}
			itemList=null;
		}
	}
}

/*
 * Shows info panels cloned from a template and fades them in. A click on this object fades them
 * out, destroys them and deactivates the window half a second later. One overload adds a single
 * title/content panel. The other adds one panel per dictionary entry and stacks all tracked panels
 * from the top down with 15 units between them. Panels and their fade tweens stay in two lists
 * until HideInfo clears both, so ShowInfo calls made before a hide add to the panels already
 * shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowInfoUICs : MonoBehaviour
{
	public ShowInfoItem item;

	/// <summary>
	/// Fade tweens of the shown panels, replayed forward for fade-in and reversed for fade-out.
	/// </summary>
	private List<TweenAlpha> alphaList=new List<TweenAlpha>();
	/// <summary>
	/// Panels created since the last hide; HideInfo destroys them.
	/// </summary>
	private List<ShowInfoItem> objList=new List<ShowInfoItem>();

	void Start()
	{
		UIEventListener.Get(gameObject).onClick=HideInfo;
	}

	public void ShowInfo(string _name,string _cont)
	{
		ShowInfoItem tempObj=(Instantiate((item as Component).gameObject)as GameObject).GetComponent<ShowInfoItem>();
		(tempObj as Component).transform.parent=(this as Component).transform;
		(tempObj as Component).transform.localScale=new Vector3(1,1,1);
		
		objList.Add(tempObj);
		
		tempObj.labTitle.text=_name;
		tempObj.labCont.autoResizeBoxCollider=true;
		tempObj.labCont.text=_cont;
		// The title strip is twice the title width and is shifted left by half the title width.
		tempObj.backTitle.width=tempObj.labTitle.width*2;
		(tempObj.backTitle as Component).transform.localPosition=new Vector3((-tempObj.labTitle.width)*0.5f,(tempObj.backTitle as Component).transform.localPosition.y,(tempObj.backTitle as Component).transform.localPosition.z);
		// The background is 100 taller than the content here, and 110 taller in the dictionary
		// overload.
		tempObj.back.height=tempObj.labCont.height+100;
		
		(tempObj as Component).transform.localPosition=new Vector3(0,tempObj.back.height/2,(tempObj as Component).transform.localPosition.z);
		(tempObj as Component).gameObject.SetActive(true);
		
		// The fade tween has to sit on the panel's background sprite object.
		TweenAlpha tempAlpha=(tempObj.back as Component).GetComponent<TweenAlpha>();
		alphaList.Add(tempAlpha);
		
		tempAlpha.from=0.0f;
		tempAlpha.to=1.0f;
		tempAlpha.duration=0.5f;
		tempAlpha.ResetToBeginning();
		tempAlpha.PlayForward();

		this.gameObject.SetActive(true);
	}

	public void ShowInfo(Dictionary<string,string> _tempDic)
	{
		// An empty dictionary returns without creating panels or activating the window.
		if(_tempDic.Count==0)
		{
			return;
		}

		int _count=0;
		// For a Dictionary, Keys and Values enumerate in matching order, so the same index gives a
		// matching title and content.
		List<string> _nameList=new List<string>(_tempDic.Keys);
		List<string> _contList=new List<string>(_tempDic.Values);


		// The key itself is not used; the running count selects the title and content by index.
		foreach (string key in _tempDic.Keys)
		{
			_count+=1;
			if(_count==1)
			{
				ShowInfoItem tempObj=(Instantiate((item as Component).gameObject)as GameObject).GetComponent<ShowInfoItem>();
				(tempObj as Component).transform.parent=(this as Component).transform;
				(tempObj as Component).transform.localScale=new Vector3(1,1,1);

				objList.Add(tempObj);
				
				tempObj.labTitle.text=_nameList[0];
				tempObj.labCont.autoResizeBoxCollider=true;
				tempObj.labCont.text=_contList[0];
				tempObj.backTitle.width=tempObj.labTitle.width*2;
				(tempObj.backTitle as Component).transform.localPosition=new Vector3((-tempObj.labTitle.width)*0.5f,(tempObj.backTitle as Component).transform.localPosition.y,(tempObj.backTitle as Component).transform.localPosition.z);
				tempObj.back.height=tempObj.labCont.height+110;
				
				(tempObj as Component).gameObject.SetActive(true);

				TweenAlpha tempAlpha=(tempObj.back as Component).GetComponent<TweenAlpha>();
				alphaList.Add(tempAlpha);

				// A single panel is centered vertically by placing it at half its background
				// height.
				if(_tempDic.Count==1)
				{
					(tempObj as Component).transform.localPosition=new Vector3(0,tempObj.back.height/2,(tempObj.backTitle as Component).transform.localPosition.z);
				}
			}else{
				ShowInfoItem tempObj=(Instantiate((item as Component).gameObject)as GameObject).GetComponent<ShowInfoItem>();
				(tempObj as Component).transform.parent=(this as Component).transform;
				(tempObj as Component).transform.localScale=new Vector3(1,1,1);

				objList.Add(tempObj);
				
				tempObj.labTitle.text=_nameList[_count-1];
				tempObj.labCont.autoResizeBoxCollider=true;
				tempObj.labCont.text=_contList[_count-1];
				tempObj.backTitle.width=tempObj.labTitle.width*2;
				(tempObj.backTitle as Component).transform.localPosition=new Vector3((-tempObj.labTitle.width)*0.5f,(tempObj.backTitle as Component).transform.localPosition.y,(tempObj.backTitle as Component).transform.localPosition.z);
				tempObj.back.height=tempObj.labCont.height+110;
				
				(tempObj as Component).gameObject.SetActive(true);
				
				TweenAlpha tempAlpha=(tempObj.back as Component).GetComponent<TweenAlpha>();
				alphaList.Add(tempAlpha);
			}
		}
		
		// The stack height is the sum of all tracked background heights plus 15 for each gap. The
		// first panel sits at half of that (integer division), and each later one sits its
		// predecessor's height plus 15 below it. E.g. heights 200 and 300 give 515, so y=257 and
		// then 257-200-15=42.
		if(_tempDic.Count>1)
		{
			int allHigh=0;
			for(int i=0;i<objList.Count;i++)
			{
				allHigh+=objList[i].back.height;
			}
			allHigh+=(objList.Count-1)*15;
			for(int i=0;i<objList.Count;i++)
			{
				if(i==0)
				{
					(objList[i] as Component).transform.localPosition=new Vector3(0,allHigh/2,(objList[i] as Component).transform.localPosition.z);
				}else{
					(objList[i] as Component).transform.localPosition=new Vector3(0,(objList[i-1] as Component).transform.localPosition.y-objList[i-1].back.height-15,(objList[i] as Component).transform.localPosition.z);
				}
			}
		}

		// Fade-in is replayed on every tracked tween, including those of panels added by earlier
		// calls.
		for(int i=0;i<alphaList.Count;i++)
		{
			alphaList[i].from=0.0f;
			alphaList[i].to=1.0f;
			alphaList[i].duration=0.5f;
			alphaList[i].ResetToBeginning();
			alphaList[i].PlayForward();
		}

		this.gameObject.SetActive(true);
	}

	private void HideInfo(GameObject obj)
	{
		for(int i=0;i<alphaList.Count;i++)
		{
			alphaList[i].from=1.0f;
			alphaList[i].to=0.0f;
			alphaList[i].duration=0.5f;
			alphaList[i].ResetToBeginning();
			alphaList[i].PlayForward();
		}
		// Both lists are emptied here, so the next ShowInfo starts with no panels.
		alphaList.Clear();
		
		for(int i=0;i<objList.Count;i++)
		{
			Destroy((objList[i] as Component).gameObject);
		}
		objList.Clear();

		// The window is deactivated after 0.5 seconds, the same length as the fade.
		StartCoroutine(HideWindow());
	}

	IEnumerator HideWindow()
	{
		yield return new WaitForSeconds(0.5f);
		this.gameObject.SetActive(false);
	}
}

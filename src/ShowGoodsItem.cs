/*
 * Animates one card of the goods popup. On enable it scales the glow and the card content up from
 * zero: the item page when the manager's type is 0, the hand icon otherwise. It hides the name for
 * half a second and then fades it in, while the glow spins a little on every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowGoodsItem : MonoBehaviour {

	public UILabel name;
	public GameObject light;
	public PageItemCs item;
	public HandIcon icon;

	private bool tempBool=true;
	private float rotateSpeed=-0.8f;
	private float delayTime=0.5f;

	void OnEnable () 
	{
		tempBool=true;
		BeginChange();
		StartCoroutine(ShowName());
	}
	
	IEnumerator ShowName()
	{
		name.gameObject.SetActive(false);
		yield return new WaitForSeconds(delayTime);
		name.gameObject.SetActive(true);
		name.color=new Color(1,1,1,0.5f);
		StartCoroutine(ChangeNameAlpha());
	}

	IEnumerator ChangeNameAlpha()
	{
		bool temp=true;
		while (temp)
		{
			yield return new WaitForSeconds(0.1f);
			// Alpha starts at 0.5 and rises by 0.1 every 0.1 seconds, so the name reaches full
			// opacity after about five steps.
			if(name.color.a>=1)
			{
				temp=false;
			}
			else
			{
				name.color=new Color(1,1,1,name.color.a+0.1f);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		light.transform.Rotate(new Vector3(0,0,rotateSpeed));
	}

	private void BeginChange()
	{
		light.transform.localScale=new Vector3(1.8f,1.8f,1);
		GameObject obj=null;
		if(ShowGoodsManager.SP.type==0)
		{
			obj=item.gameObject;
			item.transform.localScale=new Vector3(1,1,1);
		}else{
			// The card's grandparent is expected to carry ShowGoodsCs. A lone hand card is drawn
			// at double size.
			if(transform.parent.parent.GetComponent<ShowGoodsCs>().myVos.Count==1)
			{
				transform.localScale=new Vector3(2,2,1);
			}else
			{
				transform.localScale=new Vector3(1,1,1);
			}
			obj=icon.gameObject;
		}
		obj.SetActive(true);
		// ScaleFrom animates from the given scale back to the object's current scale, so the
		// scales set above are the end sizes of the animation.
		iTween.ScaleFrom(light,iTween.Hash("scale",new Vector3(0,0,1),"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.ScaleFrom(obj,iTween.Hash("scale",new Vector3(0,0,1),"time",1,"easetype",iTween.EaseType.easeOutBack,"delay",0.2f));
	}	

	void OnDisable()
	{
		tempBool=false;
	}
}

/*
 * Draws the liveness number with three digit sprites. It starts from the value saved under the
 * Liveness player preference, or from 0 if none is saved.
 */
using UnityEngine;

public class numPercent : MonoBehaviour 
{
	public System.Collections.Generic.List<UISprite> nums;

	void Start()
	{
		setDefault();
	}

	void setDefault(){
	
		if(PlayerPrefs.HasKey("Liveness"))
		{
			int liveness=PlayerPrefs.GetInt("Liveness");
			setPercent(liveness);
		}
		else
		{	
		     nums[0].spriteName="";
			 nums[1].spriteName="";
			 nums[2].spriteName="num_01_000";
			 transform.localPosition=new Vector3(-90f,10f,0f);
			 
		}
	}

	/// <summary>
	/// Right-aligns the digits: 85 leaves nums[0] blank, sets num_01_008 and num_01_005, and shifts
	/// the group to x -70. Values longer than three characters match no case and keep the old
	/// sprites.
	/// </summary>
	public void setPercent(int per)
	{	
		char[] chars=per.ToString().ToCharArray();
		string str="num_01_00";
		switch(chars.Length)
		{
			case 1:
				 nums[0].spriteName="";
				 nums[1].spriteName="";
				 nums[2].spriteName=str+chars[0];
				 transform.localPosition=new Vector3(-90f,10f,0f);
				break;
			case 2:
				 nums[0].spriteName="";
				 nums[1].spriteName=str+chars[0];
				 nums[2].spriteName=str+chars[1];
			     transform.localPosition=new Vector3(-70f,10f,0f);
				break;
			case 3:
				 nums[0].spriteName=str+chars[0];
			     nums[1].spriteName=str+chars[1];
				 nums[2].spriteName=str+chars[2];
				 transform.localPosition=new Vector3(-70f,10f,0f);
				break;
		}
		setSprite();
	}

	/// <summary>
	/// The digit 1 sprite gets a narrower x scale than the other digits.
	/// </summary>
	void setSprite()
	{	
		foreach(UISprite sp in nums)
		{
			if(sp.spriteName=="num_01_001")
			{
				sp.transform.localScale=new Vector3(0.5f,0.7f,0.7f);
			}else{
				sp.transform.localScale=new Vector3(0.7f,0.7f,0.7f);
			}
		}
	}

	void Update()
	{
	
	}
}

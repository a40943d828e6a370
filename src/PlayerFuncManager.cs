/*
 * Tracks which main-screen function buttons are unlocked, and draws each button as enabled or
 * greyed out. Buttons are registered by enum key into a dictionary, and a separate list records
 * which keys should be shown. The list is the lasting state; the button visuals are only touched
 * while the loaded level is the world scene. Outside that scene, show and hide calls just edit the
 * list, and ShowBtnWhenMainCsEnable later repaints every registered button from it. LoginInit does
 * its work only on its first call: it hides everything, then picks the unlocked set from the guide
 * task ID and the cached battle level. Show calls and the main-screen refresh recompute a combat
 * flag from whether Combat is in the list.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;





public class PlayerFuncManager
{
	public enum BtnName
	{
		Chat = 1,
		Email = 2,
		Activity = 3,
		Combat = 4,
		Quest = 5,
		Ally = 6,
		Task = 7,
		Dna = 8,
		Army = 9,
		Skill = 10,
		Shop = 11
	};

	/// <summary>
	/// Registered button objects by function. Each must have a BoxCollider and children named Label
	/// (with a UILabel), ImageDisable and Image, because every show and hide path looks them up
	/// with FindChild.
	/// </summary>
	private Dictionary<BtnName, GameObject> _btn_dic;

	/// <summary>
	/// Functions that should appear unlocked, kept even while the world scene is not loaded.
	/// Entries stay unique because every add checks Contains first.
	/// </summary>
	private List<BtnName> _needShowList;

	Color disableLabelColor = new Color32(190,190,190, 255);
	Color enableLabelColor = new Color32(255,255,255,255);

	/// <summary>
	/// Guards LoginInit so its unlock logic runs only on the first call for the singleton.
	/// </summary>
	private bool isInited = false;
	private bool _isCombetFuncUnlock;

	private PlayerFuncManager ()
	{
		this._btn_dic = new Dictionary<BtnName, GameObject>();
		this._needShowList = new List<BtnName>();
	}

	/// <summary>
	/// Created by the static initializer; the private constructor makes SP the only instance.
	/// </summary>
	static PlayerFuncManager manager = new PlayerFuncManager();

	public static PlayerFuncManager SP { get { return manager; } }

	/// <summary>
	/// Registering a second button under an existing key destroys the earlier GameObject before
	/// storing the new one, so only the newest button per key is kept.
	/// </summary>
	public void InitAddBtn(GameObject btn,BtnName name){
		if( Enumerable.Contains<BtnName>(this._btn_dic.Keys,name) )
		{
			GameObject.Destroy(this._btn_dic[name]);
			this._btn_dic.Remove(name);
		}
		this._btn_dic.Add(name,btn);
	}

	/// <summary>
	/// In the world scene, a registered button is enabled, repainted and recorded, while an
	/// unregistered name is not recorded at all. In any other scene the name is recorded without
	/// touching any object, and ShowBtnWhenMainCsEnable applies it later.
	/// </summary>
	public void ShowBtn(BtnName name){
		if (Application.loadedLevel == SceneManager.WORLD_SCENE){
			if(Enumerable.Contains<BtnName>(this._btn_dic.Keys,name))
			{
				GameObject go = this._btn_dic[name];
				go.GetComponent<BoxCollider>().enabled = true;
				go.transform.FindChild("Label").gameObject.GetComponent<UILabel>().color = enableLabelColor;
				go.transform.FindChild("ImageDisable").gameObject.SetActive(false);
				go.transform.FindChild("Image").gameObject.SetActive(true);
				
				if( !this._needShowList.Contains(name) )
				{
					this._needShowList.Add(name);
				}
			}
		}else{
			if( !this._needShowList.Contains(name) )
			{
				this._needShowList.Add(name);
			}
		}
		
		// Recomputed after every show so IsCombetFunctionUnlock follows the list; for example,
		// ShowBtn(Combat) outside the world scene still sets the flag to true.
		if( this._needShowList.Contains(BtnName.Combat) ){
			_isCombetFuncUnlock = true;
		}else{
			_isCombetFuncUnlock = false;
		}
	}

	/// <summary>
	/// Follows the same scene split as ShowBtn: in the world scene it greys the button and drops
	/// the name only when the button is registered; otherwise it just drops the name.
	/// </summary>
	public void HideBtn(BtnName name)
	{
		if (Application.loadedLevel == SceneManager.WORLD_SCENE){
			if(Enumerable.Contains<BtnName>(this._btn_dic.Keys,name))
			{
				GameObject go = this._btn_dic[name];
				
				go.transform.FindChild("Label").gameObject.GetComponent<UILabel>().color = disableLabelColor;
				go.transform.FindChild("ImageDisable").gameObject.SetActive(true);
				go.transform.FindChild("Image").gameObject.SetActive(false);
				
				if( this._needShowList.Contains(name) ){
					this._needShowList.Remove(name);
				}
			}
		}else{
			if( this._needShowList.Contains(name) ){
				this._needShowList.Remove(name);
			}
		}
	}

	/// <summary>
	/// Only keys that are already registered are added to the list, so a function with no button
	/// object stays unrecorded.
	/// </summary>
	public void ShowAllBtn(){
		if (Application.loadedLevel == SceneManager.WORLD_SCENE){
			foreach ( GameObject go in this._btn_dic.Values )
			{
				go.GetComponent<BoxCollider>().enabled = true;
				go.transform.FindChild("Label").gameObject.GetComponent<UILabel>().color = enableLabelColor;
				go.transform.FindChild("ImageDisable").gameObject.SetActive(false);
				go.transform.FindChild("Image").gameObject.SetActive(true);
			}

			foreach ( BtnName name in this._btn_dic.Keys )
			{
				if( !this._needShowList.Contains(name) )
				{
					this._needShowList.Add(name);
				}
			}
		}else{
			foreach ( BtnName name in this._btn_dic.Keys )
			{
				if( !this._needShowList.Contains(name) )
				{
					this._needShowList.Add(name);
				}
			}
		}
		
		if( this._needShowList.Contains(BtnName.Combat) ){
			_isCombetFuncUnlock = true;
		}else{
			_isCombetFuncUnlock = false;
		}
	}

	/// <summary>
	/// Removes only registered keys from the list, so a name that ShowBtn recorded for a button not
	/// yet registered survives this call.
	/// </summary>
	public void HideAllBtn() 
	{
		if (Application.loadedLevel == SceneManager.WORLD_SCENE){
			foreach ( GameObject go in this._btn_dic.Values )
			{
				go.transform.FindChild("Label").gameObject.GetComponent<UILabel>().color = disableLabelColor;
				go.transform.FindChild("ImageDisable").gameObject.SetActive(true);
				go.transform.FindChild("Image").gameObject.SetActive(false);
			}
			
			foreach ( BtnName name in this._btn_dic.Keys )
			{
				if( this._needShowList.Contains(name) )
				{
					this._needShowList.Remove(name);
				}
			}
		}else{
			foreach ( BtnName name in this._btn_dic.Keys )
			{
				if( this._needShowList.Contains(name) )
				{
					this._needShowList.Remove(name);
				}
			}
		}
	}

	/// <summary>
	/// Repaints every registered button from the list, which applies the show and hide calls made
	/// while another scene was loaded.
	/// </summary>
	public void ShowBtnWhenMainCsEnable()	///主界面点入
	{
		foreach( KeyValuePair<BtnName,GameObject> pair in this._btn_dic)
		{
			if( this._needShowList.Contains(pair.Key) )
			{
				pair.Value.GetComponent<BoxCollider>().enabled = true;
				pair.Value.transform.FindChild("Label").gameObject.GetComponent<UILabel>().color = enableLabelColor;
				pair.Value.transform.FindChild("ImageDisable").gameObject.SetActive(false);
				pair.Value.transform.FindChild("Image").gameObject.SetActive(true);
			}else{
				pair.Value.transform.FindChild("Label").gameObject.GetComponent<UILabel>().color = disableLabelColor;
				pair.Value.transform.FindChild("ImageDisable").gameObject.SetActive(true);
				pair.Value.transform.FindChild("Image").gameObject.SetActive(false);
			}
		}

		if( this._needShowList.Contains(BtnName.Combat) ){
			_isCombetFuncUnlock = true;
		}else{
			_isCombetFuncUnlock = false;
		}
	}

	/// <summary>
	/// Unlocks grow with the guide task ID. For example, ID 4 shows Chat, Activity, Task and Army,
	/// and ID 16 adds everything through Combat. HideAllBtn runs first so that, for registered
	/// buttons, only the chosen set stays recorded.
	/// </summary>
	public void LoginInit(int nowGuideTaskID) 
	{
		if (!isInited) {
			isInited = true;
			HideAllBtn();
			#region 引导
			switch(nowGuideTaskID){
			case 1:case 2:case 3:
				ShowBtn(BtnName.Chat);
				ShowBtn(BtnName.Activity);
				ShowBtn(BtnName.Task);
				break;
			case 4:
				ShowBtn(BtnName.Chat);
				ShowBtn(BtnName.Activity);
				ShowBtn(BtnName.Task);
				ShowBtn(BtnName.Army);
				break;
			case 5:case 6:case 7:
				ShowBtn(BtnName.Chat);
				ShowBtn(BtnName.Activity);
				ShowBtn(BtnName.Task);
				ShowBtn(BtnName.Army);
				ShowBtn(BtnName.Shop);
				break;
			case 8:case 9:case 10:case 11:
				ShowBtn(BtnName.Email);
				ShowBtn(BtnName.Chat);
				ShowBtn(BtnName.Activity);
				ShowBtn(BtnName.Task);
				ShowBtn(BtnName.Army);
				ShowBtn(BtnName.Shop);
				ShowBtn(BtnName.Ally);
				break;
			case 12:
				ShowBtn(BtnName.Email);
				ShowBtn(BtnName.Chat);
				ShowBtn(BtnName.Activity);
				ShowBtn(BtnName.Task);
				ShowBtn(BtnName.Army);
				ShowBtn(BtnName.Shop);
				ShowBtn(BtnName.Ally);
				ShowBtn(BtnName.Quest);
				break;
			case 13:case 14:
				ShowBtn(BtnName.Email);
				ShowBtn(BtnName.Chat);
				ShowBtn(BtnName.Activity);
				ShowBtn(BtnName.Task);
				ShowBtn(BtnName.Army);
				ShowBtn(BtnName.Shop);
				ShowBtn(BtnName.Ally);
				ShowBtn(BtnName.Quest);
				ShowBtn(BtnName.Skill);
				break;
			case 15:
				ShowBtn(BtnName.Email);
				ShowBtn(BtnName.Chat);
				ShowBtn(BtnName.Activity);
				ShowBtn(BtnName.Task);
				ShowBtn(BtnName.Army);
				ShowBtn(BtnName.Shop);
				ShowBtn(BtnName.Ally);
				ShowBtn(BtnName.Quest);
				ShowBtn(BtnName.Skill);
				ShowBtn(BtnName.Dna);
				break;
			case 16:
				ShowBtn(BtnName.Email);
				ShowBtn(BtnName.Chat);
				ShowBtn(BtnName.Activity);
				ShowBtn(BtnName.Task);
				ShowBtn(BtnName.Army);
				ShowBtn(BtnName.Shop);
				ShowBtn(BtnName.Ally);
				ShowBtn(BtnName.Quest);
				ShowBtn(BtnName.Skill);
				ShowBtn(BtnName.Dna);
				ShowBtn(BtnName.Combat);
				_isCombetFuncUnlock = true;
				break;
				
			// ID -12 depends on the battle level. Level 5 or below gives the set through Quest, 6
			// to 19 adds Skill, and 20 and up adds Dna and Combat.
			case -12:
				if( CacheManager.SP.userVo.Battlelevel <= 5 ){
					ShowBtn(BtnName.Email);
					ShowBtn(BtnName.Chat);
					ShowBtn(BtnName.Activity);
					ShowBtn(BtnName.Task);
					ShowBtn(BtnName.Army);
					ShowBtn(BtnName.Shop);
					ShowBtn(BtnName.Ally);
					ShowBtn(BtnName.Quest);
				}else if( CacheManager.SP.userVo.Battlelevel > 5 ){
					if( CacheManager.SP.userVo.Battlelevel < 20 ){
						ShowBtn(BtnName.Email);
						ShowBtn(BtnName.Chat);
						ShowBtn(BtnName.Activity);
						ShowBtn(BtnName.Task);
						ShowBtn(BtnName.Army);
						ShowBtn(BtnName.Shop);
						ShowBtn(BtnName.Ally);
						ShowBtn(BtnName.Quest);
						ShowBtn(BtnName.Skill);
					}else{
						ShowBtn(BtnName.Email);
						ShowBtn(BtnName.Chat);
						ShowBtn(BtnName.Activity);
						ShowBtn(BtnName.Task);
						ShowBtn(BtnName.Army);
						ShowBtn(BtnName.Shop);
						ShowBtn(BtnName.Ally);
						ShowBtn(BtnName.Quest);
						ShowBtn(BtnName.Skill);
						ShowBtn(BtnName.Dna);
						ShowBtn(BtnName.Combat);
						_isCombetFuncUnlock = true;
					}
				}
				break;
			// Reached for IDs above 16, zero, and negatives other than -12. IDs at or below 16
			// here, and IDs 17 to 23, give the set through Skill. IDs 24 to 39 add Dna from battle
			// level 10 and Combat from level 20. ID 40 adds only Dna from level 10. Above 40,
			// level 20 shows everything; otherwise Dna appears from level 10. For example, ID 30
			// at level 12 shows the set through Skill plus Dna.
			default:
				if( nowGuideTaskID <= 16 )
				{
					ShowBtn(BtnName.Email);
					ShowBtn(BtnName.Chat);
					ShowBtn(BtnName.Activity);
					ShowBtn(BtnName.Task);
					ShowBtn(BtnName.Army);
					ShowBtn(BtnName.Shop);
					ShowBtn(BtnName.Ally);
					ShowBtn(BtnName.Quest);
					ShowBtn(BtnName.Skill);
				}else if(nowGuideTaskID>16 && nowGuideTaskID<=23){
					ShowBtn(BtnName.Email);
					ShowBtn(BtnName.Chat);
					ShowBtn(BtnName.Activity);
					ShowBtn(BtnName.Task);
					ShowBtn(BtnName.Army);
					ShowBtn(BtnName.Shop);
					ShowBtn(BtnName.Ally);
					ShowBtn(BtnName.Quest);
					ShowBtn(BtnName.Skill);
				}else if(nowGuideTaskID>23 && nowGuideTaskID<=39){
					ShowBtn(BtnName.Email);
					ShowBtn(BtnName.Chat);
					ShowBtn(BtnName.Activity);
					ShowBtn(BtnName.Task);
					ShowBtn(BtnName.Army);
					ShowBtn(BtnName.Shop);
					ShowBtn(BtnName.Ally);
					ShowBtn(BtnName.Quest);
					ShowBtn(BtnName.Skill);
					if(CacheManager.SP.userVo.Battlelevel >= 10){
						ShowBtn(BtnName.Dna);
					}
					if(CacheManager.SP.userVo.Battlelevel >= 20){
						ShowBtn(BtnName.Combat);
						_isCombetFuncUnlock = true;
					}
				}else if(nowGuideTaskID>39 && nowGuideTaskID<41){
					ShowBtn(BtnName.Email);
					ShowBtn(BtnName.Chat);
					ShowBtn(BtnName.Activity);
					ShowBtn(BtnName.Task);
					ShowBtn(BtnName.Army);
					ShowBtn(BtnName.Shop);
					ShowBtn(BtnName.Ally);
					ShowBtn(BtnName.Quest);
					ShowBtn(BtnName.Skill);
					if(CacheManager.SP.userVo.Battlelevel >= 10){
						ShowBtn(BtnName.Dna);
					}
				}else if(CacheManager.SP.userVo.Battlelevel >= 20){
					ShowBtn(BtnName.Email);
					ShowBtn(BtnName.Chat);
					ShowBtn(BtnName.Activity);
					ShowBtn(BtnName.Task);
					ShowBtn(BtnName.Army);
					ShowBtn(BtnName.Shop);
					ShowBtn(BtnName.Ally);
					ShowBtn(BtnName.Quest);
					ShowBtn(BtnName.Skill);
					ShowBtn(BtnName.Dna);
					ShowBtn(BtnName.Combat);
					_isCombetFuncUnlock = true;
				}else{
					ShowBtn(BtnName.Email);
					ShowBtn(BtnName.Chat);
					ShowBtn(BtnName.Activity);
					ShowBtn(BtnName.Task);
					ShowBtn(BtnName.Army);
					ShowBtn(BtnName.Shop);
					ShowBtn(BtnName.Ally);
					ShowBtn(BtnName.Quest);
					ShowBtn(BtnName.Skill);
					if(CacheManager.SP.userVo.Battlelevel >= 10){
						ShowBtn(BtnName.Dna);
					}
				}
				break;
			}
			#endregion
		}
	}

	public bool IsCombetFunctionUnlock(){
		return _isCombetFuncUnlock;
	}

	/// <summary>
	/// Reads unlock state from the button's visuals, not from the list: true when ImageDisable is
	/// inactive, false for unregistered keys. After a ShowBtn outside the world scene, it reports
	/// the old state until ShowBtnWhenMainCsEnable repaints.
	/// </summary>
	public bool IsFuncUnlock(BtnName name){
		if(this._btn_dic.ContainsKey(name))
		{
			GameObject go = this._btn_dic[name];

			return (!go.transform.FindChild("ImageDisable").gameObject.activeSelf);
		}

		return false;
	}
}

/*
 * Shows an occupation screen: the occupier's level, power, portrait and name, the money accrued
 * and the time left. bullyucode "none" marks no occupier; data then comes from cacheMem.Data as a
 * RoleRankVo and money stays 0. Each enable refreshes values and starts three coroutines: a
 * one-second countdown, a one-second money tally, and a ten-minute request for the occupier's role
 * info. Update spins two transforms in opposite directions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class sceneThree : UIBaiscCs
{
	private float speed = 40f;

	public UIButton cancle;

	public UILabel level;

	public UILabel roleName;

	public UILabel power;

	public UILabel money;

	public UILabel surplus;

	public UISprite roleImage;

	public UISprite stamp;

	public Transform rotate1;

	public Transform rotate2;

	public UISprite shield;

	private int initState;

	/// <summary>
	/// Parsed once when the component is created, from TimeIni's current date string.
	/// </summary>
	private DateTime now = DateTime.Parse(TimeIni.SP.currentDate);

	private DateTime deadtime;

	private long tim;

	private float weight = 0.07f;

	public static bool isLoginEnable;

	private void OnEnable()
	{
		// Listeners are wired only on the first enable; values, timers and labels refresh on every
		// enable.
		if (initState == 0)
		{
			this.Ini();
			initState = 1;
		}
		this.SetValueIni();
		this.setTime();
		this.localset();
	}

	private void Ini()
	{
		this.setListen();
	}

	private void FindIni()
	{
		this.cancle = this.transform.Find("cancel").GetComponentInChildren<UIButton>();
		this.level = this.transform.Find("UserInfo/Labellevel").GetComponentInChildren<UILabel>();
		this.roleName = this.transform.Find("UserInfo/LabelUName").GetComponentInChildren<UILabel>();
		this.power = this.transform.Find("UserInfo/powerNm").GetComponentInChildren<UILabel>();
		this.money = this.transform.Find("UserInfo/money").GetComponentInChildren<UILabel>();
		this.surplus = this.transform.Find("surplus").GetComponentInChildren<UILabel>();
		this.roleImage = this.transform.Find("UserInfo/roleImage").GetComponentInChildren<UISprite>();
		this.stamp = this.transform.Find("UserInfo/stamp").GetComponentInChildren<UISprite>();
		this.rotate1 = this.transform.Find("rotate1").GetComponentInChildren<Transform>();
		this.rotate2 = this.transform.Find("rotate2").GetComponentInChildren<Transform>();
	}

	private void localset()
	{
		string localizeStr = GameAppCs.SP.GetLocalizeStr();
		this.cancle.transform.Find("Label").GetComponent<UILabel>().text = CacheManager.languageConfigMap[localizeStr + "5511"].Desc;
		this.transform.Find("LabelDescMoney").GetComponent<UILabel>().text = CacheManager.languageConfigMap[localizeStr + "5509"].Desc;
		this.transform.Find("LabelDescTime").GetComponent<UILabel>().text = CacheManager.languageConfigMap[localizeStr + "5510"].Desc;
	}

	/// <summary>
	/// 40 degrees per second about Vector3.back, opposite ways, and only once setup has run.
	/// </summary>
	private void spinsprite()
	{
		if (initState == 1)
		{
			rotate1.Rotate(Vector3.back, speed * Time.deltaTime);
			rotate2.Rotate(Vector3.back, (0f - speed) * Time.deltaTime);
		}
	}

	private void setListen()
	{
		UIEventListener.Get(cancle.gameObject).onClick = OnClik;
	}

	private void OnClik(GameObject obj)
	{
		// Cancelling adds the shown money to Gold and resets the occupier to the "none" marker;
		// money.text holds the integer collectTIme last wrote, which int.Parse reads.
		if (obj == cancle.gameObject)
		{
			Rescind control = new Rescind();
			(GameAppCs.SP.Ui2dManager.getUICs(warMessage.NAME) as warMessage).MainTerritory.SetAct(0);
			CacheManager.SP.userVo.Gold += int.Parse(this.money.text);
			CacheManager.SP.userVo.bullyucode = "none";
			CacheManager.SP.userVo.bullyname = "none";
		}
	}

	private void SetValueIni()
	{
		// With an occupier, stats come from ChatManager's fetched role info; otherwise from the
		// cached rank entry.
		if (CacheManager.SP.userVo.bullyucode != "none")
		{
			power.text = ChatManager.SP.chatRoleInfo.fighting.ToString();
			level.text = ChatManager.SP.chatRoleInfo.level.ToString();
			if (ChatManager.SP.chatRoleInfo.Roletype == 0)
			{
				roleImage.spriteName = "Public_01_031";
			}
			else if (ChatManager.SP.chatRoleInfo.Roletype == 1)
			{
				roleImage.spriteName = "Public_01_033";
			}
			else
			{
				roleImage.spriteName = "Public_01_078";
			}
			roleName.text = ChatManager.SP.chatRoleInfo.rolename;
		}
		else
		{
			power.text = string.Empty + (cacheMem.Data as RoleRankVo).strategy;
			level.text = string.Empty + (cacheMem.Data as RoleRankVo).level;
			if ((cacheMem.Data as RoleRankVo).roletype == 0)
			{
				roleImage.spriteName = "Public_01_033";
			}
			else if ((cacheMem.Data as RoleRankVo).roletype == 1)
			{
				roleImage.spriteName = "Public_01_031";
			}
			else if ((cacheMem.Data as RoleRankVo).roletype == 2)
			{
				roleImage.spriteName = "Public_01_078";
			}
			roleName.text = (cacheMem.Data as RoleRankVo).rame;
		}
		// Any result other than "F" shows the stamp and keeps the button clickable; "F" disables
		// it. The result is then cleared, so a later enable without a new result takes the non-"F"
		// branch.
		if (warReportData.SP.result != "F")
		{
			setBtn(false);
			stamp.gameObject.SetActive(true);
			shield.spriteName = "ID转换界面_c_01_0006_组-10";
		}
		else
		{
			setBtn(true);
			stamp.gameObject.SetActive(false);
			shield.spriteName = "ID转换界面_c_01_0005_曲线-1-副本";
		}
		shield.MakePixelPerfect();
		shield.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
		warReportData.SP.result = string.Empty;
	}

	private void setBtn(bool e)
	{
		UISprite component = cancle.transform.Find("Background").GetComponent<UISprite>();
		UISprite component2 = cancle.transform.Find("Background").GetComponent<UISprite>();
		// true swaps the sprite and removes the collider so NGUI stops sending clicks; false
		// restores the sprite and adds a 200 by 100 collider if none exists.
		if (e)
		{
			component.spriteName = "HY_01_004";
			component2.spriteName = "HY_01_004";
			UnityEngine.Object.Destroy(cancle.GetComponent<BoxCollider>());
			return;
		}
		component.spriteName = "public_01_011";
		component2.spriteName = "public_01_011";
		if (cancle.GetComponent<BoxCollider>() == null)
		{
			cancle.gameObject.AddComponent<BoxCollider>().size = new Vector3(200f, 100f, 0f);
		}
	}

	public void setTime()
	{
		StartCoroutine(SetNextTime());
		StartCoroutine(collectTIme());
		StartCoroutine(checkRight());
	}

	private IEnumerator collectTIme()
	{
		while (true)
		{
			if (CacheManager.SP.userVo.bullyucode != "none")
			{
				// Money = occupyLevel × lastOccupySecs × 0.07 − lostMoney, truncated: level 5 over
				// 1000 seconds with 50 lost gives 350 − 50 = 300.
				money.text = string.Empty + (int)((double)ChatManager.SP.chatRoleInfo.occupyLevel * (double)ChatManager.SP.chatRoleInfo.lastOccupySecs * 0.07 - (double)ChatManager.SP.chatRoleInfo.lostMoney);
				// Elapsed seconds grow by one per tick and stop at 86400, one day.
				if (ChatManager.SP.chatRoleInfo.lastOccupySecs < 86400)
				{
					ChatManager.SP.chatRoleInfo.lastOccupySecs++;
				}
				else
				{
					ChatManager.SP.chatRoleInfo.lastOccupySecs = 86400L;
				}
			}
			else
			{
				money.text = "0";
			}
			yield return new WaitForSeconds(1f);
		}
	}

	private IEnumerator checkRight()
	{
		while (true)
		{
			if (CacheManager.SP.userVo.bullyucode != "none")
			{
				ChatManager.SP.talkName = CacheManager.SP.userVo.bullyname;
				ChatManager.SP.SendGetRoleMessage(1);
			}
			// 600 seconds, so the occupier's info is re-requested every ten minutes.
			yield return new WaitForSeconds(600f);
		}
	}

	private IEnumerator SetNextTime()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			if (CacheManager.SP.userVo.bullyucode != "none" && ChatManager.SP.chatRoleInfo.remainOccupySecs > 0)
			{
				// Splits remaining seconds without zero padding, so 3725 shows "1 : 2 : 5"; the
				// value is then decremented locally each tick.
				int num = (int)(ChatManager.SP.chatRoleInfo.remainOccupySecs / 3600);
				int num2 = (int)(ChatManager.SP.chatRoleInfo.remainOccupySecs % 3600 / 60);
				int num3 = (int)(ChatManager.SP.chatRoleInfo.remainOccupySecs % 60);
				surplus.text = num + " : " + num2 + " : " + num3;
				ChatManager.SP.chatRoleInfo.remainOccupySecs--;
			}
			else
			{
				surplus.text = "00 : 00: 00 ";
			}
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
		spinsprite();
	}
}

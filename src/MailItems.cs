/*
 * Drives one row of the mail list. setVO shows a MailVo's title, time and read state. The check
 * box toggles selection and reports each change to MailUI's counters. The open button marks the
 * mail read in MailManager's map and shows its contents in MailUI. A click counter's parity
 * decides the check state.
 */
using UnityEngine;

public class MailItems : UIDragScrollView {

	public UILabel mail_time;
	public UILabel mail_title;
	public UISprite mail_check_in;
	public GameObject mail_check;
	public GameObject mail_opening;
	public UISprite mail_open;
	public UISprite mail_nopen;
	public bool ischeck;
	public long mailid;
	[HideInInspector]
	public int clickType;

	void Start () 
	{
		UIEventListener listener = UIEventListener.Get(mail_check.gameObject); 
		listener.onClick = OnClickSelectCard;
		listener = UIEventListener.Get(mail_opening.gameObject); 
		listener.onClick = OnClickSelectCard;
		ischeck = false;
	}
	
	/// <summary>
	/// Click counter where odd means checked. Outside calls to setCheckStatu also bump it, so the
	/// next box click flips from the new state.
	/// </summary>
	private int i;

	public void setVO(MailVo vo){
		mail_title.text = vo.text;
		// Drops the first five characters of the time; a string shorter than five throws an
		// ArgumentOutOfRangeException.
		mail_time.text = vo.time.Substring(5);
		mailid = vo.mailid;
		setOpenStatu(vo.readable == "1" ? true : false);
	}

	public void setOpenStatu(bool en)
	{
		if(en)
		{
			mail_open.gameObject.SetActive(true);
			mail_nopen.gameObject.SetActive(false);
		}else
		{
			mail_open.gameObject.SetActive(false);
			mail_nopen.gameObject.SetActive(true);
		}
	}
	
	public void setCheckStatu(bool en,bool _in=false)
	{
		if(!_in)
			i ++;
		// Every call adjusts the MailUI count even when the state is unchanged, so calling with
		// true twice counts the mail twice.
		ischeck = en;
		if(ischeck)
		{
			mail_check_in.gameObject.SetActive(true);
			if(clickType == 1)
			{
				(GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).chooseDef ++;
				(GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).CheckBtnDisIdx(1,true);
			}else if(clickType == 2)
			{
				(GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).chooseStar ++;
				(GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).CheckBtnDisIdx(2,true);
			}
		}else
		{
			mail_check_in.gameObject.SetActive(false);
			if(clickType == 1)
			{
				(GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).chooseDef --;
				(GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).CheckBtnDisIdx(1,false);
			}else if(clickType == 2)
			{
				(GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).chooseStar --;
				(GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).CheckBtnDisIdx(2,false);
			}
		}
	}

	public void OnClickSelectCard(GameObject obj)
	{
		if(obj == mail_check.gameObject)
		{
			i ++;
			// For example, at 9 the box checks; the next click makes 10, unchecks and resets to 0.
			// Both are even, so the parity holds and the click after that (1) checks again.
			if(i % 2 == 1)
			{
				setCheckStatu(true,true);
			}else
			{
				setCheckStatu(false,true);
			}
			if(i == 10)
			{
				i = 0;
			}
		}else if(obj == mail_opening.gameObject)
		{
			System.Collections.Generic.Dictionary<long,MailVo> tempMap = MailManager.SP.mailMap;
			// Tab type 1 reads mailMap and any other value reads mailtagMap; the first assignment
			// is overwritten either way.
			if((GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).click_type == 1)
			{
				tempMap = MailManager.SP.mailMap;
			}else
			{
				tempMap = MailManager.SP.mailtagMap;
			}
			if(tempMap.ContainsKey(mailid))
			{
				MailVo mailVo = tempMap[mailid];
				mailVo.readable = "1";
				setOpenStatu(true);
				(GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).setShowText(true);
				(GameAppCs.SP.Ui2dManager.getUICs(MailUI.NAME) as MailUI).setShowText(mailVo.text,mailVo.title,mailVo.friendcode,mailVo.time);
			}
			// readMail runs even when the mail is not in the chosen map.
			MailManager.SP.readMail(mailid);
		}
	}
}

/*
 * Runs a mailbox panel with three tabs (normal mail, starred mail, compose) and a read view,
 * chosen by click_type values 1, 2 and 3. Start routes every button to the single
 * OnClickSelectCard dispatcher, measures row spacing from two template rows, and asks MailManager
 * for both lists. updateMailItems rebuilds the list rows from MailManager's mailMap and mailtagMap
 * and pads each list with placeholder rows up to six. ShowIcon, ShowMailWin, CheckBtnDis and
 * setShowText all read click_type, so it must be set before they are called, while a coroutine
 * polls the compose fields to switch the send button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using UnityEngine;
using LitJson;
/// <summary>
/// 邮箱
/// </summary>
public class MailUI : UIBaiscCs
{
    #region 组件

    /// <summary>
    /// Tab and close buttons; Start hooks these and every other button to OnClickSelectCard, which
    /// tells them apart by comparing the clicked object.
    /// </summary>
    public GameObject mailDefBtn;//查看邮件
    public GameObject mailStarBtn;//查看星标邮件
    public GameObject mailWriteBtn;//写邮件
    public GameObject mailCloseBtn;//关闭

    /// <summary>
    /// 删除邮件 对应count为1
    /// </summary>
    public GameObject defMailDeleteBtn;
    /// <summary>
    /// 保存邮件 对应count为2
    /// </summary>
    public GameObject defMailSaveBtn;

    /// <summary>
    /// Greyed twins of the delete and save buttons; CheckBtnDisIdx switches each pair so that only
    /// one of the two is active at a time.
    /// </summary>
    public GameObject defMailDeleteBtnDis;
    public GameObject defMailSaveBtnDis;

    public GameObject defMailSelectallBtn;
    public GameObject defMailSelectallBtnDis;
    /// <summary>
    /// Counts clicks on the normal select-all button: an odd count selects every row and an even
    /// count clears them. It is reset to 0 at 10, which is even, so the next click (1) still
    /// selects and the toggle never breaks.
    /// </summary>
    private int defMailSelectallCount = 0;

    public GameObject starMailSelectallBtn;
    public GameObject starMailSelectallBtnDis;
    private int starMailSelectallCount = 0;
    /// <summary>
    /// 删除邮件 对应count为1
    /// </summary>
    public GameObject starMailDeleteBtn;

    public GameObject starMailDeleteBtnDis;

    /// <summary>
    /// 写邮件好友列表
    /// </summary>
    public GameObject writeFriends;
    /// <summary>
    /// 写邮件发送
    /// </summary>
    public GameObject writeSendBtn;
    /// <summary>
    /// Shown instead of writeSendBtn while any of the three compose inputs below is empty, as
    /// polled by ShowSendButton.
    /// </summary>
    public GameObject writeSendBtnDis;
    public UIInput writeIptName;
    public UIInput writeIptTitle;
    public UIInput wirteText;


    /// <summary>
    /// Read-view widgets; the four-argument setShowText fills the three labels, and the reply and
    /// info buttons later read the sender back from readLabFrom.
    /// </summary>
    public GameObject readBackBtn;
    public UILabel readLabHead;
    public UILabel readLabFrom;
    public UILabel readLabText;
    /// <summary>
    /// 查看信息
    /// </summary>
    public GameObject readInfoBtn;
    public GameObject readReplyBtn;

    /// <summary>
    /// ShowMailWin shows one of defMailWin, starMailWin or writeMailWin and hides the other panels,
    /// including this read panel and chooseFriendWin.
    /// </summary>
    public GameObject readMailWin;
    public GameObject defMailWin;
    public GameObject starMailWin;
    public GameObject writeMailWin;
    public GameObject chooseFriendWin;



    /// <summary>
    /// Templates for normal rows: defMailItem1 is cloned for every row, and the vertical gap
    /// between the two templates sets the row spacing.
    /// </summary>
    public MailItems defMailItem1;
    public MailItems defMailItem2;

    /// <summary>
    /// Cloned for starred rows, which are still spaced by the gap measured from the two normal
    /// templates.
    /// </summary>
    public MailItems starMailItem1;

    /// <summary>
    /// Placeholder row cloned to fill a list up to six rows when there are fewer real mails.
    /// </summary>
    public GameObject mailItemNo;

    public UILabel defNoMail;
    public UILabel starNoMail;
    public MailChooseFriendItems chooseItem1;
    public MailChooseFriendItems chooseItem2;



    /// <summary>
    /// Live clones of normal-mail rows built by updateMailItems; null until the first rebuild and
    /// also null while the normal list is empty.
    /// </summary>
    [HideInInspector]
    public MailItems[] mail_DefItems;
    /// <summary>
    /// Placeholder clones under the normal grid, kept separate so that select-all and button checks
    /// count only real rows.
    /// </summary>
    [HideInInspector]
    public GameObject[] mail_DefItemsNO;

    [HideInInspector]
    public MailItems[] mail_StarItems;
    [HideInInspector]
    public GameObject[] mail_StarItemsNo;

    /// <summary>
    /// Friend rows rebuilt by ChangeChooseFriendWin each time the compose view opens.
    /// </summary>
    [HideInInspector]
    public MailChooseFriendItems[] mail_ChooseItems;

    /// <summary>
    /// Number of normal and starred mails at the last rebuild, taken from the sizes of
    /// MailManager's two maps.
    /// </summary>
    public int countsDef = 0;
    public int countsStar = 0;

    /// <summary>
    /// 普通邮件，选中的个数
    /// </summary>
    [HideInInspector]
    public int chooseDef = 0;
    /// <summary>
    /// 星标邮件，选中的个数
    /// </summary>
    [HideInInspector]
    public int chooseStar = 0;


    /// <summary>
    /// 点的时候是那一个类型区间值
    /// </summary>
    public int click_type = 0;



    public string curr_code;

    public Transform defScrollViewGrid;
    public Transform starScrollViewGrid;
    public Transform chooseFriendViewGrid;
    /// <summary>
    /// Row offsets along y, measured in Start from the template pairs and added once per row when
    /// rows are stacked.
    /// </summary>
    private Vector2 itemDistance = new Vector2(0, 0);
    private Vector2 itemDistanceFriend = new Vector2(0, 0);

    /// <summary>
    /// Tab icon pairs; ShowIcon shows the Yes icon of the current tab and the No icon of the other
    /// two.
    /// </summary>
    public GameObject defIconNo;
    public GameObject defIconYes;

    public GameObject starIconNo;
    public GameObject starIconYes;

    public GameObject writeIconNo;
    public GameObject writeIconYes;
    #endregion

    /// <summary>
    /// Key handed to the UI manager when the close button hides this panel.
    /// </summary>
    public static string NAME = "MailUI";

    /// <summary>
    /// Picks the starting tab on each activation. If MailManager flagged a send request, it opens
    /// compose with the stored friend name filled in and clears both the flag and the name, so the
    /// next open falls back to the normal tab with an empty recipient.
    /// </summary>
    void OnEnable()
    {

        if (MailManager.SP.isSendMail == true)
        {
            click_type = 3;
            ShowIcon();

            ShowMailWin();
            writeIptName.value = MailManager.SP.friendName;
            MailManager.SP.isSendMail = false;
            MailManager.SP.friendName = string.Empty;
        }
        else
        {
            click_type = 1;
            ShowIcon();

            ShowMailWin();
            writeIptName.value = string.Empty;
        }
        
        // Starts polling the compose fields again on each activation.
        StopCoroutine("ShowSendButton");
        StartCoroutine(ShowSendButton());
    }

    /// <summary>
    /// Runs once, after the first OnEnable: wires every button, measures row spacing, clears the
    /// row arrays and requests both mail lists.
    /// </summary>
    void Start()
    {
        #region 为按钮添加事件
        // Every button gets the same handler; OnClickSelectCard works out which one was pressed by
        // comparing the clicked GameObject.
        UIEventListener listener = UIEventListener.Get(defMailDeleteBtn.gameObject);
        listener.onClick = OnClickSelectCard;

        listener = UIEventListener.Get(defMailSaveBtn.gameObject);
        listener.onClick = OnClickSelectCard;

        listener = UIEventListener.Get(defMailSelectallBtn.gameObject);
        listener.onClick = OnClickSelectCard;


        listener = UIEventListener.Get(mailDefBtn.gameObject);
        listener.onClick = OnClickSelectCard;

        listener = UIEventListener.Get(mailStarBtn.gameObject);
        listener.onClick = OnClickSelectCard;

        listener = UIEventListener.Get(mailWriteBtn.gameObject);
        listener.onClick = OnClickSelectCard;

        listener = UIEventListener.Get(mailCloseBtn.gameObject);
        listener.onClick = OnClickSelectCard;

        listener = UIEventListener.Get(writeSendBtn.gameObject);
        listener.onClick = OnClickSelectCard;

        listener = UIEventListener.Get(readBackBtn.gameObject);
        listener.onClick = OnClickSelectCard;

        listener = UIEventListener.Get(starMailSelectallBtn.gameObject);
        listener.onClick = OnClickSelectCard;

        listener = UIEventListener.Get(starMailDeleteBtn.gameObject);
        listener.onClick = OnClickSelectCard;

        listener = UIEventListener.Get(writeFriends.gameObject);
        listener.onClick = OnClickSelectCard;

        listener = UIEventListener.Get(readInfoBtn.gameObject);
        listener.onClick = OnClickSelectCard;

        listener = UIEventListener.Get(readReplyBtn.gameObject);
        listener.onClick = OnClickSelectCard;
        #endregion

        // The spacing is the y difference between two template rows. If defMailItem1 sits at y = 0
        // and defMailItem2 at y = -60, then itemDistance.y is -60 and each new row goes 60 units
        // below the one before it.
        itemDistance.y = defMailItem2.transform.localPosition.y - defMailItem1.transform.localPosition.y;
        itemDistanceFriend.y = chooseItem2.transform.localPosition.y - chooseItem1.transform.localPosition.y;

        // Clears the row arrays and counts so that updateMailItems and CheckBtnDis see an empty
        // state until the requested data arrives.
        mail_DefItems = null;
        mail_StarItems = null;
        countsDef = 0;
        countsStar = 0;
        // Falls back to the normal tab only when nothing has chosen a tab yet.
        if (click_type == 0)
        {
            click_type = 1;
		}
		
		// Requests both lists; the star tab makes the same call with true when it finds its list
		// empty.
		MailManager.SP.requestMail(false);
		MailManager.SP.requestMail(true);
        CheckBtnDis(click_type);

    }


    /// <summary>
    /// Loops forever, checking twice a second whether recipient, title and body are all non-empty.
    /// For example, a filled title with an empty body keeps writeSendBtnDis shown and writeSendBtn
    /// hidden.
    /// </summary>
    private IEnumerator ShowSendButton()
    {
        while (true) {

            //写邮件
            yield return new WaitForSeconds(0.5f);
            if (wirteText.value != "" && writeIptTitle.value != "" && writeIptName.value != "")
            {
                writeSendBtn.SetActive(true);
                writeSendBtnDis.SetActive(false);
			}
			else
			{
				writeSendBtn.SetActive(false);
				writeSendBtnDis.SetActive(true);
			}
        }
    }

    /// <summary>
    /// Tears down every row and placeholder, then rebuilds both lists from MailManager's maps. Rows
    /// are created inactive, positioned, padded to six with placeholders, and then filled with data
    /// and shown. It ends by calling ShowMailWin and CheckBtnDis so the visible panel and
    /// select-all buttons match the new rows.
    /// </summary>
    public void updateMailItems()
    {
        // Hides the starred panel during the rebuild; ShowMailWin at the end shows it again when
        // click_type is 2.
        starMailWin.SetActive(false);
        MailItems mailTempItem = defMailItem1;
        MailItems mailStarTempItem = starMailItem1;

        // Destroys each existing clone and nulls the array, so nothing below touches rows that are
        // about to be removed.
        if (mail_DefItems != null)
        {
            for (int i = 0; i < mail_DefItems.Length; i++)
            {
                if (mail_DefItems[i] != null)
                {
                    Destroy((mail_DefItems[i]).gameObject);
                    mail_DefItems[i] = null;
                }
            }
            mail_DefItems = null;
        }

        if (mail_DefItemsNO != null)
        {
            for (int i = 0; i < mail_DefItemsNO.Length; i++)
            {
                if (mail_DefItemsNO[i] != null)
                {
                    Destroy((mail_DefItemsNO[i]).gameObject);
                    mail_DefItemsNO[i] = null;
                }
            }
            mail_DefItemsNO = null;
        }

        if (mail_StarItems != null)
        {
            for (int i = 0; i < mail_StarItems.Length; i++)
            {
                if (mail_StarItems[i] != null)
                {
                    Destroy((mail_StarItems[i]).gameObject);
                    mail_StarItems[i] = null;
                }
            }
            mail_StarItems = null;
        }

        if (mail_StarItemsNo != null)
        {
            for (int i = 0; i < mail_StarItemsNo.Length; i++)
            {
                if (mail_StarItemsNo[i] != null)
                {
                    Destroy((mail_StarItemsNo[i]).gameObject);
                    mail_StarItemsNo[i] = null;
                }
            }
            mail_StarItemsNo = null;
        }


        countsDef = MailManager.SP.mailMap.Count;
        //生成
        if (countsDef > 0)
        {
            
            // Each row starts inactive and is only shown once the data loop further down has given
            // it a MailVo.
            mail_DefItems = new MailItems[countsDef];
            for (int i = 0; i < countsDef; i++)
            {
                defNoMail.gameObject.SetActive(false);
                mail_DefItems[i] = Instantiate(mailTempItem) as MailItems;
                mail_DefItems[i].transform.parent = (defScrollViewGrid).transform;
                // The first row sits at the grid origin and each later row is placed relative to
                // the one before it. With itemDistance.y = -60, rows land at 0, -60, -120 and so
                // on.
                if (i == 0)
                {
				    mail_DefItems[i].transform.localPosition = new Vector3 (0, 0, 0);
				} 
				else 
				{
					mail_DefItems [i].transform.localPosition = new Vector3 (0, mail_DefItems [i - 1].transform.localPosition.y + itemDistance.y, 0);
				}
                // Marks the row as part of the normal list, the same value click_type uses for
                // that tab.
                mail_DefItems[i].clickType = 1;
                mail_DefItems[i].transform.localScale = Vector3.one;
                mail_DefItems[i].gameObject.SetActive(false);
            }
            // Pads short lists to six rows. For example, with 4 mails and a gap of -60, two
            // placeholders go to -240 and -300.
            if (countsDef < 6)
            {
                mail_DefItemsNO = new GameObject[6 - countsDef];
                for (int i = 0; i < mail_DefItemsNO.Length; i++)
                {
                    mail_DefItemsNO[i] = Instantiate(mailItemNo) as GameObject;
                    mail_DefItemsNO[i].transform.parent = (defScrollViewGrid).transform;
                    if (i == 0)
                    {
					    // The first placeholder continues from the last real row, not from the
					    // origin.
					    mail_DefItemsNO[i].transform.localPosition = new Vector3 (0, (mail_DefItems [mail_DefItems.Length-1]).transform.localPosition.y + itemDistance.y, 0);
					} 
					else 
					{
					    mail_DefItemsNO [i].transform.localPosition = new Vector3 (0, mail_DefItemsNO [i - 1].transform.localPosition.y + itemDistance.y, 0);
					}
                    mail_DefItemsNO[i].transform.localScale = Vector3.one;
                    mail_DefItemsNO[i].gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // Empty normal list: shows the no-mail label and stacks six placeholders from the
            // origin; mail_DefItems stays null.
            defNoMail.gameObject.SetActive(true);
            mail_DefItemsNO = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                mail_DefItemsNO[i] = Instantiate(mailItemNo) as GameObject;
                mail_DefItemsNO[i].transform.parent = (defScrollViewGrid).transform;
                if (i == 0)
                {
				    mail_DefItemsNO[i].transform.localPosition = new Vector3 (0, 0, 0);
				} 
				else 
				{
					mail_DefItemsNO [i].transform.localPosition = new Vector3 (0, mail_DefItemsNO [i - 1].transform.localPosition.y + itemDistance.y, 0);
				}
                mail_DefItemsNO[i].transform.localScale = Vector3.one;
                mail_DefItemsNO[i].gameObject.SetActive(true);
            }
        }


        // The starred list follows the same steps as the normal one, using mailtagMap,
        // starMailItem1 clones and clickType 2.
        countsStar = MailManager.SP.mailtagMap.Count;
        if (countsStar > 0)
        {
            starNoMail.gameObject.SetActive(false);
            mail_StarItems = new MailItems[countsStar];
            for (var i = 0; i < countsStar; i++)
            {
                Debug.Log("mail:生成1个星标邮件");
                mail_StarItems[i] = Instantiate(mailStarTempItem) as MailItems;
                mail_StarItems[i].transform.parent = (starScrollViewGrid).transform;
                if (i == 0)
                {
				    mail_StarItems[i].transform.localPosition = new Vector3 (0, 0, 0);
				} 
				else 
				{ 
					mail_StarItems[i].transform.localPosition = new Vector3 (0, mail_StarItems [i - 1].transform.localPosition.y + itemDistance.y, 0);
				}
                mail_StarItems[i].clickType = 2;
                mail_StarItems[i].transform.localScale = Vector3.one;
                mail_StarItems[i].gameObject.SetActive(false);
            }
            if (countsStar < 6)
            {
                mail_StarItemsNo = new GameObject[6 - countsStar];
                for (int i = 0; i < mail_StarItemsNo.Length; i++)
                {
                    mail_StarItemsNo[i] = Instantiate(mailItemNo) as GameObject;
                    mail_StarItemsNo[i].transform.parent = (starScrollViewGrid).transform;
                    if (i == 0)
                    {
					    mail_StarItemsNo[i].transform.localPosition = new Vector3 (0, (mail_StarItems[mail_StarItems.Length-1]).transform.localPosition.y + itemDistance.y, 0);
					}
					else 
					{
					    mail_StarItemsNo [i].transform.localPosition = new Vector3 (0, mail_StarItemsNo [i - 1].transform.localPosition.y + itemDistance.y, 0);
					}
                    mail_StarItemsNo[i].transform.localScale = Vector3.one;
                    mail_StarItemsNo[i].gameObject.SetActive(true);
                }
            }
        }
        else
        {
            starNoMail.gameObject.SetActive(true);
            mail_StarItemsNo = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                mail_StarItemsNo[i] = Instantiate(mailItemNo) as GameObject;
                mail_StarItemsNo[i].transform.parent = (starScrollViewGrid).transform;
                if (i == 0)
                {
				    mail_StarItemsNo[i].transform.localPosition = new Vector3 (0, 0, 0);
				} 
				else 
				{
					mail_StarItemsNo [i].transform.localPosition = new Vector3 (0, mail_StarItemsNo [i - 1].transform.localPosition.y + itemDistance.y, 0);
				}
                mail_StarItemsNo[i].transform.localScale = Vector3.one;
                mail_StarItemsNo[i].gameObject.SetActive(true);
            }
        }

        //创建好了之后添加数据
        if (countsDef > 0)
        {
            // Fills rows in reverse enumeration order: the first key goes to the last index. With
            // 3 mails yielding keys k0, k1, k2, rows 2, 1, 0 get them, so k2 shows at the top (y =
            // 0).
            int i = 0;
            Dictionary<long, MailVo> map = MailManager.SP.mailMap;
            foreach (long key in map.Keys)
            {
                MailVo vo = map[key];
                mail_DefItems[countsDef - 1 - i].setVO(vo);
                mail_DefItems[countsDef - 1 - i].gameObject.SetActive(true);
                i++;
            }
        }
        //创建好了之后添加数据
        if (countsStar > 0)
        {
            // Same reverse fill for starred rows, so the last key enumerated from mailtagMap shows
            // at the top.
            int i = 0;
            Dictionary<long, MailVo> map = MailManager.SP.mailtagMap;
            foreach (long mail_id in map.Keys)
            {
                MailVo mailvo = map[mail_id];
                mail_StarItems[countsStar - 1 - i].setVO(mailvo);
                mail_StarItems[countsStar - 1 - i].gameObject.SetActive(true);
                i++;
            }
        }

        // Restores the panel for the current tab and updates the select-all buttons now that the
        // row arrays have changed.
        ShowMailWin();
        CheckBtnDis(click_type);
    }

    /// <summary>
    /// Shows the panel for click_type 1, 2 or 3 and hides the rest, including the read and friend
    /// panels. Any other value leaves every panel as it was.
    /// </summary>
    public void ShowMailWin()
    {
        if (click_type == 1)
        {
            defMailWin.SetActive(true);
            starMailWin.SetActive(false);
            writeMailWin.SetActive(false);
            readMailWin.SetActive(false);
            chooseFriendWin.SetActive(false);
        }
        else if (click_type == 2)
        {
            defMailWin.SetActive(false); 
            starMailWin.SetActive(true);
            writeMailWin.SetActive(false);
            readMailWin.SetActive(false);
            chooseFriendWin.SetActive(false);
        }
        else if (click_type == 3)
        {
            defMailWin.SetActive(false);
            starMailWin.SetActive(false);
            writeMailWin.SetActive(true);
            readMailWin.SetActive(false);
            chooseFriendWin.SetActive(false);
        }
    }



    /// <summary>
    /// With en true, swaps the current list panel for the read view; with en false, swaps back.
    /// Each SetActive runs only when the state actually differs. When click_type is 3, only the
    /// read panel is touched.
    /// </summary>
    public void setShowText(bool en)
    {
        if (click_type == 1)
        {
            if (defMailWin.activeSelf == en)
            {
                defMailWin.SetActive(!en);
            }    
        }
        else if (click_type == 2)
        {
            if (starMailWin.activeSelf == en)
            {
                starMailWin.SetActive(!en);
            }   
        }
        if (readMailWin.activeSelf == !en)
        {
            readMailWin.SetActive(en);
        }
    }


    /// <summary>
    /// Fills the read view's title, sender and body labels.
    /// </summary>
    public void setShowText(string text, string title, string from, string date)
    {
        readLabHead.text = title;
        readLabFrom.text = from;
        readLabText.text = text;
    }

    /// <summary>
    /// Sets the button state.
    /// </summary>
    /// <param name="_i">I.</param>
    /// <param name="_bool">If set to <c>true</c> bool.</param>
    public void CheckBtnDisIdx(int _i, Boolean _bool)
    {
        // _i picks the list (1 normal, 2 starred). True always enables its action buttons. False
        // disables them only when the list's selection count is zero, so unticking one of several
        // selected rows keeps them live. For the false case to work, chooseDef or chooseStar must
        // already reflect the change.
        if (_i == 1)
        {
            if (_bool)
            {
                defMailDeleteBtnDis.SetActive(false);
                defMailSaveBtnDis.SetActive(false);
                defMailDeleteBtn.SetActive(true);
                defMailSaveBtn.SetActive(true);
            }
            else if (chooseDef <= 0)
            {
                defMailDeleteBtnDis.SetActive(true);
                defMailSaveBtnDis.SetActive(true);
                defMailDeleteBtn.SetActive(false);
                defMailSaveBtn.SetActive(false);
            }
        }
        else if (_i == 2)
        {
            if (_bool)
            {
                starMailDeleteBtnDis.SetActive(false);
                starMailDeleteBtn.SetActive(true);
            }
            else if (chooseStar <= 0)
            {
                starMailDeleteBtnDis.SetActive(true);
                starMailDeleteBtn.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sets the select-all buttons. A list's select-all is live only when its real-row array has at
    /// least one entry; placeholders sit in separate arrays and do not count. After the switch,
    /// both lists are set again no matter which tab _i names.
    /// </summary>
    public void CheckBtnDis(int _i)
    {
        switch (_i)
        {
            case 1:
                if (mail_DefItems != null && mail_DefItems.Length>0)
                {
                    defMailSelectallBtn.SetActive(true);
                    defMailSelectallBtnDis.SetActive(false);
                }else
                {
                    defMailSelectallBtn.SetActive(false);
                    defMailSelectallBtnDis.SetActive(true);
                }
                
                break;
            case 2:
              
                if (mail_StarItems != null && mail_StarItems.Length>0)
                {
                    starMailSelectallBtn.SetActive(true);
                    starMailSelectallBtnDis.SetActive(false);
                }
                else
                {
                    starMailSelectallBtn.SetActive(false);
                    starMailSelectallBtnDis.SetActive(true);
                }
                break;
            case 3:
                break;
        }

        //不管哪一页的按钮，都是显示控制
        if (mail_DefItems != null && mail_DefItems.Length > 0)
        {
            defMailSelectallBtnDis.SetActive(false);
            defMailSelectallBtn.SetActive(true);
        }
        else
        {
            defMailSelectallBtnDis.SetActive(true);
            defMailSelectallBtn.SetActive(false);
        }
        if (mail_StarItems != null && mail_StarItems.Length > 0)
        {
            starMailSelectallBtnDis.SetActive(false);
            starMailSelectallBtn.SetActive(true);
        }
        else
        {
            starMailSelectallBtnDis.SetActive(true);
            starMailSelectallBtn.SetActive(false);
        }

    }


    /// <summary>
    /// Shows the Yes icon for the tab in click_type and the No icon for the other two; any other
    /// value changes nothing.
    /// </summary>
    public void ShowIcon()
    {
        if (click_type == 1)
        {
            defIconNo.SetActive(false);
            defIconYes.SetActive(true);

            starIconNo.SetActive(true);
            starIconYes.SetActive(false);

            writeIconNo.SetActive(true);
            writeIconYes.SetActive(false);
        }
        else if (click_type == 2)
        {
            defIconNo.SetActive(true);
            defIconYes.SetActive(false);

            starIconNo.SetActive(false);
            starIconYes.SetActive(true);

            writeIconNo.SetActive(true);
            writeIconYes.SetActive(false);
        }
        else if (click_type == 3)
        {
            defIconNo.SetActive(true);
            defIconYes.SetActive(false);

            starIconNo.SetActive(true);
            starIconYes.SetActive(false);

            writeIconNo.SetActive(false);
            writeIconYes.SetActive(true);
        }
    }

    /// <summary>
    /// Resets to the normal tab and closes the read view, touching only defMailWin and readMailWin
    /// among the panels. Unless start is false, it also asks MailManager for both lists again.
    /// </summary>
    public void initMail(Boolean start=true)
    {
        click_type = 1;
        ShowIcon();
        readMailWin.SetActive(false);
        if (defMailWin.activeSelf == false)
        {
            defMailWin.SetActive(true);
        }
        if (start)
        {
            MailManager.SP.requestMail(false);
			MailManager.SP.requestMail(true);
        }
    }
    /// <summary>
    /// Raises the on click select card event.
    /// </summary>
    /// <param name="obj">Object.</param>
    private void OnClickSelectCard(GameObject obj)
    {
        #region 删除普通邮件
        // The chain below compares the clicked object with each button in turn, and the first
        // match runs. The arguments 1 and 2 to deleteMail match the count values noted on the
        // delete buttons.
        if (defMailDeleteBtn.gameObject == obj)
        {
            Debug.Log("mail:删除普通邮件");
            MailManager.SP.deleteMail(1);
        }	
        #endregion
        #region 删除星标邮件
        else if (starMailDeleteBtn.gameObject == obj)
        {
            Debug.Log("mail:删除星标邮件");
            MailManager.SP.deleteMail(2);
        }	
        #endregion

        #region 保存邮件到星标
        else if (defMailSaveBtn.gameObject == obj)
        {
            Debug.Log("mail:保存邮件到星标");
            MailManager.SP.saveMail();
        }	
        #endregion

        #region 普通邮件全选
        else if (defMailSelectallBtn.gameObject == obj)
        {
            Debug.Log(defMailSelectallCount);
            // Click parity decides the action: clicks 1, 3, 5 select all and 2, 4 clear all. At
            // click 10 the list is cleared and the counter is reset to 0, so click 11 counts as 1
            // and selects again.
            defMailSelectallCount ++;
            Debug.Log(defMailSelectallCount);
            
            Dictionary<long, MailVo> map = MailManager.SP.mailMap;
            // Loops over as many rows as mailMap currently holds.
            int count = map.Count;
            if (defMailSelectallCount %2 == 1)
            {
                Debug.Log("mail:选中所有普通邮件");
                for (int i = 0; i < count; i++) {
                    mail_DefItems [i].setCheckStatu (true);
			    }
            }else{
                Debug.Log("mail:取消选中所有普通邮件");
                for (int i = 0; i < count; i++) {
                    mail_DefItems [i].setCheckStatu (false);
                }
            }
            if (defMailSelectallCount == 10)
            {
                defMailSelectallCount = 0;
            }
        }	
        #endregion


        #region 星标邮件全选
        else if (starMailSelectallBtn.gameObject == obj)
        {
            Debug.Log(starMailSelectallCount);
            // Same odd/even toggle and reset at 10 as the normal select-all, applied to the
            // starred rows and mailtagMap.
            starMailSelectallCount++;
            Debug.Log(starMailSelectallCount);
            
            Dictionary<long, MailVo> map = MailManager.SP.mailtagMap;
            int count = map.Count;
            if (starMailSelectallCount % 2 == 1)
            {
                Debug.Log("mail:选中所有星标邮件");
                for (int i = 0; i < count; i++)
                {
                    mail_StarItems[i].setCheckStatu(true);
                }
            }
            else
            {
                Debug.Log("mail:取消选中所有星标邮件");
                for (int i = 0; i < count; i++)
                {
                    mail_StarItems[i].setCheckStatu(false);
                }
            }
            if (starMailSelectallCount == 10)
            {
                starMailSelectallCount = 0;
            }
        }	
        #endregion

        #region 点击查看邮件
        else if (mailDefBtn.gameObject == obj)
        {
            Debug.Log("mail:查看邮件");
            // Switches to the normal tab: updates the icons, closes the read view, shows the
            // normal panel and refreshes the select-all state.
            click_type = 1;
            ShowIcon();
            readMailWin.SetActive(false);
            if (defMailWin.activeSelf == false)
            {
                defMailWin.SetActive(true);
            }
            starMailWin.SetActive(false);
            ShowMailWin();
            CheckBtnDis(click_type);
        }	
        #endregion

        #region 点击查看星标
        else if (mailStarBtn.gameObject == obj)
        {
            Debug.Log("mail:查看星标邮件");
            click_type = 2;
            ShowIcon();
            readMailWin.SetActive(false);
            if (starMailWin.activeSelf == false)
            {
                starMailWin.SetActive(true);
            }
            defMailWin.SetActive(false);
            // Asks for the starred list again only when the array exists but has no entries; a
            // null array, left when the last rebuild found no starred mail, does not trigger the
            // request.
            if (mail_StarItems != null && mail_StarItems.Length == 0)
            {
                MailManager.SP.requestMail(true);
            }
            ShowMailWin();
            CheckBtnDis(click_type);
            // Moves the starred scroll view shortly after the tab opens.
            StartCoroutine(CheckStartPos());
        }	
        #endregion

        #region 点击写邮件
        else if (mailWriteBtn.gameObject == obj)
        {
            // Opens compose from scratch: clears all three inputs, which makes the polling
            // coroutine show the greyed send button, and rebuilds the friend rows.
            click_type = 3;
            ShowIcon();
            Debug.Log("mail:写邮件");
            readMailWin.SetActive(false);
           
            writeIptName.value = string.Empty;
            writeIptTitle.value = string.Empty;
            wirteText.value = string.Empty;
            ShowMailWin();
            ChangeChooseFriendWin();
        }	
        #endregion

        #region 关闭邮箱
        else if (mailCloseBtn.gameObject == obj)
        {
            Debug.Log("mail:关闭邮件");
            // Hides this panel through the UI manager, using NAME as the key.
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
        }	
        #endregion

        //==============
        //写邮件
        //==============
        #region 点击打开选择好友
        else if (writeFriends.gameObject == obj)
        {
        }

        #endregion

        #region 点击发送写邮件
        else if (writeSendBtn.gameObject == obj)
        {
            Debug.Log("mail:发送邮件");

            // Matches the words select, insert, update or delete in any letter case anywhere in
            // the text, including inside longer words; for example, a title such as "Updated"
            // matches. A match in any of the three fields blocks sending.
            Regex rx = new Regex(@"(([sS][eE][lL][eE][cC][tT])|([iI][nN][sS][eE][rR][tT])|([uU][pP][dD][aA][tT][eE])|([dD][eE][lL][eE][tT][eE]))");
            bool IslimitCharacter = rx.IsMatch(writeIptName.value) || rx.IsMatch(writeIptTitle.value) || rx.IsMatch(wirteText.value);
            if (IslimitCharacter)
            {
                //提示：输入内容中存在非法字符
                string strLocalize = GameAppCs.SP.GetLocalizeStr();
                // The message key is the locale prefix followed by a fixed numeric id, looked up
                // in the cached language table.
                string strMessageTip = CacheManager.languageConfigMap[strLocalize + "10256"].Desc;
                UI_2DManagerCs.SP.MsgBox(strMessageTip, true);
            }
            else
            {
                // Passes recipient, title and body to MailManager, which handles the send.
                MailManager.SP.sendMail(writeIptName.value, writeIptTitle.value, wirteText.value);
            }
        }
        #endregion


        #region 点击后退
        else if (readBackBtn.gameObject == obj)
        {
            Debug.Log("mail:后退邮件");
            // Leaves the read view and shows the current list tab again.
            setShowText(false);

        }
        #endregion

        #region 信息查看
        else if (readInfoBtn.gameObject == obj)
        {
            // Builds a JSON object with the player's ucode and the displayed sender name under
            // rolename, then posts it as "RoleAction.getRoleMessage" through the app's HTTP path.
            StringBuilder sb = new StringBuilder();
            JsonWriter jsonWriter = new JsonWriter(sb);
            jsonWriter.WriteObjectStart();

            jsonWriter.WritePropertyName("ucode");
            jsonWriter.Write(CacheManager.SP.userVo.ucode);

            jsonWriter.WritePropertyName("rolename");
            jsonWriter.Write(readLabFrom.text);

            jsonWriter.WriteObjectEnd();
            string jsonStr = sb.ToString();
            GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.getRoleMessage", jsonStr, true);
        }
        #endregion

        #region 回复邮件
        else if (readReplyBtn.gameObject == obj)
        {
            // Opens compose with the recipient copied from the sender label of the mail being
            // read; title and body start empty.
            click_type = 3;
            ShowIcon();
            Debug.Log("mail:回复邮件");

            readMailWin.SetActive(false);
            writeIptName.value = readLabFrom.text;
            writeIptTitle.value = string.Empty;
            wirteText.value = string.Empty;
            ShowMailWin();
            ChangeChooseFriendWin();
        }
        #endregion
    }
    /// <summary>
    /// Waits 0.02 s, then sets the local y of the starred grid's parent to -1.9 while keeping its x
    /// and z.
    /// </summary>
    private IEnumerator CheckStartPos()
    {
        yield return new WaitForSeconds(0.02f);
        starScrollViewGrid.parent.transform.localPosition = new Vector3(starScrollViewGrid.parent.transform.localPosition.x, -1.9f, starScrollViewGrid.parent.transform.localPosition.z);
    }
    /// <summary>
    /// Rebuilds the friend picker: destroys the old rows, clones chooseItem1 once per entry in
    /// FriendManager's friendMap, stacks them by itemDistanceFriend, then writes each friend's
    /// rolename and shows the row. With no friends, the array stays null and neither loop runs.
    /// </summary>
    public void ChangeChooseFriendWin()
    {
        if (mail_ChooseItems != null && mail_ChooseItems.Length > 0)
        {
            for (int i = 0; i < mail_ChooseItems.Length; i++)
            {
                Destroy(mail_ChooseItems[i].gameObject);
            }
            mail_ChooseItems = null;
        }

        Dictionary<string, FriendVo> friendMap = FriendManager.SP.friendMap;
        int count = friendMap.Count;
        
        if (count > 0)
        {
            mail_ChooseItems = new MailChooseFriendItems[count];
        }
        for (var i = 0; i < count; i++)
        {
            var itemGo = (GameObject)Instantiate(chooseItem1.gameObject);
            itemGo.transform.parent = chooseFriendViewGrid;
            // Appends the row index to the clone's name, so the second row ends in "_1".
            itemGo.name = itemGo.name + "_" + i;
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            if (i == 0)
            {
                itemGo.transform.localPosition = new Vector3(0, 0, 0);
            }
            else
            {
                itemGo.transform.localPosition = new Vector3(0, mail_ChooseItems[i - 1].transform.localPosition.y + itemDistanceFriend.y, 0);
            }
            // Keeps the row's MailChooseFriendItems component so the naming loop and the next
            // rebuild can reach it.
            mail_ChooseItems[i] = itemGo.GetComponent<MailChooseFriendItems>();
        }

        //创建好了之后添加数据
        int j = 0;
        // Walks friendMap in the same order as the creation loop, so index j lines up with the
        // rows built above.
        foreach (string key in friendMap.Keys)
        {
            FriendVo vo = friendMap[key];
            mail_ChooseItems[j].labName.text = vo.rolename;
            mail_ChooseItems[j].gameObject.SetActive(true);
            j++;
        }
    }



    /// <summary>
    /// Closes only the friend-picker panel and leaves the other panels as they are.
    /// </summary>
    public void HideChooseFriendWin()
    {
        chooseFriendWin.SetActive(false);
	}
}

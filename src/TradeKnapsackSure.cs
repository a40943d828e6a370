/*
 * Confirmation window for equipping a trader dragon with an item. SetValue fills the name, load,
 * rest time, gold bonus, level and icons from a TradeDragonConfig plus the chosen item's id and
 * code. The close button hides the window. The confirm button records the item id in TraderManager
 * and asks it to bind the trade using the stored outtradeid and friend_ucode. While the tutorial
 * is active, enabling the window moves the guide's touch area onto the BtnYes child after a short
 * wait.
 */
using UnityEngine;
using System.Collections;

/// 锅台中装备穿戴的二级界面脚本
public class TradeKnapsackSure : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// 穿龙按扭
    /// </summary>
    public GameObject btnSure;
    /// <summary>
    /// 关闭按扭
    /// </summary>
    public GameObject btnClose;
    /// <summary>
    /// 装备名称
    /// </summary>
    public UILabel name;
    /// <summary>
    /// 装备负重
    /// </summary>
    public UILabel load;
    /// <summary>
    /// 装备休息时间
    /// </summary>
    public UILabel time;
    /// <summary>
    /// 装备效果
    /// </summary>
    public UILabel plus;
    /// <summary>
    /// 装备ID
    /// </summary>
    public int EcondragonID;
    /// <summary>
    /// 装备CODE
    /// </summary>
    private int EcondragonCode;
    /// <summary>
    /// 装备品质
    /// </summary>
    private string quality;
    /// <summary>
    /// 装备栏子图标
    /// </summary>
    public UISprite icon;
    /// <summary>
    /// 装备栏子图标边框
    /// </summary>
    public UISprite iconBack;
    /// <summary>
    /// 装备等级
    /// </summary>
    public UILabel lv;

    void Start()
    {
        UIEventListener.Get(btnSure).onClick = BtnClick;
        UIEventListener.Get(btnClose).onClick = BtnClick;
    }

    void OnEnable()
    {
        if (NewbieGuideManager.Instance.isGuide)
        {
            // The coroutine reads BtnYes's position after a 0.2-second wait, not in the same frame
            // as the enable.
            StartCoroutine(WaitGuide());
        }
    }

    //穿戴容器时检测新手阶段开放穿戴商龙功能
    IEnumerator WaitGuide()
    {
        yield return new WaitForSeconds(0.2f);
        if (NewbieGuideManager.Instance.newbieGuideID == 10)
        {
            // Tutorial step 10 is moved to click number 6 before the touch area is reassigned.
            NewbieGuideManager.Instance.nowGuide.clickNo = 6;
        }
        NewbieGuideManager.Instance.SetTouchArea(transform.FindChild("BtnYes").position, new Vector2(270f, 84f), NewbieGuideManager.PostionType.UIPosition, true);
        NewbieGuideManager.Instance.HideMask();
    }

    /// <summary>
    /// 设置装备内容物
    /// </summary>
    /// <param name="_myConfig"></param>
    /// <param name="_id"></param>
    /// <param name="_code"></param>
    /// <param name="_lv"></param>
    /// <param name="_iconName"></param>
    /// <param name="_iconBack"></param>
    public void SetValue(TradeDragonConfig _myConfig, int _id, int _code, int _lv, string _iconName, string _iconBack)
    {
        EcondragonID = _id;
        EcondragonCode = _code;
        // This sprite name is replaced a few lines below by the config's resource icon.
        icon.spriteName = _iconName;
        iconBack.spriteName = _iconBack;
        lv.text = string.Empty + _lv;
        name.text = _myConfig.Name;
        load.text = string.Empty + _myConfig.Load_num;
        ChangeTime(_myConfig.Rest_tm);
        // Gold_add is a fraction shown as a percent, so 0.15 displays as "15%".
        plus.text = (_myConfig.Gold_add * 100f) + "%";
        icon.spriteName = CacheManager.sourceConfigMap[int.Parse(_myConfig.Resource_code)].Icon;
        icon.MakePixelPerfect();
    }

    //时间的换算
    private void ChangeTime(int _time)
    {
        // Converts seconds to hours, minutes and seconds without zero padding; 3725 seconds
        // displays as "1 : 2 : 5".
        int tempH = (int)(_time / 60 / 60);
        int tempM = (int)(_time / 60 - tempH * 60);
        int tempS = (int)(_time - tempH * 60 * 60 - tempM * 60);
        time.text = string.Empty + tempH + " : " + tempM + " : " + tempS;
    }

    //穿戴二级界面的按钮事件
    private void BtnClick(GameObject btn)
    {
        if (btn == btnClose)
        {
            gameObject.SetActive(false);
        }
        else if ((btn = btnSure) != false)
        {
            //穿戴装备--
            TraderManager.SP.dragonid = EcondragonID;
            // All three ids are passed as strings; outtradeid and friend_ucode come from
            // TraderManager's existing state, not from this window.
            TraderManager.SP.bindTrade(string.Empty + TraderManager.SP.dragonid, string.Empty + TraderManager.SP.outtradeid, TraderManager.SP.friend_ucode);
            if (NewbieGuideManager.Instance.isGuide)
            {
                NewbieGuideManager.Instance.ShowMask();
            }
        }
    }
}

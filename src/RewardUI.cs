/*
 * Runs the activity centre window. On each enable it picks the activity page or the sign-in page,
 * rebuilds the activity list when flagged or still empty, and redraws the sign-in buttons from
 * CacheManager.SP.userVo. Clicks send sign-in or gift-claim requests over HTTP. The matching
 * *_Succeed methods update the same user record, redraw the buttons and call getRoleExp. OnEnable
 * reads and clears the static flags, so they have to be set before the window is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LitJson;

/// <summary>
/// 活动中心：活动列表（固定的生存挑战、七日活动和服务器下发的活动）和每日签到
/// </summary>
public class RewardUI : UIBaiscCs
{
    public static string NAME = "RewardUI";
    public static RewardUI Instance;
    //活动图片缓存目录
    public static string ACTIVITY_PICTURES_FOLDER { get { return Application.persistentDataPath + "/ActivityPictures"; } }
    //打开时是否重建活动列表
    public static bool NeedRefreshData = false;
    //本次登录是否还会自动弹出签到
    public static bool ShowSignAuto = true;
    //打开时先显示签到页
    public static bool ShowSignFirst = false;
    //签到礼包对应的天数
    private static readonly int[] GIFT_DAYS = { 3, 5, 7 };

    public GameObject closeBtn;
    public GameObject activityTab;
    public GameObject signTab;
    public GameObject activityView;
    public GameObject signView;
    public UIGrid grid;
    public UILabel signDays;
    public GameObject signBtn;
    //3、5、7天礼包按钮
    public List<GameObject> giftBtns = new List<GameObject>();

    /// <summary>
    /// Holds the clones made by AddItem. While it is empty, OnEnable rebuilds the activity list.
    /// </summary>
    private List<GameObject> items = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = OnClik;
        UIEventListener.Get(activityTab).onClick = OnClik;
        UIEventListener.Get(signTab).onClick = OnClik;
        UIEventListener.Get(signBtn).onClick = OnClik;
        for (int i = 0; i < giftBtns.Count; i++)
        {
            UIEventListener.Get(giftBtns[i]).onClick = OnClik;
        }
    }

    void OnEnable()
    {
        if (ShowSignFirst)
        {
            ShowSignFirst = false;
            // Clearing ShowSignFirst makes the next opening show the activity page again unless
            // the flag is set anew. ShowSignAuto is cleared here as well.
            ShowSignAuto = false;
            ShowView(false);
        }
        else
        {
            ShowView(true);
        }
        // The rows survive hiding, so the list is rebuilt only when NeedRefreshData is set or
        // nothing has been built yet.
        if (NeedRefreshData || items.Count == 0)
        {
            NeedRefreshData = false;
            GetServerTimeAndIniActivity();
        }
        RefreshSign();
    }

    private void ShowView(bool activity)
    {
        activityView.SetActive(activity);
        signView.SetActive(!activity);
    }

    /// <summary>
    /// 重建活动列表：生存挑战、七日活动，再加未结束的服务器活动
    /// </summary>
    public void GetServerTimeAndIniActivity()
    {
        for (int i = 0; i < items.Count; i++)
        {
            Destroy(items[i]);
        }
        items.Clear();
        // The RewardItems prefab must already be loaded into the UI manager's map, since every row
        // is a clone of it.
        GameObject org = UI_2DManagerCs.SP.uiMap[RewardItems.NAME].obj as GameObject;
        // Fixed rows come first: type 1 always, and type 2 only while
        // SevenDayManager.SP.HasActivity is not -1. Server activities follow in cache order, and
        // any whose time left is zero or negative is skipped.
        AddItem(org).SetFixedType(1);
        if (SevenDayManager.SP.HasActivity != -1)
        {
            AddItem(org).SetFixedType(2);
        }
        foreach (ActiveConfig config in CacheManager.SP.ActivityVo_Cache)
        {
            if (config.LeftTime.TotalSeconds > 0)
            {
                AddItem(org).SetActiveConfigInfo(config);
            }
        }
        grid.Reposition();
    }

    private RewardItems AddItem(GameObject org)
    {
        GameObject obj = (GameObject)Instantiate(org);
        // The index is padded to three digits so names compare in creation order as strings. The
        // tenth row is ...009 and sorts before the eleventh, ...010, whereas unpadded names would
        // put "10" before "9".
        obj.name = RewardItems.NAME + items.Count.ToString().PadLeft(3, '0');
        obj.transform.parent = grid.transform;
        // Assigning a new parent keeps the world scale, so the local scale is set back to one.
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);
        items.Add(obj);
        return obj.GetComponent<RewardItems>();
    }

    private void RefreshSign()
    {
        UserVo user = CacheManager.SP.userVo;
        signDays.text = user.SignTime.ToString();
        // A non-zero IsSign enables the sign-in button, and Signin_Succeed sets it to 0.
        SetBtnState(signBtn, user.IsSign != 0);
        int[] got = { user.Reward0, user.Reward1, user.Reward2 };
        for (int i = 0; i < giftBtns.Count && i < GIFT_DAYS.Length; i++)
        {
            // A gift button is enabled when its reward flag is 0 and the sign-in count has reached
            // its day. With SignTime 5 and Reward0 already 1, the 3-day button is off, the 5-day
            // button is on and the 7-day button is off.
            SetBtnState(giftBtns[i], got[i] == 0 && user.SignTime >= GIFT_DAYS[i]);
        }
    }

    private void SetBtnState(GameObject btn, bool en)
    {
        btn.GetComponent<UIButton>().isEnabled = en;
    }

    private void OnClik(GameObject obj)
    {
        if (obj == closeBtn)
        {
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
        }
        else if (obj == activityTab)
        {
            ShowView(true);
        }
        else if (obj == signTab)
        {
            ShowView(false);
        }
        else if (obj == signBtn)
        {
            // Passing -1 leaves daytype out of the request.
            Send("BehaviorAction.signin", -1);
        }
        else
        {
            int i = giftBtns.IndexOf(obj);
            if (i >= 0)
            {
                // The button's index picks the day, so the second gift button sends 5.
                Send("BehaviorAction.downsigningift", GIFT_DAYS[i]);
            }
        }
    }

    private void Send(string cmd, int daytype)
    {
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("ucode");
        writer.Write(CacheManager.SP.userVo.ucode);
        if (daytype > 0)
        {
            writer.WritePropertyName("daytype");
            // daytype is written as a JSON string, for example "5".
            writer.Write(daytype + "");
        }
        writer.WriteObjectEnd();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, cmd, sb.ToString(), true, false, string.Empty);
    }

    /// <summary>
    /// 签到成功，signTime为累计签到天数
    /// </summary>
    public void Signin_Succeed(int signTime)
    {
        CacheManager.SP.userVo.SignTime = signTime;
        CacheManager.SP.userVo.IsSign = 0;
        RefreshSign();
        HttpSendManager.SP.getRoleExp();
    }

    /// <summary>
    /// 签到礼包领取成功，daytype为3、5或7
    /// </summary>
    public void Downsigningift_Succeed(int daytype)
    {
        // A daytype other than 3, 5 or 7 marks no reward but still redraws the buttons.
        if (daytype == 3)
        {
            CacheManager.SP.userVo.Reward0 = 1;
        }
        else if (daytype == 5)
        {
            CacheManager.SP.userVo.Reward1 = 1;
        }
        else if (daytype == 7)
        {
            CacheManager.SP.userVo.Reward2 = 1;
        }
        RefreshSign();
        HttpSendManager.SP.getRoleExp();
    }
}

/*
 * The login screen script wires three buttons to one handler. The play button's collider is turned
 * on only when a RegionCode has been saved. The server label is language entry 10000 followed by
 * the URL-unescaped RegionName. Play logs in with the saved name and password when both exist, and
 * otherwise with the device number.
 */
using UnityEngine;

/// <summary>
/// 登陆界面（预设 Login_UI）：服务器名、开始游戏、选服、账号
/// </summary>
public class LoginCs : UIBaiscCs
{
    public static string NAME = "Login_UI";

    /// <summary>
    /// 开始游戏（ActionBottomRight/BtnPlaye），选定服务器后才打开碰撞
    /// </summary>
    public GameObject PlayeBtn;
    /// <summary>
    /// 选服按钮
    /// </summary>
    public GameObject BtnServer;
    /// <summary>
    /// 账号按钮（登陆/注册/试玩）
    /// </summary>
    public GameObject BtnAccount;
    /// <summary>
    /// 当前服务器名称
    /// </summary>
    public UILabel ServerAddress;

    void Start()
    {
        UIEventListener.Get(PlayeBtn).onClick = OnClickBtn;
        UIEventListener.Get(BtnServer).onClick = OnClickBtn;
        UIEventListener.Get(BtnAccount).onClick = OnClickBtn;
    }

    void OnEnable()
    {
        // The buttons are shown and the server state refreshed every time the UI is enabled.
        ShowSubButton(true);
        ShowServer();
    }

    /// <summary>
    /// 语言表加载后才显示（GameAppCs.OnGetVersion），此时刷新服务器名
    /// </summary>
    public override void Show()
    {
        base.Show();
        ShowServer();
    }

    /// <summary>
    /// 显示已选服务器；没有服务器时不能开始游戏
    /// </summary>
    private void ShowServer()
    {
        bool hasServer = PlayerPrefs.HasKey("RegionCode");
        // Turning off the collider blocks clicks while the button stays visible.
        PlayeBtn.GetComponent<BoxCollider>().enabled = hasServer;
        if (hasServer)
        {
            // A missing language entry gives an empty title instead of throwing.
            string title = CacheManager.languageConfigMap.ContainsKey("10000") ? CacheManager.languageConfigMap["10000"].Desc : string.Empty;
            ServerAddress.text = title + ": " + WWW.UnEscapeURL(PlayerPrefs.GetString("RegionName"));
        }
    }

    /// <summary>
    /// 显示/隐藏登陆界面上的按钮（进入游戏后隐藏）
    /// </summary>
    public void ShowSubButton(bool show)
    {
        PlayeBtn.SetActive(show);
        BtnServer.SetActive(show);
        BtnAccount.SetActive(show);
    }

    private void OnClickBtn(GameObject obj)
    {
        if (obj == PlayeBtn)
        {
            // 有注册账号用账号登陆，否则用设备号快速登陆
            if (PlayerPrefs.HasKey("PlayerUName") && PlayerPrefs.HasKey("PlayerPwd"))
            {
                HttpSendManager.SP.UserLogin(PlayerPrefs.GetString("PlayerUName"), PlayerPrefs.GetString("PlayerPwd"));
            }
            else
            {
                HttpSendManager.SP.QuickUserLogin(GameAppCs.SP.deviceNumber);
            }
        }
        else if (obj == BtnServer)
        {
            // 选服界面先打开（其Start在列表到达前运行），收到列表后建表
            UI_2DManagerCs.SP.ShowUIByName(LoginServer.NAME);
            UI_2DManagerCs.SP.mainLoginServer.needOpen = true;
            UI_2DManagerCs.SP.mainLoginServer.GetServerList();
        }
        else if (obj == BtnAccount)
        {
            // The account button only opens the account UI; no request is sent from here.
            UI_2DManagerCs.SP.ShowUIByName(Login_Desc_UI.NAME);
        }
    }
}

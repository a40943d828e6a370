/*
 * Front panel of the login flow, with five buttons and a helper that logs in automatically. Close
 * hides all windows. Con, ToLogin and ToRegister open Login_RegOrLogin_UI and set its sub-views
 * with two showSub calls. NoRegister sends a quick login keyed by device number. tryToGame sends
 * an account login from the newest stored credentials, or a quick login when there are none. Both
 * requests go to registerHttpServicePath as small JSON objects built with LitJson.
 */
using UnityEngine;

public class Login_Desc_UI : UIBaiscCs
{
    private static Login_Desc_UI desc_ui;
    public UIButton Close_Btn;
    public UIButton Con_Btn;
    public UIButton NoRegister_Btn;
    public UIButton ToLogin_Btn;
    public UIButton ToRegister_Btn;

    public static string NAME = "Login_Desc_UI";
    public static Login_Desc_UI SP
    {
        get
        {
            return desc_ui;
        }
    }

    void Start()
    {
        UIEventListener listener = UIEventListener.Get(Close_Btn.gameObject);
        listener.onClick = OnClickSelectCard;
        listener = UIEventListener.Get(Con_Btn.gameObject);
        listener.onClick = OnClickSelectCard;
        listener = UIEventListener.Get(NoRegister_Btn.gameObject);
        listener.onClick = OnClickSelectCard;
        listener = UIEventListener.Get(ToLogin_Btn.gameObject);
        listener.onClick = OnClickSelectCard;
        listener = UIEventListener.Get(ToRegister_Btn.gameObject);
        listener.onClick = OnClickSelectCard;
    }

    private void OnClickSelectCard(GameObject obj)
    {
        // Disabling the button first makes it ignore further clicks; nothing in this class turns
        // it back on.
        if (Close_Btn.gameObject == obj)
        {
            Close_Btn.isEnabled = false;
            Debug.Log("关闭Desc面板");
            UI_2DManagerCs.SP.HideAllUIWindows(true);
        }
        else if (Con_Btn.gameObject == obj)
        {
            // Con and ToLogin make identical calls that end on showSub(true, true). ToRegister
            // swaps the first arguments and ends on showSub(false, true).
            Debug.Log("打开RegOrLogin面板");
            UI_2DManagerCs.SP.HideAllUIWindows(true);
            UI_2DManagerCs.SP.ShowUIByName("Login_RegOrLogin_UI");
            UI_2DManagerCs.SP.loadLoginRegOrLoginUI.showSub(false, false);
            UI_2DManagerCs.SP.loadLoginRegOrLoginUI.showSub(true, true);
        }
        else if (NoRegister_Btn.gameObject == obj)
        {
            Debug.Log("快速试玩");
            QuickLoginToGame();
        }
        else if (ToLogin_Btn.gameObject == obj)
        {
            Debug.Log("登录");
            UI_2DManagerCs.SP.HideAllUIWindows(true);
            UI_2DManagerCs.SP.ShowUIByName(Login_RegOrLogin_UI.NAME);
            UI_2DManagerCs.SP.loadLoginRegOrLoginUI.showSub(false, false);
            UI_2DManagerCs.SP.loadLoginRegOrLoginUI.showSub(true, true);
        }
        else if (ToRegister_Btn.gameObject == obj)
        {
            Debug.Log("注册");
            UI_2DManagerCs.SP.HideAllUIWindows(true);
            UI_2DManagerCs.SP.ShowUIByName(Login_RegOrLogin_UI.NAME);
            UI_2DManagerCs.SP.loadLoginRegOrLoginUI.showSub(true, false);
            UI_2DManagerCs.SP.loadLoginRegOrLoginUI.showSub(false, true);
        }
    }

    /// <summary>
    /// The array needs at least three entries: [0] is sent as rname, [1] as password, and [2] is a
    /// flag. Only the flag "1" uses the account login; a null array or any other flag falls back to
    /// quick login.
    /// </summary>
    public void tryToGame()
    {
        string[] u_p = CacheManager.SP.localData.GetNewestUcodeAndPsd();
        if (u_p == null)
        {
            QuickLoginToGame();
        }
        else
        {
            if (u_p[2] == "1")
            {
                RegLogin(u_p);
            }
            else
            {
                QuickLoginToGame();
            }
        }
    }

    /// <summary>
    /// JsonWriter builds {"rname": strs[0], "password": strs[1]} and escapes the string values. The
    /// body is sent to DRegisterAction.login with the same flags as the quick login.
    /// </summary>
    public void RegLogin(string[] strs)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        LitJson.JsonWriter writer = new LitJson.JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("rname");
        writer.Write(strs[0]);
        writer.WritePropertyName("password");
        writer.Write(strs[1]);
        writer.WriteObjectEnd();
        string jsonData = sb.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "DRegisterAction.login", jsonData, true, false, "");
    }

    /// <summary>
    /// Has the same request shape as RegLogin, but the body holds only phyid, set to
    /// GameAppCs.SP.deviceNumber.
    /// </summary>
    public void QuickLoginToGame()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        LitJson.JsonWriter writer = new LitJson.JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("phyid");
        writer.Write(GameAppCs.SP.deviceNumber);
        writer.WriteObjectEnd();
        string jsonData = sb.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "DRegisterAction.quickLogin", jsonData, true, false, "");
    }

    void Update()
    {
    }
}

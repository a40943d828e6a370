/*
 * Drives the account panel of the login screen: every button routes to one click dispatcher, which
 * switches between the login and register subpanels or starts a login or registration. Input is
 * checked against regular expressions, the password is MD5-hashed, and the request goes out
 * through HttpSendManager. Server replies come back through OnRegist, OnUserLogin, OnCheckUcode
 * and OnLoginGame, which form a chain: the user id is stored, then either an authorization check
 * or the game login request is sent, then either role creation opens or the world scene loads.
 * Once in the game, locally stored recharge records for the current user are resent.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using LitJson;
using System.Text.RegularExpressions;

public class Login_RegOrLogin_UI : UIBaiscCs {
	public static string NAME = "Login_RegOrLogin_UI";

	private static Login_RegOrLogin_UI login_ui;
	public static Login_RegOrLogin_UI SP {
		get { return login_ui; }
	}
	/// <summary>
	/// Roots of the two subpanels toggled by showSub; if either is null, showSub leaves that panel
	/// alone.
	/// </summary>
	public GameObject login, register;

	// 关闭按钮
	public GameObject Close_Btn;
	//立即注册
	public GameObject StartRegBtn;
	//立即登录
	public GameObject StartLoginBtn;
	//登陆按钮
	public GameObject Select_Login_Btn;
	//立即注册
	public GameObject Select_Reg_Btn;
	//找回密码
	public GameObject findpasswd;
	//招入客服
	public GameObject customservices;
	/// <summary>
	/// Awake sets the length limits of these inputs to match the caps in the validation patterns.
	/// </summary>
	public UIInput login_name_input;
	public UIInput login_passwd_input;
	public UIInput reg_name_input;
	public UIInput reg_passwd_input;
	public UIInput reg_passwd_input1;
    public UIInput reg_email_input;

	[HideInInspector]
	public string url;
	public UILabel loginTitle;			//标题
	public UILabel loginLabAccount;		//账 号
	public UILabel loginLabPassword;	//密 码
	public UILabel loginSelect_Reg_Btn;	//立即注册
	public UILabel loginFindPasswd;		//账号注册
	public UILabel registerTitle;		//账号注册标题
	public UILabel registerNote;		//账号注册提示
	public UILabel registerIptAccount;	//填写账号
	public UILabel registerIptPassword;	//填写密码
	public UILabel registerIptRePassword;//再次填写密码
	public UILabel registerIptMail;		//填写邮箱
	public UILabel registerRegister_Btn;	//确定注册

	//规则：字母、数字和下划线
	private Regex _userAccountRex;
	private Regex _userPasswordRex;
    private Regex _userMailRex;

	/// <summary>
	/// The account pattern uses two lookaheads to reject a leading or trailing underscore, so
	/// "ab_c" passes while "_abc" and "abc_" fail. The password pattern allows only letters and
	/// digits, 1 to 30 characters.
	/// </summary>
	void Awake() {

        //规则：字母、数字和下划线
        _userAccountRex = new Regex("^(?!_)(?!.*?_$)[a-zA-Z0-9_]{1,30}$");

        //规则：字母和数字
        _userPasswordRex = new Regex("^[a-zA-Z0-9]{1,30}$");

        //规则：邮箱格式验证，邮箱地址由用户名和邮箱服务器组成，用户名必须出现在 @ 符号之前，服务器出现在 @ 之后，点号(.)之前；
        _userMailRex = new Regex(@"^[a-zA-Z0-9_.-]+@[a-zA-Z0-9_-]+([.][a-zA-Z0-9_-]+)+$");

        // The limit of 30 equals the {1,30} cap in the patterns, so typed text cannot overrun it;
        // the mail field gets 100, the same number CheckRegMail puts into its error message.
        login_name_input.characterLimit = 30;
        login_passwd_input.characterLimit = 30;
        reg_name_input.characterLimit = 30;
        reg_passwd_input.characterLimit = 30;
        reg_passwd_input1.characterLimit = 30;
        reg_email_input.characterLimit = 100;
    }

	// Use this for initialization
	void Start () {

		// Every button uses one handler, and OnClickSelectCard tells the senders apart by
		// comparing the clicked object with each field.
		UIEventListener lstener = UIEventListener.Get(Close_Btn.gameObject);
		lstener.onClick = OnClickSelectCard;

		lstener = UIEventListener.Get(Select_Login_Btn.gameObject);
		lstener.onClick = OnClickSelectCard;

		lstener = UIEventListener.Get(Select_Reg_Btn.gameObject);
		lstener.onClick = OnClickSelectCard;

		lstener = UIEventListener.Get(StartRegBtn.gameObject);
		lstener.onClick = OnClickSelectCard;

		lstener = UIEventListener.Get(StartLoginBtn.gameObject);
		lstener.onClick = OnClickSelectCard;

		//找回密码
		lstener = UIEventListener.Get(findpasswd.gameObject);
		lstener.onClick = OnClickSelectCard;

		//招入客服
		lstener = UIEventListener.Get(customservices.gameObject);
		lstener.onClick = OnClickSelectCard;

        #region 找回密码
        UIEventListener.Get(findpasswd).onClick = OnClickSelectCard;
        // url stays null until this coroutine finishes reading the file.
        StartCoroutine(LoadText());
        #endregion

    }
    /// <summary>
    /// Runs on every activation, so labels pick up the current locale each time the panel is shown.
    /// Each lookup joins the locale prefix str to a numeric id, so the map must hold every prefixed
    /// key.
    /// </summary>
    public void OnEnable()
    {
        string str = GameAppCs.SP.GetLocalizeStr();
        if (CacheManager.languageConfigMap.ContainsKey("10020"))
        {
            loginTitle.text = CacheManager.languageConfigMap[str + "10020"].Desc;                 //标题
            loginLabAccount.text = CacheManager.languageConfigMap[str + "10021"].Desc;        //账 号
            loginLabPassword.text = CacheManager.languageConfigMap[str + "10022"].Desc;   //密 码
            loginFindPasswd.text = CacheManager.languageConfigMap[str + "10023"].Desc;             //账号注册
            loginSelect_Reg_Btn.text = CacheManager.languageConfigMap[str + "10024"].Desc;    //立即注册
            registerTitle.text = CacheManager.languageConfigMap[str + "10030"].Desc;   //账号注册
            registerNote.text = CacheManager.languageConfigMap[str + "10031"].Desc;  //账户信息(*为必填项)
            registerIptAccount.text = CacheManager.languageConfigMap[str + "10021"].Desc;   //账 号
            registerIptPassword.text = CacheManager.languageConfigMap[str + "10033"].Desc;    //登陆密码
            registerIptRePassword.text = CacheManager.languageConfigMap[str + "10034"].Desc;   //重复密码
            registerIptMail.text = CacheManager.languageConfigMap[str + "10035"].Desc;    //邮箱地址
            registerRegister_Btn.text = CacheManager.languageConfigMap[str + "10036"].Desc;   //确定
        }
    }

    /// <summary>
    /// logins chooses the panel (true for login, false for register), and bShow sets whether it is
    /// active.
    /// </summary>
    public void showSub(bool logins, bool bShow)
    {
        if (logins)
        {
            if (login != null)
            {
                login.SetActive(bShow);
            }
        }
        else
        {
            if (register != null)
            {
                register.SetActive(bShow);
            }
        }
    }

	void OnClickSelectCard(GameObject obj) {
		if(Close_Btn.gameObject == obj) {
			Debug.Log("关闭Login_RegOrLogin按钮");
			UI_2DManagerCs.SP.HideAllUIWindows();
			return;
		} else if(Select_Login_Btn.gameObject == obj) {
            Debug.Log("打开Login面板");
			// The other panel is hidden first, so only one subpanel is visible at a time.
			showSub(false, false);
			showSub(true, true);
			return;
		} else if(Select_Reg_Btn.gameObject == obj) {
            Debug.Log("打开Reg面板");
			showSub(true, false);
			showSub(false, true);
			return;
		} else if(StartRegBtn.gameObject == obj) {
			Debug.Log("开始注册");
			// The bool results of RegProc and LoginProc are not used here; each one shows its own
			// message on failure.
			RegProc();
		} else if(StartLoginBtn.gameObject == obj) {
			Debug.Log("开始登录");
			LoginProc();
		} else if(findpasswd.gameObject == obj) {
			UnityEngine.Debug.Log(url);
			Application.OpenURL("http://www.google.com/");
		}
	}
    /// <summary>
    /// Builds the file path from LoadManager.localAppSourcePathURL, waits for the WWW request to
    /// complete, then keeps the returned text in url.
    /// </summary>
    IEnumerator LoadText()
    {
        Debug.Log(LoadManager.localAppSourcePathURL + "2d/FindPasswordURL.txt" );
        WWW tempMyWWW = new WWW(LoadManager.localAppSourcePathURL + "2d/FindPasswordURL.txt");
        yield return tempMyWWW;
        url = tempMyWWW.text;
        Debug.Log(url);
    }
    // 检查登陆账户和密码
    public bool CheckLogin() {
        // The result is inverted: true means the input is rejected and a message has already been
        // shown. Empty fields give text 15278, and a pattern mismatch gives 15275 filled with the
        // 30-character cap.
        string str = GameAppCs.SP.GetLocalizeStr();
        if ((login_name_input == null) || (login_name_input.value == null) || (login_name_input.value == string.Empty) ||
            (login_passwd_input == null) || (login_passwd_input.value == null) || (login_passwd_input.value == string.Empty)) {
            UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[str + "15278"].Desc, true);
            return true;
        }
        bool isMatch = _userAccountRex.IsMatch(login_name_input.value) && _userPasswordRex.IsMatch(login_passwd_input.value);
        if (!isMatch)
        {
            UI_2DManagerCs.SP.MsgBox(string.Format(CacheManager.languageConfigMap[str + "15275"].Desc, 30), true);
        }
        return !isMatch;
    }

    // 检查注册账户和密码
    public bool CheckRegInfo()
    {
        string str = GameAppCs.SP.GetLocalizeStr();
        // Empty or null values never reach this point, because RegProc screens them before it
        // calls this method.
        bool isMatch = _userAccountRex.IsMatch(reg_name_input.value) && _userPasswordRex.IsMatch(reg_passwd_input.value);
        if(!isMatch)
        {
            UI_2DManagerCs.SP.MsgBox(string.Format(CacheManager.languageConfigMap[str + "15275"].Desc, 30), true);
        }
        return !isMatch;
    }
    // 检查注册邮箱
    public bool CheckRegMail()
    {
        string str = GameAppCs.SP.GetLocalizeStr();
        //邮箱格式验证，邮箱地址由用户名和邮箱服务器组成，用户名必须出现在 @ 符号之前，服务器出现在 @ 之后，点号(.)之前；
        bool isMatch = _userMailRex.IsMatch(reg_email_input.value);
        if (!isMatch)
        {
            UI_2DManagerCs.SP.MsgBox(string.Format(CacheManager.languageConfigMap[str + "15276"].Desc, 100), true);
        }
        return !isMatch;
    }

    // 用于密码的Md5转换的函数
    public string MD5Password(string _password) {
        // Create a new instance of the MD5CryptoServiceProvider object.  
        System.Security.Cryptography.MD5 md5Hasher = System.Security.Cryptography.MD5.Create();
        // Convert the input string to a byte array and compute the hash.  
        byte[] data = md5Hasher.ComputeHash(System.Text.Encoding.ASCII.GetBytes(_password));
        // Create a new Stringbuilder to collect the bytes  
        // and create a string.  
        System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();
        // Loop through each byte of the hashed data  
        // and format each one as a hexadecimal string.  
        for (int i = 0; i < data.Length; i++) {
            // "X2" writes each byte as two uppercase hex digits, so the 16-byte digest becomes a
            // 32-character string.
            sBuilder.Append(data[i].ToString("X2"));
        }
        // Return the MD5 hash string.  
        return sBuilder.ToString();
    }

    /// <summary>
    /// Posts {"userId", "areaId", "language"} to RoleAction.loginGame. userVo.id must already be
    /// set by OnRegist or OnUserLogin.
    /// </summary>
    public void LoginGame()
    {
        //LOGIN
        StringBuilder builders = new StringBuilder();
        JsonWriter writers = new JsonWriter(builders);
        writers.WriteObjectStart();
        writers.WritePropertyName("userId");
        writers.Write(CacheManager.SP.userVo.id);
        writers.WritePropertyName("areaId");
        writers.Write(GameAppCs.SP.myServer.code);
        writers.WritePropertyName("language");
        writers.Write(FontManager.SP.nowLanguageType.ToString());
        writers.WriteObjectEnd();
        string postData = builders.ToString();
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "RoleAction.loginGame", postData, true, false);
        //LOGIN
    }

    // 点登陆
    bool LoginProc() {
        // Stops at the first failed check; CheckLogin has already told the user why.
        if (CheckLogin()) {
            return false;
        }

        Debug.Log("账号密码登陆游戏");
        string passwd = MD5Password(login_passwd_input.value);

        // The name and the hashed password, not the raw text, are saved to PlayerPrefs before the
        // request goes out.
        PlayerPrefs.SetString("PlayerUName", login_name_input.value);
        PlayerPrefs.SetString("PlayerPwd", passwd);
        HttpSendManager.SP.UserLogin(login_name_input.value, passwd);
        return true;
    }

    // 点注册
    bool RegProc() {
        // The checks run in order, and the first failure shows its message: an empty field (15279
        // for mail, 15278 for the rest), mismatched passwords (15280), then the pattern checks.
        // The request is sent and true returned only when every check passes.
        string str = GameAppCs.SP.GetLocalizeStr();
        if ((reg_name_input == null) || (reg_name_input.value == null) || (reg_name_input.value == string.Empty)) {
            UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[str + "15278"].Desc, true);
        }
        else if ((reg_passwd_input == null) || (reg_passwd_input.value == null) || (reg_passwd_input.value == string.Empty)) {
            UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[str + "15278"].Desc, true);
        }
        else if ((reg_passwd_input1 == null) || (reg_passwd_input1.value == null) || (reg_passwd_input1.value == string.Empty)) {
            UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[str + "15278"].Desc, true);
        }
        else if ((reg_email_input == null) || (reg_email_input.value == null) || (reg_email_input.value == string.Empty)) {
            UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[str + "15279"].Desc, true);
        }
        else if (reg_passwd_input.value != reg_passwd_input1.value) {
            UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[str + "15280"].Desc, true);
        }
        else if (CheckRegInfo()) {

            // CheckRegInfo has already shown the user-facing message, so this log is the only
            // extra step.
            Debug.Log("dev:账号密码输入有误");

        }

        else if (CheckRegMail()) {
            Debug.Log("dev:邮箱格式输入有误或存在非法字符");
        }
        else {
            // Both password fields hold the same value here, so hashing either one gives the same
            // digest.
            string passwd = MD5Password(reg_passwd_input.value);

            PlayerPrefs.SetString("PlayerUName", reg_name_input.value);
            PlayerPrefs.SetString("PlayerPwd", passwd);

            HttpSendManager.SP.Regist(reg_name_input.value, passwd, reg_email_input.value, GameAppCs.SP.deviceNumber);
            return true;
        }
        return false;
    }

    // 账户注册成功
    public void OnRegist(JsonData data) {
        // On success, "result" holds the new user id, and a fresh account goes straight to role
        // creation.
        CacheManager.SP.userVo.id = data["result"].ToString(); 
        UI_2DManagerCs.SP.HideAllUIWindows();
        UI_2DManagerCs.SP.ShowUIByName(Create_Role_UI.NAME);
        UI_2DManagerCs.SP.loginCs.Hide();
    }

    // 帐户登陆包响应
    public void OnUserLogin(JsonData data) {
        // When ForceLogin is set, the authorization check is skipped and the game login request
        // goes out at once.
        CacheManager.SP.userVo.id = data["result"].ToString();  

        if (GameAppCs.SP.ForceLogin) {
            LoginGame();
        }
        else {
            // 请求鉴权
            HttpSendManager.SP.SendCheckUcode();
        }
    }

    // 鉴权响应 
    public void OnCheckUcode(JsonData data) {

        // The reply is read as a role count, and int.Parse throws if it is not an integer. Zero
        // opens role creation, and any other value continues to LoginGame.
        int roles = int.Parse(data.ToString());

		if(roles == 0) { // 没有找到角色
			UI_2DManagerCs.SP.HideAllUIWindows();
			UI_2DManagerCs.SP.ShowUIByName(Create_Role_UI.NAME);
			UI_2DManagerCs.SP.loginCs.Hide();
		}
        else {
            LoginGame();
        }
    }

    //登陆游戏
	public void OnLoginGame() {

		// Closes the login UI before starting the world scene, resource loading and the progress
		// bar, and recharge verification runs last.
		UI_2DManagerCs.SP.HideAllUIWindows();
		UI_2DManagerCs.SP.loginCs.ShowSubButton(false);
		Hide();
		// load world progress now
		UI_2DManagerCs.SP.AddProgressLoad(MainCs.NAME,0,null);
		GameAppCs.SP.NextScene(SceneManager.WORLD_SCENE);
		LoadManager.SP.LoadSource();
		UI_2DManagerCs.SP.loadLoginProgress.StartLoad(true,2);

		VerifyRecharge();
	}

	void VerifyRecharge(){

		// Each record id maps to a field array. Field 0 is compared with the current ucode, so
		// records of other users are logged but not resent.
		string[] records = LocalDataManager.GetAllRechargeRecord();
		string logs = string.Empty;

		if(records != null && records.Length > 0){
			for(int i=0;i<records.Length;i++){
				string[] records2 = LocalDataManager.GetRechargeRecord(records[i]);
				if(records2 != null){
                    // Every record is added to logs inside 【】 brackets, so a single debug line
                    // lists all pending records.
                    logs = logs + "【" + string.Join(",", records2) + "】";
					if(records2[0] == CacheManager.SP.userVo.ucode){

						// The first argument joins the record id and field 4 with a comma. Field 3
						// goes through Convert.ToInt32, which throws if it is not numeric, and
						// fields 2 to 7 are passed on.
						HttpSendManager.SP.SendAndroidShoping(records[i]+","+records2[4],records2[2],System.Convert.ToInt32(records2[3]),records2[4],records2[5],records2[6],records2[7]);
					}
				}
			}
		}
        Debug.Log("【全部未验证单据】" + logs);
	}
}

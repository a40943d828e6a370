/*
 * Registers (binds) a user account from a Unity UI form. A click on the bind object validates the
 * fields, hashes the password with MD5, and posts JSON to the server's bind endpoint: device id,
 * login name, the hashed password twice, platform and mail. Validation stops at the first failing
 * check and shows a message box. Each click also writes the entered name and hashed password to
 * cacheMem.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using UnityEngine;
using LitJson;

public class UserReg : MonoBehaviour {
	public GameObject bind;
	public UIInput account;
	public UIInput pwd;
	public UIInput pwdConfirm;
	public UIInput email;
	// Use this for initialization
	void Start () {
		// The click handler is attached once here; without this call the bind object does nothing
		// when clicked.
		setLisen();
	}

	void setLisen(){
		UIEventListener.Get(bind).onClick=Onclk;
	}
	public void SendBindUser(string username,string pwd,string confirm,string mail){
		// Any platform other than the iPhone player, including the editor, is reported as ANDROID.
		string deviceType="ANDROID";
		
		if(Application.platform==RuntimePlatform.IPhonePlayer){
			deviceType="IOS";
		}
		string loaclstr=GameAppCs.SP.GetLocalizeStr();
        string jasonString;

        StringBuilder jasonstr = new StringBuilder();
        JsonWriter jWriter = new JsonWriter(jasonstr);

        // The same hashed value is written into both password and passwordconfirm, so the server
        // never sees the raw confirm field.
        jWriter.WriteObjectStart();

        jWriter.WritePropertyName("phyId");
        jWriter.Write(SystemInfo.deviceUniqueIdentifier);

        jWriter.WritePropertyName("loginName");
        jWriter.Write(username);

        jWriter.WritePropertyName("password");
        jWriter.Write(pwd);

        jWriter.WritePropertyName("passwordconfirm");
        jWriter.Write(confirm);
        
        jWriter.WritePropertyName("platform");
        jWriter.Write(deviceType);

        jWriter.WritePropertyName("mail");
        jWriter.Write(mail);

        jWriter.WriteObjectEnd();

        jasonString = jasonstr.ToString();

        string pwdwrong = CacheManager.languageConfigMap[loaclstr + "5413"].Desc;
        GameAppCs.SP.SendHttpMsg(GameAppCs.SP.serverBeginPath + "/login/user/bind", "DRegisterAction.bindRegister", jasonString, true, false, string.Empty);
	}

	void Onclk(GameObject obj){
        // Hashing happens before validation, so the value stored in cacheMem below is the same
        // hash that gets sent.
        string Md5Pwd = MD5Password(pwd.value);
        if (RegProc())
        {
            SendBindUser(account.value, Md5Pwd, Md5Pwd, email.value);
        }
        // These assignments run whether or not RegProc passed.
        cacheMem.uname = account.value;
        cacheMem.pwd = Md5Pwd;
	}

    /// <summary>
    /// Returns true only when every check passes. The checks run in order: blank fields, password
    /// mismatch, character rules, then mail format, and only the first failure reports.
    /// </summary>
    bool RegProc()
    {
        string loaclstr = GameAppCs.SP.GetLocalizeStr();
        if (account == null || account.value == null || account.value == string.Empty)
        {
            UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[loaclstr + "15278"].Desc, false, false);
        }
        else if (pwd == null || pwd.value == null || pwd.value == string.Empty)
        {
            UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[loaclstr + "15278"].Desc, false, false);
        }
        else if (pwdConfirm == null || pwdConfirm.value == null || pwdConfirm.value == string.Empty)
        {
            UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[loaclstr + "15278"].Desc, false, false);
        }
        else if (email == null || email.value == null || email.value == string.Empty)
        {
            UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[loaclstr + "15279"].Desc, false, false);
        }
        else if (pwd.value != pwdConfirm.value)
        {
            UI_2DManagerCs.SP.MsgBox(CacheManager.languageConfigMap[loaclstr + "15280"].Desc, false, false);
        }
        else if (CheckRegInfo())
        {
            Debug.Log("lkf:账号密码输入有误");
        }
        else if (CheckRegMail())
        {
            Debug.Log("lkf:邮箱格式输入有误或存在非法字符");
        }
        else
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true when the input is invalid. Each of the three values must be letters, digits or
    /// underscores and may not start or end with an underscore: "a_b" passes, while "_ab" and "ab_"
    /// fail.
    /// </summary>
    public bool CheckRegInfo()
    {
        Regex exp = new Regex("^(?!_)(?!.*?_$)[a-zA-Z0-9_]+$");
        bool isRightStr = exp.IsMatch(account.value) && exp.IsMatch(pwd.value) && exp.IsMatch(pwdConfirm.value);
        if (!isRightStr)
        {
            UI_2DManagerCs.SP.MsgBox("账号密码输入了非法字符", false, false);
        }
        return !isRightStr;
    }

    public bool CheckRegMail()
    {
        Regex exp = new Regex("^[a-zA-Z0-9_-]+([.][a-zA-Z0-9_-]+)*@[a-zA-Z0-9_-]+([.][a-zA-Z0-9_-]+)+$");
        bool isRightMail = exp.IsMatch(email.value);
        if (!isRightMail)
        {
            UI_2DManagerCs.SP.MsgBox("邮箱地址格式输入有误", false, false);
        }
        return !isRightMail;
    }

    /// <summary>
    /// Produces 32 uppercase hex characters, two per byte of the 16-byte digest. ASCII encoding
    /// turns any non-ASCII character into '?' before hashing.
    /// </summary>
    public string MD5Password(string _password)
    {
        MD5 md5Hash = MD5.Create();

        // Convert the input string to a byte array and compute the hash. 
        byte[] data = md5Hash.ComputeHash(Encoding.ASCII.GetBytes(_password));

        StringBuilder sBuilder = new StringBuilder();

        //循环遍历哈希数据的每一个字节并格式化为十六进制字符串。
        for (int i = 0; i < data.Length; ++ i)
        {
            sBuilder.Append(data[i].ToString("X2"));
        }

        return sBuilder.ToString();
    }
	// Update is called once per frame
	void Update () {
	
	}
}

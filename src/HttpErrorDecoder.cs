/*
 * Turns a server error code, received as JsonData, into client reactions. ErrorProc and error both
 * take the code's string form and run a few code-specific side effects, such as logging or
 * clearing the local bind flag for 2011. Each then passes the same string to FunctionCheck.
 * FunctionCheck builds a message key from the current localization prefix and a message id, reads
 * Desc from CacheManager.languageConfigMap, and shows the text as a FriendManager popup, or as a
 * package info dialog for codes 6000 to 6007. A code with no case in the switch shows nothing.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class HttpErrorDecoder : HttpBaseDecoder
{
	private static Dictionary<string, int> errorCodeIndex;

	public HttpErrorDecoder ()
	{

	}

	/// <summary>
	/// Entry point that logs every code it receives. Its only code-specific side effect is for
	/// 2011. For all other codes it writes a second, labeled log line before the message lookup.
	/// </summary>
	public void ErrorProc (JsonData jsonDat)
	{
		Debug.Log (jsonDat.ToString());
		// The code is matched by its string form, so every comparison below and in FunctionCheck
		// is an exact string match such as "2011".
		string _code = jsonDat.ToString();
		if (_code == "2011") {
			Function_2011();
		} else {
			Debug.Log ("错误码=======>" + jsonDat.ToString ());
		}
		// Runs for every code, including 2011, so a 2011 both clears the bind flag and shows the
		// popup for message id 30551.
		FunctionCheck(_code);
	}

	/// <summary>
	/// Same flow as ErrorProc, but 1000 gets a log line instead of a popup. FunctionCheck has no
	/// case for "1000", so that code ends with only the log entry.
	/// </summary>
	public void error (JsonData jsonDat)
	{
		string _code = jsonDat.ToString();
		if (_code == "1000") {
			Function_1000();
		} else if (_code == "2011") {
			Function_2011();
		}
		// Called after the branch for every code, so the side effects above always happen before
		// any popup opens.
		FunctionCheck(_code);
	}

	void Function_2011 ()
	{
		// Clears the cached flag in CacheManager's local data, which marks the account as having
		// no bound ucode. Both ErrorProc and error reach this for code 2011.
		CacheManager.SP.localData.hasBindUcode = false;
	}

	private void Function_1000()
	{
		//缺少客户端发送的关键参数
		Debug.Log ("参数不全");
	}

	private void Function_5008()
	{
		Debug.Log ("对方无战斗龙");
	}

	/// <summary>
	/// 处理错误消息
	/// </summary>
	public void FunctionCheck(string _code)
	{
		// The prefix is joined in front of every message id, so each key has the form prefix + id.
		// A key that is not in languageConfigMap is not checked for before Desc is read.
		string _lanStr = GameAppCs.SP.GetLocalizeStr();
		// There is no default case, so any code not listed falls through with no popup and no
		// other effect.
		switch (_code) {
		// Codes 2000 to 2010 use the error code itself as the message id, for example "2005" reads
		// key prefix + "2005".
		case "2000":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"2000"].Desc);
			break;
			case "2001":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"2001"].Desc);
			break;
			case "2002":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"2002"].Desc);
			break;
			case "2003":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"2003"].Desc);
			break;
			case "2004":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"2004"].Desc);
			break;
			case "2005":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"2005"].Desc);
			break;
			case "2006":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"2006"].Desc);
			break;
			case "2007":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"2007"].Desc);
			break;
			case "2008":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"2008"].Desc);
			break;
			case "2009":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"2009"].Desc);
			break;
			case "2010":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"2010"].Desc);
			break;
			// From 2011 on the message id differs from the code. For example, 2011, 2012 and 2013
			// read ids 30551, 30552 and 30553.
			case "2011":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30551"].Desc);
			break;
			case "2012":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30552"].Desc);
			break;
			case "2013":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30553"].Desc);
			break;
			case "2014":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"10263"].Desc);
			break;
			case "2015":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"10281"].Desc);
			break;
		case "2016":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"5520"].Desc);
			break;
			// Codes 1001 and 1002 sit among the 2000s and 4000s, not in code order. Keep this in
			// mind when searching for a code.
			case "1001":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30555"].Desc);
			break;
		// Codes 3000 to 3022 follow a fixed pattern where the id is 30500 plus the last two
		// digits. For example, 3017 reads id 30517.
		case "3000":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30500"].Desc);
			break;
		case "3001":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30501"].Desc);
			break;
		case "3002":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30502"].Desc);
			break;
		case "3003":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30503"].Desc);
			break;
		case "3004":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30504"].Desc);
			break;
		case "3005":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30505"].Desc);
			break;
		case "3006":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30506"].Desc);
			break;
		case "3007":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30507"].Desc);
			break;
		case "3008":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30508"].Desc);
			break;
		case "3009":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30509"].Desc);
			break;
		case "3010":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30510"].Desc);
			break;
		case "3011":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30511"].Desc);
			break;
		case "3012":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30512"].Desc);
			break;
		case "3013":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30513"].Desc);
			break;
		case "3014":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30514"].Desc);
			break;
		case "3015":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30515"].Desc);
			break;
		case "3016":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30516"].Desc);
			break;
		case "3017":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30517"].Desc);
			break;
		case "3018":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30518"].Desc);
			break;
		case "3019":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30519"].Desc);
			break;
		case "3020":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30520"].Desc);
			break;
		case "3021":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30521"].Desc);
			break;
		case "3022":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30522"].Desc);
			break;
		// The 4000-series ids continue after 30522 without gaps while skipping codes. For example,
		// 4000 to 4004 read 30523 to 30527, and 4007 reads 30528.
		case "4000":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30523"].Desc);
			break;
		case "4001":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30524"].Desc);
			break;
		case "4002":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30525"].Desc);
			break;
		case "4003":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30526"].Desc);
			break;
		case "4004":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30527"].Desc);
			break;
		case "4007":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30528"].Desc);
			break;
		case "4008":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30529"].Desc);
			break;
		case "4012":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30530"].Desc);
			break;
		case "4013":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30531"].Desc);
			break;
		case "4016":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30532"].Desc);
			break;
		case "4017":
			// Code 4017 is silenced while the loaded level index equals SceneManager.FIGHT_SCENE.
			// Outside that scene it shows id 30533.
			if (Application.loadedLevel != SceneManager.FIGHT_SCENE)
			{
				FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30533"].Desc);
			}
			break;
		case "4019":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30534"].Desc);
			break;
		case "4020":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30557"].Desc);
			break;
		// Codes 4021 and 4022 read the same id, 15323, so both show the same text.
		case "4021":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"15323"].Desc);
			break;
		case "4022":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"15323"].Desc);
			break;
		case "4023":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"15321"].Desc);
			break;
		case "4024":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"15322"].Desc);
			break;
		// Code 1002 reads id 30558 and shows it with the same popup as most other codes.
		case "1002":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30558"].Desc);
			break;
			case "1003":
			// Only code 1003 uses ShowPop3, with false as its second argument, instead of ShowPop.
			FriendManager.SP.ShowPop3(CacheManager.languageConfigMap[_lanStr+"10279"].Desc, false);
			break;
		case "6008":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30559"].Desc);
			break;
		case "6009":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30560"].Desc);
			break;
		// Codes 6010 and 6022 both read id 35069, so they show the same message.
		case "6010":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"35069"].Desc);
			break;
		case "6011":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"5362"].Desc);
			break;
		case "6012":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"35071"].Desc);
			break;
		case "6013":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"35072"].Desc);
			break;
		// Codes 6014 to 6021 read ids 30561 to 30568 in order. For example, 6018 reads 30565.
		case "6014":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30561"].Desc);
			break;
		case "6015":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30562"].Desc);
			break;
		case "6016":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30563"].Desc);
			break;
		case "6017":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30564"].Desc);
			break;
		case "6018":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30565"].Desc);
			// For 6018 only, the newbie guide mask is hidden after the popup is requested.
			NewbieGuideManager.Instance.HideMask();
			break;
		case "6019":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30566"].Desc);
			break;
		case "6020":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30567"].Desc);
			break;
		case "6021":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30568"].Desc);
			break;
		case "6022":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"35069"].Desc);
			break;
		case "6023":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30570"].Desc);
			break;
		case "6024":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"30571"].Desc);
			break;
		case "6025":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"15273"].Desc);
			break;
		case "6026":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"15274"].Desc);
			break;
		case "6027":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"15285"].Desc);
			break;
		case "6028":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"15286"].Desc);
			break;
		// Code 6031 reads id 15370 and shows it as a normal popup.
		case "6031":
			FriendManager.SP.ShowPop(CacheManager.languageConfigMap[_lanStr+"15370"].Desc);
			break;
		// Codes 6000 to 6007 use a package info dialog instead of a popup. The id is 35061 plus
		// the last digit, for example 6004 reads 35065.
		case "6000":
			// Any open package pop views are hidden first, so that the dialog opened below is the
			// one left showing.
			PackageManager.SP.HideAllPopView();
			// Sets the dialog text with an OK-only button and no callback. This must run before
			// ShowUIByName2, so the dialog opens already holding this message.
			PackageInfoDialogCs.SetData(CacheManager.languageConfigMap[_lanStr+"35061"].Desc,PackageInfoDialogCs.DialogType.OnlyOK,null);
			// Opens the dialog by its NAME with the fixed arguments true, 11, true and null. The
			// same call is repeated for every code from 6000 to 6007.
			GameAppCs.SP.Ui2dManager.ShowUIByName2(PackageInfoDialogCs.NAME,true,11,true,null);
			break;
		case "6001":
			PackageManager.SP.HideAllPopView();
			PackageInfoDialogCs.SetData(CacheManager.languageConfigMap[_lanStr+"35062"].Desc,PackageInfoDialogCs.DialogType.OnlyOK,null);
			GameAppCs.SP.Ui2dManager.ShowUIByName2(PackageInfoDialogCs.NAME,true,11,true,null);
			break;
		case "6002":
			PackageManager.SP.HideAllPopView();
			PackageInfoDialogCs.SetData(CacheManager.languageConfigMap[_lanStr+"35063"].Desc,PackageInfoDialogCs.DialogType.OnlyOK,null);
			GameAppCs.SP.Ui2dManager.ShowUIByName2(PackageInfoDialogCs.NAME,true,11,true,null);
			break;
		case "6003":
			PackageManager.SP.HideAllPopView();
			PackageInfoDialogCs.SetData(CacheManager.languageConfigMap[_lanStr+"35064"].Desc,PackageInfoDialogCs.DialogType.OnlyOK,null);
			GameAppCs.SP.Ui2dManager.ShowUIByName2(PackageInfoDialogCs.NAME,true,11,true,null);
			break;
		case "6004":
			PackageManager.SP.HideAllPopView();
			PackageInfoDialogCs.SetData(CacheManager.languageConfigMap[_lanStr+"35065"].Desc,PackageInfoDialogCs.DialogType.OnlyOK,null);
			GameAppCs.SP.Ui2dManager.ShowUIByName2(PackageInfoDialogCs.NAME,true,11,true,null);
			break;
		case "6005":
			PackageManager.SP.HideAllPopView();
			PackageInfoDialogCs.SetData(CacheManager.languageConfigMap[_lanStr+"35066"].Desc,PackageInfoDialogCs.DialogType.OnlyOK,null);
			GameAppCs.SP.Ui2dManager.ShowUIByName2(PackageInfoDialogCs.NAME,true,11,true,null);
			break;
		case "6006":
			PackageManager.SP.HideAllPopView();
			PackageInfoDialogCs.SetData(CacheManager.languageConfigMap[_lanStr+"35067"].Desc,PackageInfoDialogCs.DialogType.OnlyOK,null);
			GameAppCs.SP.Ui2dManager.ShowUIByName2(PackageInfoDialogCs.NAME,true,11,true,null);
			break;
		// Last case of the switch. Code 6007 reads id 35068 and follows the same hide, set data
		// and show order as 6000.
		case "6007":
			PackageManager.SP.HideAllPopView();
			PackageInfoDialogCs.SetData(CacheManager.languageConfigMap[_lanStr+"35068"].Desc,PackageInfoDialogCs.DialogType.OnlyOK,null);
			GameAppCs.SP.Ui2dManager.ShowUIByName2(PackageInfoDialogCs.NAME,true,11,true,null);
			break;
		}
	}
}

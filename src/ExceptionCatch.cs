/*
 * Sends Unity errors, exceptions and failed asserts as a JSON report. Start registers
 * ProcessExceptionReport as the log callback. For each such message, it copies the condition and
 * stack trace into DebugLog.Instance and passes the JSON text to SP.SendHttpMsg.
 */
using UnityEngine;
using System;
using LitJson;
using System.Text;
using ICSharpCode.SharpZipLib.GZip;
using static GameAppCs;


public class ExceptionCatch : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.RegisterLogCallback(new Application.LogCallback(ProcessExceptionReport));
	}

	//当Unity发生异常时，回调
	private void ProcessExceptionReport(string condition, string stackTrace, LogType type) {  
		// Warnings and ordinary logs are ignored, so only these three log types produce a report.
		if (type == LogType.Error || type == LogType.Exception||type == LogType.Assert) {
			DebugLog.Instance.text2 = condition;
			DebugLog.Instance.text3 = stackTrace;

			StringBuilder sb = new StringBuilder();
			// The object has the form
			// {"userName":…,"userPwd":"","text1":condition,"text2":stackTrace}, and the user name
			// is read from PlayerPrefs.
			JsonWriter jsonW = new JsonWriter(sb);
			jsonW.WriteObjectStart();
			jsonW.WritePropertyName("userName");
			jsonW.Write(PlayerPrefs.GetString("PlayerUName"));
			jsonW.WritePropertyName("userPwd");
			jsonW.Write(string.Empty);

			jsonW.WritePropertyName("text1");
			jsonW.Write(condition);
			jsonW.WritePropertyName("text2");
			jsonW.Write(stackTrace);
			jsonW.WriteObjectEnd();
			string debugMsg = sb.ToString();
			SP.SendHttpMsg(SP.registerHttpServicePath,"DRegisterAction.collectionErros", debugMsg, true, false, string.Empty);
		}
	}
}

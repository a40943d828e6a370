/*
 * Shows a modal info dialog whose text, button layout and OK callback live in static fields, so a
 * caller runs one SetData overload before the panel is shown. OnEnable reads those fields, and OK
 * runs the callback and then hides the panel. OnDisable clears the text and callbacks and restores
 * the OK button's position.
 */
using UnityEngine;
using LitJson;

public class PackageInfoDialogCs : UIBaiscCs {

	public static string NAME = "PackageInfoDialogCs";

	public GameObject btn_ok;
	public UILabel label_ok;
	public GameObject btn_cancel;
	public UILabel label_cancel;

	public UILabel label_info;

	//回调delegate
	public delegate void CallbackHandler();
	public delegate void CallbackHandlerWithPara(object para);

	public enum DialogType : int {
		OnlyOK = 1,
		OK_Cancel = 2
	}

	//外部可设置的变量
	private static string _infoStr;
	private static CallbackHandler _callBack;
	private static CallbackHandlerWithPara _callBack_withPara;
	private static object _para;
	private static DialogType _dialog_type;

	void Awake () {

		UIEventListener.Get(btn_cancel.gameObject).onClick = OnCloseClick;
		UIEventListener.Get(btn_ok.gameObject).onClick = OnOkClick;
	}

	/// <summary>
	/// Only one callback fires: the plain one wins when both are set, and with neither, OK just
	/// closes like cancel.
	/// </summary>
	private void OnOkClick(GameObject go){
		if(_callBack != null) {
			_callBack();
		} else if(_callBack_withPara != null) {
			_callBack_withPara(_para);
		}
		GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
	}
	
	private void OnCloseClick(GameObject go)
	{
		GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
	}

	public static void SetData(string info, PackageInfoDialogCs.DialogType type , CallbackHandler callback = null) {
		_infoStr = info;
		_callBack = callback;
		_dialog_type = type;
	}

	public static void SetData(string info, PackageInfoDialogCs.DialogType type, CallbackHandlerWithPara callback, object para) {
		_infoStr = info;
		_callBack_withPara = callback;
		_para = para;
		_dialog_type = type;
	}

	void OnEnable() {

		// OnlyOK centers the OK button on x; OnDisable moves it back to its two-button spot.
		if(_dialog_type == DialogType.OnlyOK) {
			btn_ok.transform.localPosition = new Vector3(0f, btn_ok.transform.localPosition.y, btn_ok.transform.localPosition.z);
		}

		label_info.text = _infoStr;

		string localizeStr = GameAppCs.SP.GetLocalizeStr();
	}

	void OnDisable() {
		_infoStr = string.Empty;
		_callBack = null;
		_callBack_withPara = null;
		_para = null;
		btn_ok.transform.localPosition = new Vector3(-353f, -263.4f, 0f);
		btn_cancel.gameObject.SetActive(true);
	}
}

/*
 * Manages audio clips for the game. DownAudio queues one asset-bundle load with LoadManager for
 * each clip name in a fixed list. GetAudio later takes the loaded clips from LoadManager and
 * caches them in audioMap. A single instance is created statically and reached through SP. The
 * volume methods set the effect AudioSource on the UI camera and the background one on the
 * camera's parent.
 */
using System;
using System.Collections.Generic;

using UnityEngine;



public class AudioManager
{
	public Dictionary<string, AudioClip> audioMap = new Dictionary<string, AudioClip> ();
	private bool tempBool = true;
	private static AudioManager manager = new AudioManager ();

	public static AudioManager SP {
		get {
			return manager;
		}
	}

	public void DownAudio ()
	{
		Debug.Log ("dev:         开始下载所有声音了！！！");
		CVersion tempCV = new CVersion ();
		// The version read from a new CVersion is kept in tempVer and attached to every load task
		// queued below.
		tempVer = tempCV.itemConfigVer;
		DownLoadAudio ("Sound_01",tempVer);
		DownLoadAudio ("Sound_03",tempVer);
		DownLoadAudio ("Sound_03.1",tempVer);
		DownLoadAudio ("Sound_04",tempVer);
		DownLoadAudio ("Sound_05",tempVer);
		DownLoadAudio ("Sound_06",tempVer);
		DownLoadAudio ("Sound_07",tempVer);
		DownLoadAudio ("Sound_08",tempVer);
		DownLoadAudio ("Sound_09",tempVer);
		DownLoadAudio ("Sound_10",tempVer);
		DownLoadAudio ("Sound_11",tempVer);
		DownLoadAudio ("Sound_12",tempVer);
		DownLoadAudio ("Sound_13",tempVer);
		DownLoadAudio ("Sound_14",tempVer);
		DownLoadAudio ("Sound_15",tempVer);
		DownLoadAudio ("Sound_16",tempVer);

		DownLoadAudio ("Close",tempVer);
		DownLoadAudio ("Warring",tempVer);
		DownLoadAudio ("Consoledown",tempVer);
		DownLoadAudio ("StartGame",tempVer);
		DownLoadAudio ("Win",tempVer);
	}

	string tempVer;
	//加载音频包
	void DownLoadAudio (string _name, string _var)
	{
		// Names that LoadManager already knows are skipped, so repeated DownAudio calls queue no
		// duplicates. The source is a streaming-path bundle such as Audio/Win.unity3d.
		if (!LoadManager.SP.CheckedSameAssetByKey (_name)) {
			CAsset _data = new CAsset ();
			_data.name = _name;
			_data.ver = _var;
			_data.type = (int)LocalResourceOutputType.LoadLocalThreeAssetBundle;
			// 组装本地包	
			_data.source = LoadManager.localAppSourcePathURL + LoadManager.streamingPath + "Audio/" + _name + ".unity3d";
			LoadManager.SP.RegisterLoadTask (_data);
		}
	}



	void DownLoadAudio1 (string _name, string _var)
	{
		// Unlike DownLoadAudio, this loads from the ui folder straight away through GameAppCs
		// instead of queuing a task.
		if (!LoadManager.SP.CheckedSameAssetByKey (_name)) {

			Debug.Log ("先下载一个图集");
			CAsset _data = new CAsset ();
			_data.name = _name;
			_data.ver = _var;
			_data.type = (int)LocalResourceOutputType.LoadLocalTwoAssetBundle;
			// 组装本地包	
			_data.source = LoadManager.localAppSourcePathURL + LoadManager.streamingPath + "ui/" + _name + ".unity3d";
			GameAppCs.SP.LoadMethod (_data, false);
		}
	}

	public AudioClip GetAudio (string _name)
	{
		if (audioMap.ContainsKey (_name)) {
			return audioMap [_name];
		}
		UnityEngine.Object _obj = LoadManager.SP.GetSourceByName (_name);
		// A miss is not cached, so a later call asks LoadManager again, by which time the bundle
		// may have loaded.
		if (_obj == null) {
			return null;
		}
		audioMap.Add (_name, _obj as AudioClip);
		return _obj as AudioClip;
	}

	//中间调用
	public void AudioBackgroundCtrl (float _value)
	{
		//背景声音接口
		GameAppCs.SP.uiCamera.transform.parent.GetComponent<AudioSource> ().volume = _value;
	}

	//中间调用
	public void AudioEffectCtrl (float _value)
	{
		GameAppCs.SP.uiCamera.GetComponent<AudioSource> ().volume = _value;
		//控制音效接口
	}

	public void destroy ()
	{
	}

	public void clear ()
	{
	}
}

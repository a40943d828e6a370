/*
 * Drives one activity card. Callers set either an ActiveConfig through SetActiveConfigInfo or a
 * fixed type through SetFixedType, where 1 and 2 are handled as fixed and -1, the default, is a
 * configured card. On enable it fills the card's texture from a cached file, or downloads the
 * picture and writes it to the cache folder. In Start it wires the click and decides whether the
 * Light pulse stays on, using a PlayerPrefs key per user and activity code. A click opens
 * RewardPop for configured cards and calls HttpSendManager for fixed ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class RewardItems : MonoBehaviour
{
		public int mystate;
		public UISprite in_exec;
		public UILabel ritem_name;
		public UILabel ritem_time;
		public UIButton item0;
		private ActiveConfig _actvity_info=null;
		public static string NAME = "RewardItems";
		private int FixedType = -1;


		void Start ()
		{
				UIEventListener l_listener = UIEventListener.Get(item0.gameObject);
				l_listener.onClick = OnClickSelectCard;

				UIPanel up = this.gameObject.GetComponent<UIPanel>();
				Destroy(up);
				mystate = -1;

				GameObject ice = this.transform.FindChild("ended").gameObject;	

				if(FixedType == -1)//非固定活动
				{
						// For configured cards, _actvity_info must be set before Start. Light is
						// disabled if this user's key for the activity exists or the ended child
						// is active.
						if(PlayerPrefs.HasKey("Activity_" + CacheManager.SP.userVo.ucode + _actvity_info.Code) ||  ice.activeSelf) {
								transform.FindChild("Light").GetComponent<LitSprite>().isLight = false;
								transform.FindChild("Light").GetComponent<LitSprite>().SetDisable();
						}else{
								transform.FindChild("Light").GetComponent<LitSprite>().isLight = true;
						}
				}
				else
				{
						transform.FindChild("Light").GetComponent<LitSprite>().isLight = true;
				}
		}
	
		public void OnEnable ()
		{
				GetImage();
		}

		private void Localset()
		{
				if(FixedType != -1)//如果是固定活动
				{
						if(FixedType == 1)//生存
						{
								ritem_time.text = CacheManager.languageConfigMap["5548"].Desc;
								ritem_name.text = CacheManager.languageConfigMap["5546"].Desc;
						}
						if(FixedType == 2)//七天
						{
								ritem_time.text = CacheManager.languageConfigMap["5549"].Desc;
								ritem_name.text = SevenDayManager.SP.sevenVo.createDate;
						}
				}
		}

		public void SetFixedType(int fix)
		{
				// FixedType is stored first because Localset reads it to pick the labels.
				FixedType = fix;

				this.SetPicLabel();

				this.Localset();
		}

		public void SetActiveConfigInfo(ActiveConfig actvity_info)
		{
				this._actvity_info = actvity_info;
		}

		public ActiveConfig GetActiveConfigInfo()
		{
				return this._actvity_info;
		}
		void SetPicLabel()
		{
				transform.Find("hot").gameObject.SetActive(true);
		}
		void OnClickSelectCard (GameObject go)
		{
				if (item0.gameObject == go) {
						if(FixedType == -1)
						{
								// Configured activities with ModelType "4" ignore the click.
								if(this._actvity_info.ModelType == "4"){
								}else{
										// The first click stores the key as 1 and hides Light, so
										// Start turns Light off on later loads of this card.
										if(!PlayerPrefs.HasKey("Activity_" + CacheManager.SP.userVo.ucode + _actvity_info.Code)) {
												PlayerPrefs.SetInt("Activity_" + CacheManager.SP.userVo.ucode + _actvity_info.Code,1);
												transform.FindChild("Light").GetComponent<LitSprite>().SetDisable();		
										}

										// RewardPop gets the activity before RewardUI is hidden
										// and the pop-up is shown.
										RewardPop.SetInfo(this._actvity_info);
										UI_2DManagerCs.SP.HidenUIByName2(RewardUI.NAME);
										UI_2DManagerCs.SP.ShowUIByName2(RewardPop.NAME,true,2);
								}
						}
						else
						{
								switch(FixedType)
								{
										case 1:
												HttpSendManager.SP.SendGetSurvive();
												break;
										case 2:
												HttpSendManager.SP.SendGetSevenDayActivity(true);
												break;
								}
						}
				}
		}

		void GetImage() {
				UITexture tempTexture=item0.transform.Find("Texture").GetComponent<UITexture>();
				// A card that already has a texture keeps it, so only the first enable loads a
				// picture. A failed download leaves the texture empty, and the next enable tries
				// again.
				if (tempTexture.mainTexture != null) {
						return;
				}
				if (this._actvity_info != null) {
						if (FileManager.Exist (_actvity_info.GetLocalPicturePath ())) {
								StartCoroutine (GetLocalImage (_actvity_info.GetLocalPicturePath(), tempTexture));
						} else {
								StartCoroutine (GetWebImage (_actvity_info.ImgURL, tempTexture));
						}
				} else {//固定活动
						// Cards without an ActiveConfig map their GameObject name to a file name.
						// Only cards named base or baseSeven load a picture, and both take the
						// same folder-then-server path.
						string FileName = LoadManager.SP.getUrl_PicName(this.gameObject.name);
						if(this.gameObject.name == "base")
						{
									string FilePath = RewardUI.ACTIVITY_PICTURES_FOLDER + "/" + FileName;

									if (FileManager.Exist (FilePath)) {
											StartCoroutine (GetLocalImage (FilePath, tempTexture));
									} else {
											StartCoroutine (GetWebImage (GameAppCs.SP.ImageServerDownPath + FileName, tempTexture));
									}
						}
						if(this.gameObject.name == "baseSeven")
						{
								string FilePath = RewardUI.ACTIVITY_PICTURES_FOLDER + "/" + FileName;
								
								if (FileManager.Exist (FilePath)) {
										StartCoroutine (GetLocalImage (FilePath, tempTexture));
								} else {
										StartCoroutine (GetWebImage (GameAppCs.SP.ImageServerDownPath + FileName, tempTexture));
								}
						}
				}
		}

		IEnumerator GetWebImage (string url, UITexture tex)
		{
				WWW www = new WWW(url);
				yield return www;
				// On a download error, nothing is shown or written.
				if (!string.IsNullOrEmpty(www.error)) {
						yield break;
				}
				tex.mainTexture = www.texture;
				// The downloaded picture is re-encoded as PNG and written into
				// ACTIVITY_PICTURES_FOLDER, which is created first if it is absent.
				byte[] pictureByte = www.texture.EncodeToPNG ();
				
				if(!System.IO.Directory.Exists(RewardUI.ACTIVITY_PICTURES_FOLDER))
				{
						System.IO.Directory.CreateDirectory(RewardUI.ACTIVITY_PICTURES_FOLDER);
				}
				
				if (this._actvity_info == null) {
						FileManager.CreateModelFile (RewardUI.ACTIVITY_PICTURES_FOLDER, LoadManager.SP.getUrl_PicName(this.gameObject.name), pictureByte, pictureByte.Length);
				} else {
						FileManager.CreateModelFile (RewardUI.ACTIVITY_PICTURES_FOLDER, this._actvity_info.GetLocalPictureName (), pictureByte, pictureByte.Length);
				}
				
		}
		
		IEnumerator GetLocalImage (string path, UITexture tempTexture)
		{
				// Local files are read through WWW with a file URL.
				WWW www = new WWW ("file:///" + path);
				yield return www;
				tempTexture.mainTexture = www.texture;
		}
}

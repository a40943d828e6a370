/*
 * On Start, fills seven labels of an account form with texts from languageConfigMap. It uses fixed
 * keys with no language prefix, and the password and repeat-password labels share key 10022.
 */
using UnityEngine;

public class Usersettinglocal : MonoBehaviour {

		public UILabel count;
		public UILabel password;
		public UILabel repassword;
		public UILabel email;
		public UILabel note;
		public UILabel title;
		public UILabel bind;
	// Use this for initialization
		void Start () {
				localset();
		}

		void localset(){
				this.count.text =CacheManager.languageConfigMap["10021"].Desc;
				this.password.text =CacheManager.languageConfigMap["10022"].Desc;
				this.repassword.text =CacheManager.languageConfigMap["10022"].Desc;
				this.email.text =CacheManager.languageConfigMap["10035"].Desc;
				this.note.text =CacheManager.languageConfigMap["10031"].Desc;
				this.title.text =CacheManager.languageConfigMap["10030"].Desc;
				this.bind.text=CacheManager.languageConfigMap["5409"].Desc;
		}
		// Update is called once per frame
		void Update () {
		
		}
}

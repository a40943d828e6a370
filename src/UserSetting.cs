/*
 * Settings window whose close button hides it. On each enable it reads cacheMem.usershowIndex,
 * which CountView sets, and index 2 activates the registration form.
 */
using UnityEngine;

public class UserSetting : UIBaiscCs {
	public static string NAME="UserSetting";
	public UserReg userreg;
	public GameObject closBtn;
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
		setshow();
		setListen();
	}
	
	void setListen(){
		UIEventListener.Get(closBtn).onClick=Onclik;
	}
	
	void Onclik(GameObject obj){
		GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
	}

	void setshow(){
		// Index 0 or any other value leaves the sections as they are.
		switch(cacheMem.usershowIndex){
		case 0:
			break;
		case 2:
			userreg.gameObject.SetActive(true);
			break;
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Shows a floating heal or damage number made of up to five child sprites: slot 0 holds the sign
 * and slots 1–4 hold one digit each. SetHp picks the sprite-name prefix from the sign, sizes each
 * digit, then tweens the object to targetPos and destroys it 0.2 s after it arrives. initNum
 * caches and hides the sprites once, so SetHp can run before Start.
 */
using UnityEngine;

public class PopNumCs : MonoBehaviour {
	public static string NAME = "PopNumCs";
	private UISprite num_0,num_1,num_2,num_3,num_4;
	private bool initState =false;
	void Start () {
		initNum();
	}

	void initNum(){
		if(!initState){
			// Slots are filled in the order GetComponentsInChildren returns the sprites; any past
			// the fifth are ignored.
			Component []list =gameObject.GetComponentsInChildren(typeof(UISprite));
			for(int i =0;i<list.Length;i++){
				if(i==0){
					num_0 = (UISprite)list[i];
				}else if(i==1){
					num_1 = (UISprite)list[i];
				}else if(i==2){
					num_2 = (UISprite)list[i];
				}else if(i==3){
					num_3 = (UISprite)list[i];
				}else if(i==4){
					num_4 = (UISprite)list[i];
				}
			}
			initState = true;
			num_0.gameObject.SetActive(false);
			num_1.gameObject.SetActive(false);
			num_2.gameObject.SetActive(false);
			num_3.gameObject.SetActive(false);
			num_4.gameObject.SetActive(false);
		}
	}
	//外部调用初始化函数
	public void SetHp(string hp, Vector3 targetPos) {
		string tempDir =string.Empty;
		int numcode = 0;
		initNum();
		char []hps= hp.ToCharArray();
		for(int i= 0;i<hps.Length;i++){
			if(i == 0){
				// A leading + or - chooses the prefix that every digit uses; any other first
				// character leaves the prefix empty.
				if(hps[0].ToString() == "+"){
					//加血
					tempDir = "num_03_00";
					num_0.width = 200;num_0.height = 200;
					num_0.spriteName = tempDir+"+";
				}else if(hps[0].ToString() == "-"){
					//扣血
					tempDir = "num_04_00";
					num_0.width = 120;num_0.height = 60;
					num_0.spriteName = tempDir+"-";
				}else{
					//可能为!闪避
				}
				num_0.gameObject.SetActive(true);
			}else{
				// Each later character must be a decimal digit or int.Parse throws, and digits 5–9
				// get the larger 240×250 size. For example, "-25" yields num_04_00-, then
				// num_04_002 at 200×210 and num_04_005 at 240×250; characters after the fifth have
				// no case.
				numcode =int.Parse(hps[i].ToString());
				switch(i){
				case 1:
					if(numcode>=5){
						num_1.width = 240;num_1.height = 250;
					}else{
						num_1.width = 200;num_1.height = 210;
					}
					num_1.spriteName = tempDir+hps[i];
					num_1.gameObject.SetActive(true);
					break;
				case 2:
					if(numcode>=5){
						num_2.width = 240;num_2.height = 250;
					}else{
						num_2.width = 200;num_2.height = 210;
					}
					num_2.spriteName = tempDir+hps[i];
					num_2.gameObject.SetActive(true);
					break;
				case 3:
					if(numcode>=5){
						num_3.width = 240;num_3.height = 250;
					}else{
						num_3.width = 200;num_3.height = 210;
					}
					num_3.spriteName = tempDir+hps[i];
					num_3.gameObject.SetActive(true);
					break;
				case 4:
					if(numcode>=5){
						num_4.width = 240;num_4.height = 250;
					}else{
						num_4.width = 200;num_4.height = 210;
					}
					num_4.spriteName = tempDir+hps[i];
					num_4.gameObject.SetActive(true);
					break;
				}
			}
		}
		iTween.MoveTo(gameObject,iTween.Hash("position",targetPos,"time", 0.5f,"oncomplete","FlyOver","easetype",iTween.EaseType.easeOutBack));
	}
	void FlyOver () {
		Invoke("clearObj",0.2F);
	}
	void clearObj(){
		Destroy(gameObject);
	}
}

/*
 * After a random delay, steps this sprite through every sprite in its atlas in list order and
 * loops back to the first.
 */
using UnityEngine;

public class SeaWave : MonoBehaviour {

	// Use this for initialization
	private UISprite sp;
	private int random;
	private UIAtlas  atls;
	private int i;
	private int j;
	private int coun;
	void Start () {

		 sp=this.gameObject.GetComponent<UISprite>();
		
		 atls=sp.atlas;
		
		random=Random.Range(5,50);
	}

	void setAnimation(){
		if(i<atls.spriteList.Count){
			if(j%10==0){
				sp.spriteName=atls.spriteList[i].name;
				i++;j++;
			}else{
				j++;
			}
			if(j==1000){
				j=0;
			}
		}else{
			i=0;
			sp.spriteName=atls.spriteList[0].name;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(sp!=null&&atls!=null){

			coun++;
			
			// random is 5 to 49, so once coun is set to 50 this check always passes and a step
			// runs every frame, with the sprite changing on every tenth call.
			if(random>0&&coun>=random){
				coun=50;
				setAnimation();;
			}

		}
	}

}

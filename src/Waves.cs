/*
 * Pauses the child Animator on enable, then after a random 20 to 89 frames starts it at a speed
 * chosen by this object's name.
 */
using UnityEngine;

public class Waves : MonoBehaviour {

	public Animator an;
	int time;
	int count;
	int a=0;
	void OnEnable(){
		if(this.transform.GetComponentInChildren<Animator>()!=null){
			an=this.transform.GetComponentInChildren<Animator>();

			an.speed=0;

			count=0;
			getRandom();
			a=0;

		}


	}
	//获取随机数
	void getRandom(){
		time=Random.Range(20,90);
		
	}

	//计时到后启动动画
	void Update () {
		
		if(a==0){
			count ++;
			
		}
		// Counting stops once a is 1, so count stays equal to time and this speed assignment
		// repeats every frame.
		if(an!=null&&count==time){

			if(this.gameObject.name=="low_tree"){
				an.speed=0.2f;
			}else if(this.gameObject.name=="sea_0"){
				an.speed=0.35f;
			}else if(this.gameObject.name.StartsWith("machine_01")){
				an.speed=0.3f;
			}
			else if(this.gameObject.name.StartsWith("build")){
				an.speed=0.5f;

		
			}else{
				an.speed=0.5f;
			}
	

			a=1;
		}
		
		
	}
	
}

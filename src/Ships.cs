/*
 * Moves a Ship back and forth in a loop driven from Update. After a random wait it picks a start
 * point between fixed markers, shows dino1 travelling in a fixed direction to an end point, then
 * shows dino2 travelling back and hides both on arrival. The state field sequences these phases,
 * and because the checks run in order, several phases can advance in the same frame.
 */
using UnityEngine;

public class Ships : MonoBehaviour {

	//ship
	public Ship ship;
	//3位置
	public Transform st1;
	public Transform st2;
	public Transform st3;
	//向量
	public Transform vec1;
	public Transform vec2;
	/// <summary>
	/// Unit direction from vec1 to vec2 in world space, computed during the one-time Ini and reused
	/// for every trip.
	/// </summary>
	Vector3 transVector=new Vector3(0,0,0);
	
	//条件
	float ran_up_right;
	//up
	float r_pos_Index;
	//right
	int length_Index;
	//首次初始化
	int a=0;

	int CountStart = 0;

	int begin=0;

	Vector3 startPos=new Vector3(0,0,0);
	Vector3 EndPos=new Vector3(0,0,0);

	/**
	 * -3 ready
	 * -2 count
	 * -2 到-1
	 * -1 init
	 * 0 auto
	 * 1 anim=1,
	 * 2 changeState
	 * 3 into the ocean
	 **/
	int state=-3;
	// Use this for initialization
	float speed=3;//ship speed


	void Start () {
	}
	
	void OnEnable(){
		Ini();
	}
	void Ini(){
		if(a==0){
			GetComIni();
			//每次的向量是不变的
			getVector();
			a=1;
			//状态赋值
			state=-3;
			//ship不显示
			ship.StartIni(-1);
		}
		
		
	}
	
	//组件获取
	void GetComIni(){
		ship=this.transform.Find("rageDino").GetComponent<Ship>();
		
		//3 pos
		st1=this.transform.Find("pos1");
		st2=this.transform.Find("pos2");
		st3=this.transform.Find("pos3");
		//vector
		vec1=this.transform.Find("Vector/vec1");
		vec2=this.transform.Find("Vector/vec2");
		
		getVector();
	}
	
	//每条路径确定之后，获取方向
	void getVector(){
		//vec1 vec2 都是针对世界坐标系
		transVector=vec2.position-vec1.position;
		//归一化
		transVector=transVector.normalized;
	}
	
	//每次随机条件
	void getEveryRandom(){


		//随机
		ran_up_right=Random.value;
		r_pos_Index=Random.value;
		length_Index=Random.Range(15,35);

	}
	void getEveryPosIni(){
		// The start point lies on segment st2→st1 (or st2→st3) at fraction r_pos_Index; for
		// example, 0.25 puts it a quarter of the way from st2.
		if(ran_up_right>0.5){
			Vector3 tVetc = st1.position-st2.position;
			startPos=st2.position+r_pos_Index*tVetc;
			
			// length_Index is 15 to 34, so each trip covers that many world units along
			// transVector.
			EndPos=startPos+transVector*(float)(length_Index);

			ship.transform.position=startPos;
			}else{
			Vector3 tVetc = st3.position-st2.position;
			startPos=st2.position+r_pos_Index*tVetc;

			EndPos=startPos+transVector*(float)(length_Index);

			ship.transform.position=startPos;
		}


	}

	void getValue(){
		getEveryRandom();
		getEveryPosIni();

	}

	void  setFps() {
		if(a==1){

		CountStart++;
		
		if(state==-3){
				begin=Random.Range(50,100);
				state=-2;
			}
		// begin is 50 to 99 frames, and CountStart is zeroed on every frame of the return trip, so
		// the wait counts from the frame after arrival.
		if(state==-2&&CountStart==begin){

				state=-1;
			}
		if(state==-1){
			getValue();
			state=0;
		}

		//auto
		if(state==0){
			ship.StartIni(1);
			
			state=1;
			}
			
			if(state==1){
			Vector3 pos=ship.transform.position;
			
			pos+=speed*transVector*Time.deltaTime;
			
			ship.transform.position=pos;
			
			
			
			// The ship moves 3 units per second, so arrival is judged within 0.5 units and then
			// snapped exactly.
			if(Vector3.Distance(ship.transform.position,EndPos)<0.5f){
				ship.transform.position=EndPos;
				
				state=2;
			}
		}
		
		if(state==2){
			ship.StartIni(2);
			
			state=3;
			}
			
			if(state==3){
			Vector3 pos=ship.transform.position;
			
			pos-=speed*transVector*Time.deltaTime;
			
			ship.transform.position=pos;
			
			
			if(Vector3.Distance(ship.transform.position,startPos)<0.5f){
				ship.transform.position=startPos;
				
				
				ship.StartIni(-1);
				
				state=-3;
				}
				//倒计时置零
				CountStart = 0;
			}
		
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		setFps();
	}
}

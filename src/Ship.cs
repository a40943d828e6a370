/*
 * Shows at most one of two child objects, dino1 or dino2, chosen by a number, and hides both at
 * first.
 */
using UnityEngine;

public class Ship : MonoBehaviour {

	public GameObject ship01;
	public GameObject ship02;
	int a=0;//init
	// Use this for initialization
	void Start () {
		
	}

	void OnEnable(){
		Ini();
	}
	/// <summary>
	/// a makes the child lookup run only once, and StartIni also calls this, so StartIni works
	/// before OnEnable.
	/// </summary>
	void Ini(){
		if(a==0){
			FindIni();
			a=1;
		}
	

	}
	//获取组件
	void FindIni(){
		
		ship01=this.transform.Find("dino1").gameObject;
		ship02=this.transform.Find("dino2").gameObject;

		//开始隐藏
		ship01.SetActive(false);
		ship02.SetActive(false);


	}

	/// <summary>
	/// 1 shows dino1, 2 shows dino2, and any other value hides both.
	/// </summary>
	public void StartIni(int i){
		Ini();

		if(i==1){
			ship01.SetActive(true);
			ship02.SetActive(false);
		}else if(i==2){
			ship01.SetActive(false);
			ship02.SetActive(true);
		}else{
			ship01.SetActive(false);
			ship02.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}

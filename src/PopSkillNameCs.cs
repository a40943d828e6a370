/*
 * Writes a skill name into its child UILabel, flies it to targetPos over 0.6 s with an
 * overshooting ease, and destroys the object when it arrives.
 */
using UnityEngine;

public class PopSkillNameCs : MonoBehaviour {
	private UILabel lable;
	public static string NAME = "PopSkillNameCs";
	// Use this for initialization
	void Start () {
	
	}

	//外部调用初始化函数
	public void SetName(string name, Vector3 targetPos) {
		if(lable ==null){
			lable = gameObject.GetComponentInChildren<UILabel>();
		}
		lable.text =name;
		iTween.MoveTo(gameObject,iTween.Hash("position",targetPos,"time", 0.6f,"oncomplete","FlyOver","easetype",iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// 飞行结束
	/// </summary>
	void FlyOver () {
		Destroy(gameObject);
	}
}

/*
 * Moves its object in a straight line to Pos over rate seconds with iTween, then stops Eff when
 * the tween's FlyOver callback fires; Tm is stored but the move uses rate.
 */
using UnityEngine;

public class MoveEffectCs : MonoBehaviour {
	//目的地
	public Vector3 Pos {
		get;
		protected set;
	}
	//飞行时间
	public float Tm {
		get;
		protected set;
	}
	//飞行外形
	public BassEffect Eff {
		get;
		protected set;
	}
	// Use this for initialization
	void Start () {
	
	}
	//外部调用初始化函数
	public void InitEffectCs(Vector3 pos, float tm,BassEffect eff,float rate = .3F) {
		Pos = pos;
		Tm = tm;
		Eff = eff;

		Move (rate);

	}
	public void Move(float Rate = .3F){
		iTween.MoveTo(gameObject,iTween.Hash("position",Pos,"time", Rate,"oncomplete","FlyOver","easetype",iTween.EaseType.linear));
	}
	/// <summary>
	/// 飞行结束
	/// </summary>
	void FlyOver () {
		if (Eff != null)
		{
			Eff.Stop ();		
		}
	}
}

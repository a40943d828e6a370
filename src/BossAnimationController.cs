/*
 * Delays a boss attack: PlayAttackAnim finds the child Animator and, only when characters 5 to 8
 * of its controller name read "boss", starts a coroutine that waits, sets IsAttack, then polls
 * every 0.01 seconds.
 */
using UnityEngine;
using System.Collections;

public class BossAnimationController : MonoBehaviour {
	private Animator animator;
	private AnimatorStateInfo stateInfo;
	
	//Animator Boss的动画状态机里面对应的两个动作的Hash值
	private int walkHash = Animator.StringToHash("Base Layer.Walk");
	private int attackHash = Animator.StringToHash("Base Layer.Attack");
	//播放攻击动画
	public void PlayAttackAnim(float time)
	{
		animator = this.transform.GetComponentInChildren<Animator>();
		walkHash = Animator.StringToHash("Base Layer.Walk");
		attackHash = Animator.StringToHash("Base Layer.Attack");
		if (animator.runtimeAnimatorController.name.Substring(5,4).Equals("boss"))
		{
			StartCoroutine(WaitPlayAttackAnim(time));
		}
		
	}
	
	private IEnumerator WaitPlayAttackAnim(float time)
	{
		yield return new WaitForSeconds(time);
		animator.SetBool("IsAttack", true);
		while(true){
			yield return new WaitForSeconds(0.01f);
			stateInfo = animator.GetCurrentAnimatorStateInfo(0);
			//当前是否处于攻击动作
			if (stateInfo.nameHash == attackHash){
				// Once the attack state is half played, IsAttack is cleared and polling stops.
				if (stateInfo.normalizedTime >= 0.5f){
					animator.SetBool("IsAttack", false);
					break;
				}
			}
			//判断是否在运动
			else if (stateInfo.nameHash == walkHash){
			}
		}
	}
	
}

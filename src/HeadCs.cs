/*
 * Keeps a dragon's head-top hp and power bars in step with its stats. SetDefaultHp sets both hp
 * fills to Hp/MaxHp. SetHp snaps the main fill to the new ratio and restarts LittleCutHp, which
 * eases the trailing hpSpriteCut fill down to the same target, held in lastHpSlider. A ratio of 0
 * destroys the whole object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeadCs : UIBaiscCs {
	//头顶的Hp控件
	private UISprite hpSprite;
	//hp扣除剩余量
	public UISprite hpSpriteCut;
	private float lastHpSlider;
	//cutHp扣除时间
	private float cutTime = .5f;
	//当前血量
	private float nowHpSlider = 1;
	//能量槽
	private UISprite powerSprite;
	public static string NAME = "HeadCs";
	// Use this for initialization
	void Start () {
		hpSprite = GameObject.Find(this.name +"/hpBar/hp").GetComponent<UISprite>();
		powerSprite = GameObject.Find(this.name +"/powerBar/power").GetComponent<UISprite>();
		powerSprite.fillAmount = 0F;
		// In PVE the hp fill keeps its scene or SetDefaultHp value; only other modes reset it to
		// full here.
		if(FightManager.SP.PvpBattleValue.x == -1){
			return;//pve
		}
		hpSprite.fillAmount = 1F;
	}
	/// <summary>
	/// 设置默认的HP
	/// </summary>
	public void SetDefaultHp(DragonVo dv){
		hpSprite = transform.Find("hpBar/hp").GetComponent<UISprite>();
		nowHpSlider = (float)dv.Hp/ (float)dv.MaxHp;
		lastHpSlider = nowHpSlider;
		hpSpriteCut.fillAmount = nowHpSlider;
		hpSprite.fillAmount = nowHpSlider;
	}

	/// <summary>
	/// 血条设置
	/// </summary>
	/// <param name="hp">Hp.</param>
	public void SetHp(float hp,DragonVo dv){
		dv.Hp = (int)hp;
		if(dv.Hp<0){
			dv.Hp = 0;
		}
		//血槽
		float sliderHp = Mathf.Max(hp,0f)/dv.MaxHp;
		lastHpSlider = sliderHp;
		if(hpSprite != null){
			hpSprite.fillAmount = sliderHp;
		}
		//慢扣
		StopCoroutine("LittleCutHp");
		// Stopping first restarts the drain from where the trailing fill now stands, so a second
		// hit does not leave two drains running on one sprite.
		StartCoroutine("LittleCutHp");
		// Only an exact 0 destroys the head; a negative hp is counted as 0.
		if(sliderHp == 0){
			Destroy(gameObject);
		}
	}
	private IEnumerator LittleCutHp(){
		nowHpSlider = hpSpriteCut.fillAmount;
		// The drain takes ten equal steps of cutTime/10 seconds each; a fill of 1.0 heading for
		// 0.6 gives tempf 0.04 and reaches 0.6 after 0.5 s.
		float tempf = (nowHpSlider-lastHpSlider)/10F;
		for (int i =0; i<10; i++) {
			yield return new WaitForSeconds(cutTime*.1F);
			hpSpriteCut.fillAmount = hpSpriteCut.fillAmount - tempf;
		}
		nowHpSlider = hpSpriteCut.fillAmount;
	}

	/// <summary>
	/// 能量设置
	/// </summary>
	/// <param name="power">Power.</param>
	public void SetPower(float power,float maxHp){
		// power is read as a 0–100 percentage; maxHp is not used.
		float sliderHp = power/100;
		if(powerSprite != null){
			powerSprite.fillAmount = sliderHp;
		}
	}
}

/*
 * Plays the one-shot versus intro at the start of a battle, then destroys itself. On enable it
 * starts the Start coroutine and plays one of two sounds. Start copies the player's icon from the
 * live battle UI, picks the enemy portrait through ChangeAtlas and the enemy name from
 * FightManager state, then runs a fixed timeline of NGUI tweens and object toggles. The battle UI
 * clone must already exist under UIContainer, because both icon paths are looked up by name. The
 * timeline runs about 1.8 seconds before the object is removed.
 */
using UnityEngine;
using System.Collections;

public class BattleStartAnimCs : UIBaiscCs {

	/// <summary>
	/// Hides the base class NAME with this panel's own identifier.
	/// </summary>
	public new static string NAME = "BattleStartAnim";

	//tween组件
	public TweenAlpha blackTweenAlpha;
	public TweenAlpha back_1TweenAlpha;
	public TweenAlpha back_2TweenAlpha;	

	public TweenAlpha playerTweenAlpha;
	public TweenAlpha playerLableTweenAlpha;
	public TweenAlpha playerSpriteTweenAlpha;
	public TweenAlpha enemyTweenAlpha;
	public TweenAlpha enemyLableTweenAlpha;
	public TweenAlpha enemySpriteTweenAlpha;
	public TweenAlpha vsTweenAlpha;

	public TweenPosition playerTweenPosition;
	public TweenPosition enemyTweenPosition;
	public TweenPosition v1TweenPosition;
	public TweenPosition s1TweenPosition;

	public TweenScale playerTweenScale;
	public TweenScale enemyTweenScale;
	public TweenScale vsTweenScale;
	public TweenScale vTweenScale;
	public TweenScale sTweenScale;
	
	//物体
	public GameObject effect0bj;
	public GameObject balckObj;
	public GameObject whiteObj;
	public GameObject vObj;
	public GameObject sObj;
	public GameObject vsObj;
	public GameObject backSprite1Obj;
	public GameObject backSprite2Obj;
	
	//玩家图标
	private GameObject payerIcon;
	private GameObject enemyIcon;
	private UISprite myPlayerIcon;
	private UISprite myEnemyIcon;

	void OnEnable(){
		StartCoroutine (Start ());
		//播放音效
		string tempName;
		// Random.Range with int arguments excludes the upper bound, so temp is 1 or 2 and each
		// sound has an even chance.
		int temp = Random.Range(1,3);
		if( temp == 1){
			tempName = "Sound_03.1";
		}else{
			tempName = "Sound_04";
		}
		GameAppCs.SP.PlayAudio( tempName );
	}

	/// <summary>
	/// Cumulative waits mark the beats: 0.4 s portraits and V/S fly in, 0.6 s first backdrop fades
	/// in, 0.9 s VS appears, 1.0 s VS shrinks back, 1.2 s VS squashes and fades, 1.5 s portraits
	/// fade out, 1.8 s the object is destroyed.
	/// </summary>
	IEnumerator Start(){
		//玩家图标
		payerIcon = GameObject.Find("UIContainer").gameObject.transform.FindChild("battleUI(Clone)").gameObject.transform.GetChild(0).FindChild("BottomLeft").FindChild("PlayerBar").FindChild("PlayerIcon").gameObject;
		//敌人图标
		enemyIcon = GameObject.Find("UIContainer").gameObject.transform.FindChild("battleUI(Clone)").gameObject.transform.GetChild(0).FindChild("BottomRight").FindChild("EnemyBar").FindChild("EnemyIcon").gameObject;
		//玩家头像
		myPlayerIcon = transform.FindChild("Panel/Player/Sprite").gameObject.GetComponent<UISprite>();
		//敌人头像
		myEnemyIcon = transform.FindChild("Panel/Enemy/Sprite").gameObject.GetComponent<UISprite>();
		//修改图标
		myPlayerIcon.spriteName = payerIcon.GetComponent<UISprite>().spriteName;
		// Fight codes 0 and 4 pass true, so the enemy slot shows a mirrored player-class portrait;
		// every other code takes the monster portrait path.
		if( FightManager.SP.nowFightCode == 0 || FightManager.SP.nowFightCode == 4 ){
			ChangeAtlas(myEnemyIcon,true);
		}else{
			ChangeAtlas(myEnemyIcon,false);
		}
		// Resizes both sprites to their new sprite's native size after the sprite and atlas
		// changes above.
		myPlayerIcon.MakePixelPerfect();
		myEnemyIcon.MakePixelPerfect();


		//玩家名
		transform.FindChild("Panel/Player/Label").gameObject.GetComponent<UILabel>().text = CacheManager.SP.userVo.Rolename;
		//敌人名
		string tempS = string.Empty;
		// With isBattleDef set, the name depends on the fight code: the friend name for 0 and 4, a
		// fixed text for 2, otherwise a text picked by randomEnemy. A randomEnemy outside 0..2
		// leaves the name empty.
		if( FightManager.SP.isBattleDef ){

			if(FightManager.SP.nowFightCode == 0 || FightManager.SP.nowFightCode == 4 ){
				tempS = FightManager.SP.requestFriendName;
			}else if( FightManager.SP.nowFightCode == 2 ){
				tempS = CacheManager.languageConfigMap["10271"].Desc; 
			}else{
				switch (FightManager.SP.randomEnemy) {
					case 0 :
					tempS = CacheManager.languageConfigMap["10272"].Desc;
					break;
				case 1:
					tempS = CacheManager.languageConfigMap["50260"].Desc;
					break;
				case 2:
					tempS = CacheManager.languageConfigMap["50259"].Desc;
					break;
				}
			}	
		}else{
			tempS = FightManager.SP.enemyName;
		}
		// The newbie guide overrides every branch above with the same text that randomEnemy 0
		// uses.
		if (NewbieGuideManager.Instance.isGuide) {
			tempS = CacheManager.languageConfigMap["10272"].Desc; 
		}
		transform.FindChild("Panel/Enemy/Label").gameObject.GetComponent<UILabel>().text = tempS;

		// Fades the black cover from opaque to clear over 0.5 s. ResetToBeginning restarts the
		// tween at its from value even if it has run before.
		blackTweenAlpha.enabled = true;
		blackTweenAlpha.from = 1f;
		blackTweenAlpha.to = 0f;
		blackTweenAlpha.duration = 0.5f;
		blackTweenAlpha.delay = 0f;
		blackTweenAlpha.ResetToBeginning();


		// Lets the black fade mostly finish, 0.4 of its 0.5 s, before the portraits appear.
		yield return new WaitForSeconds(0.4f);

	
		effect0bj.SetActive(true);
		
		// The six alpha tweens make the player and enemy widgets, labels and portraits visible in
		// 0.05 s.
		playerTweenAlpha.enabled = true;
		playerTweenAlpha.from = 0f;
		playerTweenAlpha.to = 1f;
		playerTweenAlpha.duration = 0.05f;
		playerTweenAlpha.delay = 0f;
		playerTweenAlpha.ResetToBeginning ();

		playerLableTweenAlpha.enabled = true;
		playerLableTweenAlpha.from = 0f;
		playerLableTweenAlpha.to = 1f;
		playerLableTweenAlpha.duration = 0.05f;
		playerLableTweenAlpha.delay = 0f;
		playerLableTweenAlpha.ResetToBeginning();

		playerSpriteTweenAlpha.enabled = true;
		playerSpriteTweenAlpha.from = 0f;
		playerSpriteTweenAlpha.to = 1f;
		playerSpriteTweenAlpha.duration = 0.05f;
		playerSpriteTweenAlpha.delay = 0f;
		playerSpriteTweenAlpha.ResetToBeginning();
		
		enemyTweenAlpha.enabled = true;
		enemyTweenAlpha.from = 0f;
		enemyTweenAlpha.to = 1f;
		enemyTweenAlpha.duration = 0.05f;
		enemyTweenAlpha.delay = 0f;
		enemyTweenAlpha.ResetToBeginning ();
		
		enemyLableTweenAlpha.enabled = true;
		enemyLableTweenAlpha.from = 0f;
		enemyLableTweenAlpha.to = 1f;
		enemyLableTweenAlpha.duration = 0.05f;
		enemyLableTweenAlpha.delay = 0f;
		enemyLableTweenAlpha.ResetToBeginning();
		
		enemySpriteTweenAlpha.enabled = true;
		enemySpriteTweenAlpha.from = 0f;
		enemySpriteTweenAlpha.to = 1f;
		enemySpriteTweenAlpha.duration = 0.05f;
		enemySpriteTweenAlpha.delay = 0f;
		enemySpriteTweenAlpha.ResetToBeginning();

		// Player and enemy drift 30 units toward the centre over 1.5 s while the rest of the
		// timeline plays.
		playerTweenPosition.enabled = true;
		playerTweenPosition.from = new Vector3(-550, 0, 0);
		playerTweenPosition.to = new Vector3(-520, 0, 0);
		playerTweenPosition.duration = 1.5f;
		playerTweenPosition.delay = 0f;
		playerTweenPosition.ResetToBeginning ();
		
		enemyTweenPosition.enabled = true;
		enemyTweenPosition.from = new Vector3(550, 0, 0);
		enemyTweenPosition.to = new Vector3(520, 0, 0);
		enemyTweenPosition.duration = 1.5f;
		enemyTweenPosition.delay = 0f;
		enemyTweenPosition.ResetToBeginning ();

		// V and S fly in from opposite corners to x = -130 and 130 in 0.2 s, while their scale
		// drops from 8 to 2.
		v1TweenPosition.enabled = true;
		v1TweenPosition.from = new Vector3(-1500, 800, 0);
		v1TweenPosition.to = new Vector3(-130, 0, 0);
		v1TweenPosition.duration = 0.2f;
		v1TweenPosition.delay = 0f;
		v1TweenPosition.ResetToBeginning ();
		
		s1TweenPosition.enabled = true;
		s1TweenPosition.from = new Vector3(1500, -800, 0);
		s1TweenPosition.to = new Vector3(130, 0, 0);
		s1TweenPosition.duration = 0.2f;
		s1TweenPosition.delay = 0f;
		s1TweenPosition.ResetToBeginning ();

		vTweenScale.enabled = true;
		vTweenScale.from = new Vector3(8, 8, 8);
		vTweenScale.to = new Vector3(2, 2, 2);
		vTweenScale.duration = 0.2f;
		vTweenScale.delay = 0f;
		vTweenScale.ResetToBeginning ();
		
		sTweenScale.enabled = true;
		sTweenScale.from = new Vector3(8, 8, 8);
		sTweenScale.to = new Vector3(2, 2, 2);
		sTweenScale.duration = 0.2f;
		sTweenScale.delay = 0f;
		sTweenScale.ResetToBeginning ();

		yield return new WaitForSeconds(0.2f);

		back_1TweenAlpha.enabled = true;
		back_1TweenAlpha.from = 0f;
		back_1TweenAlpha.to = 1f;
		back_1TweenAlpha.duration = 0.5f;
		back_1TweenAlpha.delay = 0f;
		back_1TweenAlpha.ResetToBeginning();


		// Right after back_2 starts, the V and S letters and the first backdrop are hidden and the
		// VS sprite is shown in their place.
		yield return new WaitForSeconds(0.3f);

		back_2TweenAlpha.enabled = true;
		back_2TweenAlpha.from = 0f;
		back_2TweenAlpha.to = 1f;
		back_2TweenAlpha.duration = 0.3f;
		back_2TweenAlpha.ResetToBeginning();
	
		vObj.SetActive(false);
		sObj.SetActive(false);
		backSprite1Obj.SetActive(false);
		
		// The white object stays visible only from the 0.9 s mark to the 1.5 s mark.
		vsObj.SetActive(true);
		whiteObj.SetActive(true);
		vsTweenScale.enabled = true;
		vsTweenScale.from = new Vector3(1, 1, 1);
		vsTweenScale.to = new Vector3(3, 3, 3);
		vsTweenScale.duration = 0.2f;
		vsTweenScale.delay = 0f;
		vsTweenScale.ResetToBeginning ();

		// After 0.1 s, before the 0.2 s grow ends, the same TweenScale is set up again to shrink
		// from 3 back to 1. Because it is one component, the new settings replace the running
		// tween.
		yield return new WaitForSeconds(0.1f);
	
		vsTweenScale.enabled = true;
		vsTweenScale.from = new Vector3(3, 3, 3);
		vsTweenScale.to = new Vector3(1, 1, 1);
		vsTweenScale.duration = 0.2f;
		vsTweenScale.delay = 0f;
		vsTweenScale.ResetToBeginning ();

		yield return new WaitForSeconds(0.2f);

		backSprite2Obj.SetActive(false);
		
		// Scale (5, 0.1, 1) stretches VS wide and flattens it while vsTweenAlpha fades it out over
		// 0.3 s.
		vsTweenScale.enabled = true;
		vsTweenScale.from = new Vector3(1, 1, 1);
		vsTweenScale.to = new Vector3(5, 0.1f, 1);
		vsTweenScale.duration = 0.2f;
		vsTweenScale.delay = 0f;
		vsTweenScale.ResetToBeginning ();

		vsTweenAlpha.enabled = true;
		vsTweenAlpha.from = 1f;
		vsTweenAlpha.to = 0f;
		vsTweenAlpha.duration = 0.3f;
		vsTweenAlpha.delay = 0f;
		vsTweenAlpha.ResetToBeginning();

		yield return new WaitForSeconds(0.3f);

		whiteObj.SetActive(false);
		vsObj.SetActive(false);
		
		effect0bj.SetActive(false);

		playerTweenAlpha.enabled = true;
		playerTweenAlpha.from = 1f;
		playerTweenAlpha.to = 0f;
		playerTweenAlpha.duration = 0.3f;
		playerTweenAlpha.delay = 0f;
		playerTweenAlpha.ResetToBeginning();
		
		enemyTweenAlpha.enabled = true;
		enemyTweenAlpha.from = 1f;
		enemyTweenAlpha.to = 0f;
		enemyTweenAlpha.duration = 0.3f;
		enemyTweenAlpha.delay = 0f;
		enemyTweenAlpha.ResetToBeginning();

		yield return new WaitForSeconds(0.3f);
		
		
		// Removes the whole intro object once the fade-outs end, so showing it again needs a new
		// instance.
		Destroy (gameObject);
		
	}

	//修改UISprite的图集
	private void ChangeAtlas(UISprite _sprite,bool _isPlayer = false){
		// Sets the atlas and sprite for the given portrait. An atlas is swapped only when the
		// sprite is not already on it and uiMap holds that entry, but the sprite name is set
		// either way. During the newbie guide every portrait gets the same sprite.
		if( NewbieGuideManager.Instance.isGuide ){
			//修改成青铜的头像
			if( _sprite.atlas.name != "zdAtlasUI" && GameAppCs.SP.Ui2dManager.uiMap.ContainsKey( "zdAtlasUI" )){	
				_sprite.atlas = GameAppCs.SP.Ui2dManager.uiMap["zdAtlasUI"].obj as UIAtlas;
			}
			_sprite.spriteName = "ZD_01_013";
		}else{
			// Player path: the portrait comes from playerType and is mirrored by a negative x
			// scale.
			if( _isPlayer ){
				//玩家的
				if( _sprite.atlas.name != "UIAtlasPublicNew" && GameAppCs.SP.Ui2dManager.uiMap.ContainsKey( "UIAtlasPublicNew" )){	
					_sprite.atlas = GameAppCs.SP.Ui2dManager.uiMap["UIAtlasPublicNew"].obj as UIAtlas;
				}
				_sprite.spriteName = GetSpriteName( FightManager.SP.playerType );
				//镜像翻转
				Vector3 tempVec = _sprite.transform.localPosition;
				_sprite.transform.localScale = new Vector3(-1, 1, 1);
				_sprite.pivot = UIWidget.Pivot.BottomLeft;
				_sprite.transform.localPosition = tempVec;
				
			}else{
				if( _sprite.atlas.name != "zdAtlasUI" && GameAppCs.SP.Ui2dManager.uiMap.ContainsKey( "zdAtlasUI" )){	
					_sprite.atlas = GameAppCs.SP.Ui2dManager.uiMap["zdAtlasUI"].obj as UIAtlas;
				}
				//决斗
				if( FightManager.SP.nowFightCode == 2 ){
					_sprite.spriteName ="ZD_01_014";
				}else{
					if( FightManager.SP.randomEnemy == 0 ){
						//青铜
						_sprite.spriteName = "ZD_01_013";
						
					}else if( FightManager.SP.randomEnemy == 1 ){
						//白银1
						_sprite.spriteName = "lizzird_man_06";
						
					}else if( FightManager.SP.randomEnemy == 2 ){
						//白银2
						_sprite.spriteName = "lizzird_man_07";
					}
				}
			}
		}
	}
	/// <summary>
	/// Maps playerType to a portrait name. 0 and any unknown value share one sprite, so 3 returns
	/// the same name as 0.
	/// </summary>
	private string GetSpriteName(int _tempInt){
		
		switch( _tempInt ){
			case 0:
				return "Public_01_033";
			case 1:
				return "Public_01_031";
			case 2:
				return "Public_01_078";
			default:
				return "Public_01_033";
		}
		
	}
	
}

/*
 * Makes a floating icon marker for a world feature, such as trade, eggs, mining, tech, army,
 * backpack or decoration. setType picks the icon's atlas and sprite from a type code and may add a
 * bobbing tween. setPositon offsets the world position by the same codes. Ini reshapes the prefab
 * the first time either method needs it.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using LitJson;

public class FloatPop : MonoBehaviour {
	public UISprite down;
	public UISprite icon;
	bool isMain=false;
	private TweenPosition tween;
	void Start(){}
	void Ini(){
		// Setup runs once. After down is found, later calls skip it.
		if (down==null) {
			down=transform.Find ("Back").GetComponent<UISprite>();
			icon=transform.Find ("Icon").GetComponent<UISprite>();

			// Removes the root's own UISprite so that only the back and icon children are drawn.
			UISprite sp=  gameObject.GetComponent<UISprite>();
			Destroy(sp);
			down.spriteName="base";
			down.alpha= 0.7f;
			icon.alpha=0.7f;

			down.GetComponent<TweenRotation>().enabled=false;
			down.transform.localRotation=Quaternion.Euler(Vector3.zero);
			down.transform.localPosition=Vector3.zero;
			down.MakePixelPerfect();

			icon.transform.localPosition=new Vector3(0,60,0);

		}
	}

    /// <summary>
    /// type==-1瞬间视图
    /// </summary>
	public void setType(int i){
		Ini ();		
		UIAtlas atlas=GameAppCs.SP.Ui2dManager.uiMap ["MainUIAtlas"].obj as UIAtlas;
		if (i == 12) {//贸易
			icon.atlas=atlas;
			icon.spriteName="zc_01_038";
		} else if (i == 11) {//鸡蛋
			// Types 11, 8 and 7 change only the sprite name and keep the icon's current atlas.
			icon.spriteName="2";
		} else if (i == 10) {// 采矿
			icon.atlas=atlas;
			icon.spriteName="zc_01_035";
		} else if (i == 9) {//科技
			icon.atlas=atlas;
			icon.spriteName="zc_01_039";
		} else if (i == 8) {//军队
			icon.spriteName="1";
		} else if (i == 7) {//背包
			icon.spriteName="4";

			// Only the backpack type and type -1 get the bobbing tween. The backpack then checks
			// whether to switch to the alert sprite.
			setFloat();
			isMain=true;
			judgePackIsload();
		}else if(i==-1){//美化
			// The 5-unit shift comes before setFloat, so the bobbing is centred on the shifted
			// spot.
			Vector3 pos = icon.transform.localPosition;
			pos.x += 5;
			icon.transform.localPosition = pos;
			UIAtlas atlas1=GameAppCs.SP.Ui2dManager.uiMap ["UIAtlasPublicNew"].obj as UIAtlas;
			icon.atlas=atlas1;
			icon.spriteName="public_01_009";
			setFloat();
		}
		icon.MakePixelPerfect ();
    }

    private void setFloat()
    {
        // This tween moves the icon ±10 units around its current position in ping-pong. With the
        // icon at y 60, it runs from 70 to 50.
        if (transform.GetComponent<TweenPosition>() == null)
        {
            tween=icon.gameObject.AddComponent<TweenPosition>();
            tween.style = UITweener.Style.PingPong;
            Vector3 pos = icon.transform.localPosition;
            tween.from = new Vector3(pos.x, pos.y + 10, pos.z);
            tween.to = new Vector3(pos.x, pos.y - 10, pos.z);
            tween.steeperCurves = true;
        }
    }
    public void setPositon(Vector3 pos,int type){
		if (type == 7) {//背包
			// Offsets are in world units and added per type. Trade (12) and unknown codes use pos
			// unchanged.
			pos.y += 1.5f;
		} else if (type == 8) {//军队
			pos.x += -1.8f;
		} else if (type == 9) {//科技
			pos.x += 5;
			pos.y += -4.5f;
		} else if (type == 10) {// 采矿
			pos.x += +0.3f;
		} else if (type == 11) {//鸡蛋
			pos.x += 0.5f;
		} else if (type == 12) {//贸易
		}

		transform.position = pos;
    }

    /// <summary>
    /// 需要背包满足两个条件，如果只有一个其中一个没满足的话就不会闪烁。
    /// </summary>
    private void judgePackIsload()
    {
        List<PropVo> packRes1 = CacheManager.SP.worldVo.PropMap.Values.Where(o => o.Config.Type == 1).ToList();

        List<PropVo> packRes2 = CacheManager.SP.worldVo.PropMap.Values.Where(o => o.Config.Type != 0 && o.Config.Type != 1).ToList();

        // The icon switches to sprite "3" only when both groups have a fresh entry: type 1 items
        // and items of any type other than 0 or 1.
        if (packRes1.Where(p => p.fresh == 1).ToList().Count > 0)
        {
            if (packRes2.Where(p=>p.fresh==1).ToList().Count>0)
            {
                icon.spriteName = "3";
            }
        }
    }


	void Update(){

	}


}

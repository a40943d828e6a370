/*
 * Marks a building as idle and opens that building's factory view when the bubble is tapped.
 */
using UnityEngine;

public class BubbleSleep : UIBaiscCs {
	public static string NAME = "BubbleSleep";
	[HideInInspector]
	public int bulidingid;

	void OnEnable () {
        //添加的新手引导
        if (NewbieGuideManager.Instance.isGuide)
        {
            // During the newbie guide, the bubble turns itself off as soon as it is enabled.
            gameObject.SetActive(false);
        }

        UISprite[] spArray = this.transform.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < spArray.Length; i++)
        {
            if (spArray[i].atlas == null && GameAppCs.SP.Ui2dManager.uiMap.ContainsKey("TradeUIAtlas"))
                spArray[i].atlas = GameAppCs.SP.Ui2dManager.uiMap["TradeUIAtlas"].obj as UIAtlas;
        }
	}

	/// <summary>
	/// Takes the first build entry whose bulidingid matches. If none matches, FactoryManager gets
	/// resource code 0 and a fresh, empty BuildVo.
	/// </summary>
	public void OpenBuild () {
		int tempcgameobjID = 0;
        BuildVo factoryVo = new BuildVo();

		foreach (int key in CacheManager.SP.worldVo.buildDataMap.Keys) {
			if (bulidingid == CacheManager.SP.worldVo.buildDataMap[key].bulidingid) {
                tempcgameobjID = CacheManager.SP.worldVo.buildDataMap[key].cgameobjid;
                factoryVo = CacheManager.SP.worldVo.buildDataMap[key];
                break;
			}
		}
		FactoryManager.SP.resourceCode = tempcgameobjID;//工厂资源code
        FactoryManager.SP.vo = factoryVo;//工厂vo
		FactoryManager.SP.ShowBulid (bulidingid);
	}
}

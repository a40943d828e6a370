/*
 * Opens the shop UI in Awake, then starts queued loading in Start, which runs after every Awake.
 */
using UnityEngine;

public class Store_SceneCs : MonoBehaviour
{
	void Awake()
	{
		// 进入商店场景即显示商店界面
		GameAppCs.SP.Ui2dManager.ShowUIByName2(ShopUI.NAME);
	}

	void Start()
	{
		// 商店恐龙模型登记在加载队列中，开始加载
		LoadManager.SP.StartLoad();
	}
}

/*
 * Holds NGUI widget references for one goods row in a draggable scroll list; SP returns the static
 * storage_goods field, and Start and Update do nothing.
 */
using UnityEngine;

public class StorageGoods : UIDragScrollView 
{
	public static string NAME = "StorageGoods";

	private static StorageGoods storage_goods;

	public static StorageGoods SP
	{
		get{return storage_goods;}
	}

	public UISprite goods_bk;
	public UISprite goods_up;
	public UISprite goods_down;
	public UILabel goods_name;
	public UILabel goods_precent;
	public UILabel goods_price;
	public UILabel goods_value;
	public UIImageButton goods_add;
	public UIImageButton goods_dec;
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
}

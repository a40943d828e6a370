/*
 * Shows one stored item. Start localizes an optional per-unit price label. UpdateItemValues writes
 * the name, count, price and icon, and fills the progress bar with the count over a maximum.
 */
using UnityEngine;

public class StorageItem : MonoBehaviour {
	
	public static string NAME = "StorageItem";

	public UILabel labGoodsPrice;
	public UILabel labGoodsNumber;
	public UISprite goodsIcon;
	public UILabel labGoodsName;
	public UISprite goodsProgress;

	public int money;
	public int curMoney;
	public int table_id;
	public int table_code;

	void Start () 
	{
		Transform tempEach = this.transform.FindChild("LabPrice/Each");
		if(tempEach != null)
		{
			tempEach.GetComponent<UILabel>().text = CacheManager.languageConfigMap["10247"].Desc;

		}
	}
	
	public void UpdateItemValues(string _name,int _number,int _price,int _goodsCode,int _maxValue)
	{
		labGoodsName.text = _name;
		// The format groups thousands, so 12345 gives 12,345 under comma separators. Its negative
		// section has no minus sign, so -5 shows as 5.
		labGoodsNumber.text = "X" + _number.ToString("#,##0;0");
		labGoodsPrice.text = "" + _price.ToString("#,##0;0");

		goodsIcon.spriteName = FactoryManager.SP.GetGoodsIconName(_goodsCode);
		int _x = goodsProgress.width;
		// Float division: 30 out of 120 fills 0.25, and a maximum of 0 yields infinity or NaN
		// instead of throwing.
		goodsProgress.fillAmount = (float)_number / (float)_maxValue; 
	}

}

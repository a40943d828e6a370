using UnityEngine;
using LitJson;

public class PackageHandbookCombineItemCs : MonoBehaviour {

	public static string NAME = "PackageHandbookCombineItemCs";
	
	public UILabel material_name;
	public UILabel x;
	public UILabel material_num;

	public UISprite background;
	
	public GameObject dino_item;

	public GameObject obj_sell_gold;
	public UILabel label_sell_gold;

	private GameObject icon_Item;

	/// <summary>
	/// Config passed to SetShowData for this instance; the icon shown on
	/// enable uses this instance's config.
	/// </summary>
	PropConfig material_data;
	
	public string item_num;
	public string item_name;

	/// <summary>
	/// Awake runs once, so the icon child is created a single time and reused on every enable.
	/// </summary>
	void Awake() {

		GameObject tempItem = UI_2DManagerCs.SP.uiMap[PageItemCs.NAME].obj as GameObject;
		icon_Item = NGUITools.AddChild(dino_item.gameObject, tempItem.gameObject);
		icon_Item.transform.localPosition = new Vector3(0f, 0f, icon_Item.transform.localPosition.z);
	}
	
	/// <summary>
	/// Reads this instance's material_data, so SetShowData must run before the object is enabled
	/// or the icon is loaded with stale or null data.
	/// </summary>
	void OnEnable() {
		PageItemCs tempItem = icon_Item.GetComponent<PageItemCs>();
		tempItem.Data = material_data;
		tempItem.Type = 4;
		
		tempItem.InitLoad();
	} 

	
	public void SetShowData(PropConfig config, int num) {

		material_name.text = config.name;
		material_num.text = num.ToString();
		material_data = config;

	}

	/// <summary>
	/// Requires SetShowData to have run first, since the sell price comes from material_data.
	/// </summary>
	public void ShowBackground() {

		background.gameObject.SetActive(true);
		label_sell_gold.text = material_data.Sale_gold.ToString();
		obj_sell_gold.SetActive(true);


	}

	public void ResetItem() {

		background.gameObject.SetActive(false);

	}

}

/*
 * Shows a recipe panel for one material stack: it names the item that material produces, lists the
 * recipe's ingredients, and offers to sell one unit or to combine. The caller stores the stack
 * with SetShowDataStatic before the panel opens. OnEnable then runs
 * CheckIfCombineAvailableAndLoadData, which derives handbook_code and fills need_material_list and
 * the three id/count slots, and renders from them. OnCombineClick sends those slots to the server
 * and FreshShow re-runs the check. OnDisable clears the static data, the list, the slots and the
 * button, so the next opening starts from a disabled Combine button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;

public class PackageHandbookCs : UIBaiscCs {

	public static string NAME = "PackageHandbookCs";
	
	public GameObject btn_Close;
	public GameObject btn_Sell;
	public GameObject btn_Combine;

	public UILabel label_Handbook_Name;
	public UILabel label_Material_Name;
	public UILabel label_Material_Gold;
	public UILabel label_Material_Num;

	public List<GameObject> obj_material_list;

	public GameObject handbook_Icon;
	private GameObject iconItem;

	public GameObject material_Icon;
	private GameObject materialItem;
	
	private List<GameObject> material_Item_List;

	/// <summary>
	/// Static, so it lasts between openings until OnDisable nulls it; when it is null, OnEnable
	/// logs and stops.
	/// </summary>
	static PropVo material_data;
	private bool ifCanCombine = false;

	public static void SetShowDataStatic(PropVo data){
		material_data = data;
	}
	
	/// <summary>
	/// Recipe entries copied from the produced item's config, each an ArrayList with the item code
	/// at [0] and the required count at [1]; entry i fills row obj_material_list[i], so that list
	/// needs a row for each entry.
	/// </summary>
	private List<System.Collections.ArrayList> need_material_list;

	public int handbook_code;
	/// <summary>
	/// Slot ids hold the id of the owned PropVo stack, not the item code, and zero means unused;
	/// OnCombineClick sends a nonzero slot as id,count.
	/// </summary>
	public int need_material_1_id;
	public int need_material_1_num;
	public int need_material_2_id;
	public int need_material_2_num;
	public int need_material_3_id;
	public int need_material_3_num;

	
	void Awake () {
		
		material_Item_List = new List<GameObject>();
		need_material_list = new List<System.Collections.ArrayList>();
		
		UIEventListener.Get(btn_Close.gameObject).onClick = OnCloseClick;
		UIEventListener.Get(btn_Sell.gameObject).onClick = OnSellClick;
		UIEventListener.Get(btn_Combine.gameObject).onClick = OnCombineClick;
		
		GameObject tempItem = UI_2DManagerCs.SP.uiMap[PageItemCs.NAME].obj as GameObject;
		iconItem = NGUITools.AddChild(handbook_Icon.gameObject, tempItem.gameObject);
		iconItem.transform.localPosition = new Vector3(0f, 0f, iconItem.transform.localPosition.z);

		materialItem = NGUITools.AddChild(material_Icon.gameObject, tempItem.gameObject);
		materialItem.transform.localPosition = new Vector3(0f, 0f, materialItem.transform.localPosition.z);
	}

	void OnEnable() {
		// The null test short-circuits, so the check never reads a missing material; the button is
		// only switched on here because OnDisable already left it disabled.
		ifCanCombine = material_data != null && CheckIfCombineAvailableAndLoadData();
		if(ifCanCombine){
			btn_Combine.GetComponent<BoxCollider>().enabled = true;
			btn_Combine.transform.FindChild("Background").gameObject.SetActive(true);
			btn_Combine.transform.FindChild("Background_Disable").gameObject.SetActive(false);
			btn_Combine.transform.FindChild("Label").gameObject.GetComponent<UILabel>().color = Color.white;
		}

		label_Handbook_Name.text = "null";
		if(material_data == null){
			Debug.Log("图鉴无数据");
			return;
		}

		label_Material_Name.text = material_data.Config.name;
		// The pattern adds thousands separators and gives zero its own section, so 12345 shows as
		// 12,345, -5 as -5 and 0 as 0.
		label_Material_Gold.text = material_data.Config.Sale_gold.ToString("#,##0;-#,##0;0");
		PageItemCs tempPageItemCs = materialItem.GetComponent<PageItemCs>();
		tempPageItemCs.Data = material_data;
		tempPageItemCs.Type = 4;
		tempPageItemCs.InitLoad();
		label_Material_Num.text = "* " + material_data.num.ToString("#,##0;-#,##0;0");

		PropConfig tempProData = null;
		// When the produced item's code has no config, the handbook name keeps the literal text
		// null and no ingredient rows are shown.
		if(CacheManager.propConfigMap.TryGetValue(handbook_code, out tempProData)) {

			label_Handbook_Name.text = tempProData.name;

			PageItemCs dPageItemCs = iconItem.GetComponent<PageItemCs>();
			dPageItemCs.Data = tempProData;
			dPageItemCs.Type = 4;
			dPageItemCs.InitLoad();

			for(int i = 0; i < need_material_list.Count; i++){
				// Rows follow need_material_list order; rows past its count stay hidden from the
				// last OnDisable.
				int tempCode = int.Parse(need_material_list[i][0].ToString());
				int tempNum = int.Parse(need_material_list[i][1].ToString());
				PropConfig prop_Config = CacheManager.propConfigMap[tempCode];
				GameObject tempObj = obj_material_list[i];
				tempObj.SetActive(true);
				tempObj.transform.FindChild("Name").gameObject.GetComponent<UILabel>().text = prop_Config.name;
				tempObj.transform.FindChild("Num").gameObject.GetComponent<UILabel>().text = " * " + tempNum.ToString();
			}
		}
	}
	
	void OnDisable() {

		GameObject destoryObj = null;

		if(material_Item_List != null){
			for(int i = 0; i <material_Item_List.Count; i++)
			{
				destoryObj = material_Item_List[i];
				DestroyImmediate(destoryObj);
			}
			material_Item_List.Clear();
		}

		foreach(GameObject obj in obj_material_list){
			obj.SetActive(false);
		}


		material_data = null;
		
		ifCanCombine = false;
		need_material_list.Clear();
		
		btn_Combine.GetComponent<BoxCollider>().enabled = false;
		btn_Combine.transform.FindChild("Background").gameObject.SetActive(false);
		btn_Combine.transform.FindChild("Background_Disable").gameObject.SetActive(true);
		btn_Combine.transform.FindChild("Label").gameObject.GetComponent<UILabel>().color = new Color32(190, 190, 190, 255);

		// The slots must be zeroed here because the check only fills slots that are still zero.
		need_material_1_id = 0;
		need_material_1_num = 0;
		need_material_2_id = 0;
		need_material_2_num = 0;
		need_material_3_id = 0;
		need_material_3_num = 0;
	}

	private void OnCloseClick(GameObject go)
	{
		GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
	}

	private void OnSellClick(GameObject go)
	{
		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		string str = string.Empty;
		
		writer.WriteObjectStart();
		// Builds a JSON body with ucode, propid and a count of the string 1, so a single unit is
		// sold, then closes the panel and makes the two camera mouse-event calls.
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		writer.WritePropertyName("propid");
		writer.Write(material_data.id.ToString());
		writer.WritePropertyName("count");
		writer.Write("1");
		
		writer.WriteObjectEnd();
		str = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "PropAction.sellProp", str, true, false, string.Empty);
		GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
		
		GameAppCs.SP.StopOrOpenGameCameraMouseEvent(false);
		GameAppCs.SP.ChangeUICameraMouseEvent(11);
	}

	private void OnCombineClick(GameObject go)
	{
		// Guards against a click when the last check failed.
		if(!ifCanCombine){
			return;
		}

		StringBuilder sb = new StringBuilder();
		JsonWriter writer = new JsonWriter(sb);
		string str = string.Empty;
		
		writer.WriteObjectStart();
		writer.WritePropertyName("ucode");
		writer.Write(CacheManager.SP.userVo.ucode);
		writer.WritePropertyName("propcode");
		writer.Write(handbook_code.ToString());

		writer.WritePropertyName("mater1");
		// Each mater field is id,count or an empty string; for example, slot id 57 with count 2
		// writes 57,2.
		if(need_material_1_id != 0){
			writer.Write(need_material_1_id + "," + need_material_1_num);
		} else {
			writer.Write(string.Empty);
		}
		writer.WritePropertyName("mater2");
		if(need_material_2_id != 0){
			writer.Write(need_material_2_id + "," + need_material_2_num);
		} else {
			writer.Write(string.Empty);
		}
		writer.WritePropertyName("mater3");
		if(need_material_3_id != 0){
			writer.Write(need_material_3_id + "," + need_material_3_num);
		} else {
			writer.Write(string.Empty);
		}

		writer.WriteObjectEnd();
		str = sb.ToString();
		
		GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "PropAction.compoundMap", str, true, false, string.Empty);
	}


	public void FreshShow(){
		// Re-runs the check against the current inventory and switches the collider and
		// backgrounds to match.
		ifCanCombine = CheckIfCombineAvailableAndLoadData();
		if(ifCanCombine){
			btn_Combine.GetComponent<BoxCollider>().enabled = true;
			btn_Combine.transform.FindChild("Background").gameObject.SetActive(true);
			btn_Combine.transform.FindChild("Background_Disable").gameObject.SetActive(false);
		}else{
			btn_Combine.GetComponent<BoxCollider>().enabled = false;
			btn_Combine.transform.FindChild("Background").gameObject.SetActive(false);
			btn_Combine.transform.FindChild("Background_Disable").gameObject.SetActive(true);
		}
	}

	private bool CheckIfCombineAvailableAndLoadData(){

		need_material_list.Clear();
		int compareCount = 0;
		int frefectCompany = 0;

		PropConfig temp_Prop_Config = material_data.Config;
		// The produced item's code is the second element of the material's Output1.
		handbook_code = int.Parse(temp_Prop_Config.Output1[1].ToString());

		//原料是否集合完整
		PropConfig handbook_Config = CacheManager.propConfigMap[handbook_code];
		// compareCount ends as the number of non-null recipe entries, from zero to three.
		if(handbook_Config.Material1 != null ){
			need_material_list.Add(handbook_Config.Material1);
			compareCount++;
		}

		if(handbook_Config.Material2 != null ){
			need_material_list.Add(handbook_Config.Material2);
			compareCount++;
		}

		if(handbook_Config.Material3 != null ){
			need_material_list.Add(handbook_Config.Material3);
			compareCount++;
		}

		// Each required material counts once, at its first matching owned stack.
		foreach(System.Collections.ArrayList tempArrayList in need_material_list){
			int tempCode = int.Parse(tempArrayList[0].ToString());
			int tempNum = int.Parse(tempArrayList[1].ToString());
			
			//遍历PropMap
			foreach(PropVo tempPropVo in CacheManager.SP.worldVo.PropMap.Values){
				if(tempPropVo.code == tempCode){
					// The first owned stack with the code decides: too few ends the whole check
					// with false at once.
					if(tempPropVo.num < tempNum){
						return false;
					} else {
						frefectCompany ++;
						// The slots fill in order, only while still zero; the stored count is
						// taken from the recipe entry.
						if(need_material_1_id == 0){
							need_material_1_id = tempPropVo.id;
							need_material_1_num = tempNum;
						} else if(need_material_2_id == 0){
							need_material_2_id = tempPropVo.id;
							need_material_2_num = tempNum;
						} else if(need_material_3_id == 0){
							need_material_3_id = tempPropVo.id;
							need_material_3_num = tempNum;
						}
						break;
					}
				}
			}	
		}
		
		// Success needs every entry matched. Example: recipe entries for codes 101 and 102, owning
		// three of 101 against a need of two but none of 102, give 1 against 2 and so false; with
		// zero entries, 0 equals 0 and the result is true.
		if(frefectCompany == compareCount){
			return true;
		} else {
			return false;
		}
	}
}

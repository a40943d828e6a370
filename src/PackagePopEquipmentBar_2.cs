/*
 * Shows a name and a count. SetData writes both labels at once and keeps the values, so OnEnable
 * writes them again whenever the bar is re-enabled.
 */
using UnityEngine;

public class PackagePopEquipmentBar_2 : MonoBehaviour {

	public UILabel label_name;
	public UILabel num;

	private string name_value;
	private string num_value;

	void Awake () {

	}
	
	void OnEnable(){
		label_name.text = name_value;
		num.text = num_value;
	}
	
	public void SetData(string name_str, string num_str){
		name_value = name_str;
		num_value = num_str;

		label_name.text = name_value;
		num.text = num_value;
	}
}

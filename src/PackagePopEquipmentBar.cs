/*
 * Shows one name label. SetName stores the name, OnEnable writes the stored name to the label, and
 * SetColor wraps the label text in a color tag closed by [-].
 */
using UnityEngine;

public class PackagePopEquipmentBar : MonoBehaviour {

	public UILabel label_name;

	private string name_value;

	void Awake () {

	}

	void OnEnable(){
		label_name.text = name_value;
	}

	public void SetName(string str){
		name_value = str;
		string local = GameAppCs.SP.GetLocalizeStr ();
		string dino_name = "aa";
		label_name.text = dino_name;
	}

	public void SetColor(string color){
		// Runs only once a name is stored; each call adds another tag pair around the current
		// text.
		if(!string.IsNullOrEmpty(name_value)){
			label_name.text = color + label_name.text + "[-]";
		}
	}
}

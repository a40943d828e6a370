using UnityEngine;

[ExecuteInEditMode]
public class UILabel_FormatNum : MonoBehaviour {
    // Use this for initialization
    void OnEnable () {
        UILabel l = gameObject.GetComponent<UILabel>();

        if(l != null){
            // Runs on every enable, so the label must hold a plain integer string; "1234567"
            // becomes "1,234,567", and text that is already formatted or non-numeric makes
            // Convert.ToInt64 throw.
            l.text=System.Convert.ToInt64(l.text).ToString("#,##0;0");   
        }
    
    }
}

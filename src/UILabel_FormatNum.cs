using UnityEngine;

[ExecuteInEditMode]
public class UILabel_FormatNum : MonoBehaviour {
    // Use this for initialization
    void OnEnable () {
        UILabel l = gameObject.GetComponent<UILabel>();

        if(l != null){
            // Runs on every enable, so the label may hold a plain or already grouped integer
            // string; "1234567" becomes "1,234,567", and non-numeric text makes
            // the parse throw.
            l.text=long.Parse(l.text, System.Globalization.NumberStyles.Integer | System.Globalization.NumberStyles.AllowThousands).ToString("#,##0;0");   
        }
    
    }
}

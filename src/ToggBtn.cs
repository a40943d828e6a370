/*
 * Unity component that toggles a two-state button, showing one of two front objects, setting a
 * localized label and its position, and recording the state in index.
 */
using UnityEngine;

public class ToggBtn : MonoBehaviour {
    public GameObject front1;
    public GameObject front2;
    public UILabel labe;
    /// <summary>
    /// Stays -1 until setstate first runs, then holds 1 for on and 0 for off.
    /// </summary>
    public int index = -1;
    void Start() {
    }

    public void setstate(bool en)
    {
        string localize = GameAppCs.SP.GetLocalizeStr();

        if (en)
        {
            front1.SetActive(false);
            front2.SetActive(true);
            // The lookup key is the current locale string joined with a fixed id, so each language
            // needs its own entry; the off branch uses a different id.
            labe.text = CacheManager.languageConfigMap[localize + "5399"].Desc;
            labe.transform.localPosition = new Vector3(25, 0, 0);
            index = 1;
        }
        else
        {
            front1.SetActive(true);
            front2.SetActive(false);
            labe.text = CacheManager.languageConfigMap[localize + "5400"].Desc;
            labe.transform.localPosition = new Vector3(-55, 0, 0);
            index = 0;
        }
    }
    void Update() {
    }
}

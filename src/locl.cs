using UnityEngine;

public class locl : MonoBehaviour
{
    public UILabel l1;
    public UILabel l2;

    // Use this for initialization
    void Start()
    {
       localset();
    }
    /// <summary>
    /// Filled once from Start, so these labels do not follow a language change while the object
    /// lives.
    /// </summary>
    void localset()
    {
		string language = GameAppCs.SP.GetLocalizeStr();
        l1.text =CacheManager.languageConfigMap[language+"5351"].Desc;    
        l2.text = CacheManager.languageConfigMap[language+"5352"].Desc;    
    }
    
    // Update is called once per frame
    void Update()
    {
    }
}

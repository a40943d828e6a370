/*
 * One slot button on the extraction panel. Through setIni and setDie(true) it shows localised stat
 * labels on a full-opacity background. Through setNamInfo it instead shows a name that fades in
 * under a growing shadow, with a looping light sweep and a dimmed background. ExtractSelect sets
 * hitType and calls setCoin after each recount.
 */
using UnityEngine;
using System.Collections;

public class SelBtn : MonoBehaviour {

    public GameObject localInfo;
    public UILabel coin;

    public UISprite nameshadow;
    public UILabel dragname;

    public LightSet light;

    [HideInInspector]
    public int hitType;
    void Start () {
        localset();
        setIni();
	}

    public void setIni()
    {
        nameshadow.fillAmount = 0;
        dragname.alpha = 0;
        dragname.text = string.Empty;
        setDie(true);
        light.endLight();
    }

    private void localset()
    {
        string langu = GameAppCs.SP.GetLocalizeStr();
        
        UILabel gemLabel = localInfo.transform.Find("1").GetComponent<UILabel>();
        UILabel physicLabel = localInfo.transform.Find("2").GetComponent<UILabel>();
        UILabel mentalLabel = localInfo.transform.Find("3").GetComponent<UILabel>();
        UILabel silverLabel = localInfo.transform.Find("4").GetComponent<UILabel>();
        
        gemLabel.text =	 CacheManager.languageConfigMap [langu + "5444"].Desc;
		physicLabel.text = CacheManager.languageConfigMap [langu + "5435"].Desc;
		mentalLabel.text =	 CacheManager.languageConfigMap [langu + "5436"].Desc;
		silverLabel.text =	 CacheManager.languageConfigMap [langu + "5437"].Desc;
    }

    /// <summary>
    /// true shows the info labels and full-opacity background sprites; false hides the labels and
    /// dims the sprites to 0.56.
    /// </summary>
    public void setDie(bool en)
    {
        if (en)
        {
			localInfo.gameObject.SetActive(true);
        }
        else
        {
            localInfo.gameObject.SetActive(false);
        }
        setShadowLight(en);
    }

    /// <summary>
    /// Shows a cost based on the number of filled slots; a count outside 0 to 3 keeps the old text.
    /// </summary>
    public void setCoin()
    {
        switch (cacheMem.nowSelCount)
        {
            case 0: coin.text = "400"; break;
            case 1: coin.text = "600"; break;
            case 2: coin.text = "1,000"; break;
            case 3: coin.text = "1,000"; break;
        }
    }

    private void setShadowLight(bool isright)
    {
        UISprite[] sps = this.transform.Find("BG").GetComponentsInChildren<UISprite>();

        if (isright)
        {
            foreach (UISprite obj in sps)
            {
                obj.alpha = 1;
            }
        }
        else
        {
            foreach (UISprite obj in sps)
            {
                obj.alpha = 0.56f;
            }
        }
    }

    /// <summary>
    /// ind 0 shows dinoname as given; any other ind shows a localised text instead, which
    /// createDragon uses for type 9.
    /// </summary>
    public void setNamInfo(string dinoname, int ind=0)
    {
        string langu = GameAppCs.SP.GetLocalizeStr();
        setDie(false);
		if (ind == 0) {
			dragname.text = dinoname;
		} else {
			dragname.text =  CacheManager.languageConfigMap [langu + "5512"].Desc;
		}
        StartCoroutine(setShadow());
        light.startLight();
    }

    /// <summary>
    /// Adds 0.05 fill per frame. The name stays invisible up to half fill, then its alpha is twice
    /// the excess, so fill 0.75 gives alpha 0.5. Within 0.1 of full, both snap to 1.
    /// </summary>
    private IEnumerator setShadow()
    {
        nameshadow.fillAmount = 0;
        dragname.alpha = 0;
        while (true)
        {
            if (nameshadow.fillAmount < 1)
            {
                if (Mathf.Abs(nameshadow.fillAmount - 1) < 0.1f)
                {
                    nameshadow.fillAmount = 1;
                    dragname.alpha = 1;
                    break;
                }
                nameshadow.fillAmount += 0.05f;
                if (nameshadow.fillAmount > 0.5f)
                {
                    dragname.alpha = (nameshadow.fillAmount - 0.5f) * 2;
                }
                
                else
                {
                    dragname.alpha = 0;
                }
                
            }
            yield return 0;
        }

    }
	void Update () {
	
	}
}

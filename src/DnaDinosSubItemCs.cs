/*
 * One tile of the DNA book list. After Ini and setTab it fills its labels, creates a 2D dragon
 * object for its entry, and shows the event and new markers. The dragon comes from the first
 * nonzero code in the slash-separated battledragon_code, or failing that econdragon_code. The
 * object's id goes into cacheMem.ids so the owning page can remove it, and Update looks the object
 * up again every frame and re-attaches it at Anipos. Selecting the tile through setCheck writes
 * its config into the page's dataneed and restyles the page's buttons.
 */
using UnityEngine;
using System;

public class DnaDinosSubItemCs : UIBaiscCs
{
    /// <summary>
    /// Fetched again on each frame by showDin, using id.
    /// </summary>
    CGameObject2D target;
    public Transform Anipos;
    public Transform newIcon;
    UILabel descLabel;
    UILabel nameLabel;
    int type;
    public GameObject gcheck;
    public GameObject limitSprite;
    public static string NAME = "DnaDinosSubItemCs";
    /// <summary>
    /// Id of the dragon object made by getloadDragon.
    /// </summary>
    int id;
    int t = 0;
    public IdentifyConfig identifyConfig { get; set; }
    /// <summary>
    /// Removes the tile's own UIPanel component when it starts.
    /// </summary>
    void Start()
    {
        UIPanel uip = GetComponent<UIPanel>();
        UnityEngine.Object.Destroy(uip);
    }

    void Update()
    {
        showDin();
    }
    /// <summary>
    /// Battle dragon codes win over econ codes. If neither list has a nonzero entry, nothing is
    /// created and id is left unchanged. A battle config's Resource_code is passed as it is, while
    /// a trade config's is parsed as an integer first.
    /// </summary>
    void getloadDragon()
    {

        if (identifyConfig != null)
        {
            string[] brr = identifyConfig.battledragon_code.Split("/".ToCharArray());
            string[] drr = identifyConfig.econdragon_code.Split("/".ToCharArray());
            int brrCount = -1;
            int drrCount = -1;
            brrCount = test(brr);
            drrCount = test(drr);
            if (brrCount > -1)
            {
                BattleDragonConfig bdc = CacheManager.battleDragonConfigMap[int.Parse(brr[brrCount])];
				int _id = CObjectManager.SP.GetNextID();
				id = _id;
                cacheMem.ids.Add(_id);
                CObjectManager.SP.CreateObject2D (0, _id,bdc.Resource_code,Anipos.position, new Vector3(.2f, .2f, .2f), 8, false, 0, true, EObject2DKind.kind_dragon, true, "r", true, -1, true);
	
            }
            else if (drrCount > -1)
            {
                TradeDragonConfig bdc = CacheManager.tradeDragonConfigMap[int.Parse(drr[drrCount])];
				int _id = CObjectManager.SP.GetNextID();
				id = _id;
                cacheMem.ids.Add(_id);
                CObjectManager.SP.CreateObject2D (0, _id,int.Parse(bdc.Resource_code),Anipos.position, new Vector3(.2f, .2f, .2f), 8, false, 0, true, EObject2DKind.kind_dragon, true, "r", true, -1, true);

            }
        }
    }
    /// <summary>
    /// Runs every frame from Update. It re-reads the object by id and, if one is returned,
    /// re-initializes it under the dragon's name, attaches it to Anipos and sets its first child
    /// SpriteRenderer to local y 0.2.
    /// </summary>
    void showDin()
    {
        if (identifyConfig != null)
        {
           
            string[] brr = identifyConfig.battledragon_code.Split("/".ToCharArray());
            string[] drr = identifyConfig.econdragon_code.Split("/".ToCharArray());
            int brrCount = -1;
            int drrCount = -1;
            brrCount = test(brr);
            drrCount = test(drr);
            if (brrCount > -1)
            {
                BattleDragonConfig bdc = CacheManager.battleDragonConfigMap[int.Parse(brr[brrCount])];
                target = CObjectManager.SP.GetObject2D(id);

                if (target != null)
                {

                    target.Init(bdc.dragon_name, Anipos.position, new Vector3(1f, 1f, 1f), -1, true,true);
                    target.AttachObject2(Anipos.gameObject, Anipos.position,1);

                    target.SetSpriteRender(2, true);
                }
            }
            else if (drrCount > -1)
            {
                TradeDragonConfig bdc = CacheManager.tradeDragonConfigMap[int.Parse(drr[drrCount])];
                target = CObjectManager.SP.GetObject2D(id);

                if (target != null)
                {
                    target.Init(bdc.Name, Anipos.position, new Vector3(1f, 1f, 1f), -1, true,true);
                    target.AttachObject2(Anipos.gameObject, Anipos.position,1);
                    target.SetSpriteRender(2, true);
                }

            }

            if (target != null && target.m_MainObject != null && target.m_MainObject.GetComponentInChildren<SpriteRenderer>() != null)
            {
                SpriteRenderer sr=target.m_MainObject.GetComponentInChildren<SpriteRenderer>();
                sr.transform.localPosition = new Vector3(0, .2f, 0);
            }
            t = 1;
        }
    }

    /// <summary>
    /// Index of the first nonzero entry, or -1 if there is none. Example: "0/7" split gives 1.
    /// </summary>
    int test(string[] strs)
    {
        for (int i = 0; i < strs.Length; i++)
        {
            int a = int.Parse(strs[i]);
            if (a == 0)
            {
                continue;
            }
            else
            {
                return i;
            }
        }

        return -1;
    }
    void OnEnable()
    {

    }

    void Awake()
    {
        
    }

    /// <summary>
    /// Must run before setTab, which uses the labels and Anipos found here.
    /// </summary>
    public void Ini()
    {
        FindIni();
        
    }
    /// <summary>
    /// Also resets the check mark and the new icon to hidden.
    /// </summary>
    void FindIni()
    {
        Anipos = this.gameObject.transform.FindChild("Anipos");
        descLabel = this.gameObject.transform.FindChild("FirstPage/DescLabel").GetComponent<UILabel>();
        nameLabel = this.gameObject.transform.FindChild("FirstPage/NameLabel").GetComponent<UILabel>();
        gcheck=this.gameObject.transform.FindChild("checked").gameObject;
        gcheck.SetActive(false);
        limitSprite = this.gameObject.transform.FindChild("limitSprite").gameObject;
        newIcon = this.gameObject.transform.FindChild("FirstPage/new");
        newIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// The PlayerPrefs value for this user is a comma list of entry codes still flagged as new. A
    /// match shows the icon and is overwritten with "0". If every other entry was already "0", the
    /// key is deleted; otherwise the list is saved back. Example for code 3: "3,0,5" is saved as
    /// "0,0,5", and "0,0" is deleted. The literal "System.String[]" counts as no list and hides the
    /// icon.
    /// </summary>
    void setNewIcon()
    {
        if (PlayerPrefs.HasKey("Handbook_" + CacheManager.SP.userVo.ucode))
        {
            string str = PlayerPrefs.GetString("Handbook_" + CacheManager.SP.userVo.ucode);
            if (str != "System.String[]")
            {
                string[] arr = str.Split(',');
                int j = 0;
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i] == identifyConfig.code.ToString())
                    {
                        newIcon.gameObject.SetActive(true);
                        arr[i] = "0";
                    }
                    else if (arr[i] == "0")
                    {
                        j++;
                        continue;
                    }
                    else
                    {
                        continue;
                    }
                }
                if (j == arr.Length)
                {
                    PlayerPrefs.DeleteKey("Handbook_" + CacheManager.SP.userVo.ucode);
                }
                else
                {
                    string s = string.Empty;
                    for (int i = 0; i < arr.Length; i++)
                    {
                        if (i < arr.Length - 1)
                        {
                            s = s + arr[i] + ",";
                        }
                        else
                        {
                            s += arr[i];
                        }
                    }
                    PlayerPrefs.SetString("Handbook_" + CacheManager.SP.userVo.ucode, s);
                }
            }
            else
            {
                newIcon.gameObject.SetActive(false);
            }
        }
    }


	/// <summary>
	/// Calls getloadDragon, so each call creates another dragon object and id.
	/// </summary>
	public void setTab(){
		if(identifyConfig!=null){
            nameLabel.text = identifyConfig.name;
            descLabel.text = identifyConfig.desc;
            string[] Materials = identifyConfig.cost_dna.Split("/".ToCharArray());
            getloadDragon();
            setLimit(identifyConfig);
            setNewIcon();
        }
	}

    /// <summary>
    /// Shows limitSprite only when isEvent is 1.
    /// </summary>
    void setLimit(IdentifyConfig ident)
    {
        int start = (ident.code-1) * 4;
        int end = start + 4;

        if (ident.isEvent == 1)
        {
            limitSprite.gameObject.SetActive(true);
        }
        else
        {
            limitSprite.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// A value of g above 0 checks this tile and passes its config to the page's dataneed and
    /// setButton_State; 0 or less only hides the mark. Nothing happens while gcheck or the config
    /// is null.
    /// </summary>
    public void setCheck(int g)
    {
        if (gcheck != null && identifyConfig != null)
        {

            if (g > 0)
            {
                gcheck.SetActive(true);
                (GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaDinosSubCs.dataneed = identifyConfig;
                (GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaDinosSubCs.setButton_State(identifyConfig);
            }
            else
            {
                gcheck.SetActive(false);
            }
        }
    }
}

/*
 * Drives the DNA book sub-page for one dinosaur category. Each time it is enabled it rebuilds the
 * list of unlocked identify entries, makes one item tile per entry, and fills the DNA, gold and
 * collected-count labels. Tiles and the four bottom buttons all send their clicks to OnClik.
 * Selecting a tile makes that tile write its config into dataneed and style the buttons from
 * CacheManager.SP.bookStates; pressing an enabled button then passes dataneed and the button index
 * to cacheMem and opens DinoPop. bookStates holds four slots per entry, so entry code c owns
 * indices (c-1)*4 to (c-1)*4+3.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;

public class DnaDinosSubCs : MonoBehaviour
{
    /// <summary>
    /// Both four-label arrays are filled in reverse by setDnaNumLabel, so element 0 shows the
    /// highest of its four DNA slots.
    /// </summary>
    public UILabel[] specificDnaLabels = new UILabel[4];
    public UILabel[] dnaLabels = new UILabel[4];
    public UIButton arrowButton;
    public UIButton leftArrowButton;
    public UIButton rightArrowButton;
    public UILabel dinoNumLabel;
    public UILabel money;
    public DnaDinosSubItemCs dnaDinosSubItemCs;
    public UIGrid grid;
    public UILabel specificLabel;
    /// <summary>
    /// Buttons btns/do1 to btns/do4, collected by FindIni. List index i matches offset i within an
    /// entry's four bookStates slots and is passed on as cacheMem.index.
    /// </summary>
    public List<UIButton> downChar;
    public UILabel title;
    /// <summary>
    /// IdentifyConfig of the selected tile, written by DnaDinosSubItemCs.setCheck. While it is
    /// null, OnClik ignores the buttons.
    /// </summary>
    public object dataneed;
    /// <summary>
    /// Entries shown on the page, rebuilt by setTabs; createTabs makes one tile per element.
    /// </summary>
    private List<IdentifyConfig> currentIdentifies = new List<IdentifyConfig>();
    /// <summary>
    /// Tiles found after createTabs; setListen and OnClik walk this array, and deleteobj destroys
    /// its objects.
    /// </summary>
    private DnaDinosSubItemCs[] dinosub = new DnaDinosSubItemCs[0];
    /// <summary>
    /// Template for the filler tiles that pad the grid to three slots; createTabs leaves it
    /// inactive.
    /// </summary>
    public GameObject shadow;
    /// <summary>
    /// Filler clones made from shadow, destroyed by deleteobj.
    /// </summary>
    private List<GameObject> childs = new List<GameObject>();
	public static string NAME = "DnaDinosSubCs";
    /// <summary>
    /// Ini and setDisable run their one-time setup only while this is 0.
    /// </summary>
    int aa;
    // Use this for initialization
    void OnEnable()
    {
        // The page is rebuilt on every enable, so tiles and labels match the cache at that moment.
        Ini();
        // Guides 2, 9 and 13 all start the same highlight coroutine.
        if (NewbieGuideManager.Instance.isGuide)
        {
            if (NewbieGuideManager.Instance.newbieGuideID == 9)
            {
                StartCoroutine(WaitGuide());
            }
            else if (NewbieGuideManager.Instance.newbieGuideID == 2)
            {
                StartCoroutine(WaitGuide());
            }
            else if (NewbieGuideManager.Instance.newbieGuideID == 13)
            {
                StartCoroutine(WaitGuide());
            }
        }
    }

    /// <summary>
    /// Waits 0.2 seconds, then finds the first tile by the "_0" name suffix that createTabs gives
    /// it, outlines it and limits touches to its area. Guides 13 and 9 also set the guide step to
    /// 8; guide 2 leaves clickNo as it is.
    /// </summary>
    IEnumerator WaitGuide()
    {
        yield return new WaitForSeconds(.2f);
        Transform t = transform.FindChild("CenterAnchor/ScrollPanel/UIGrid/DnaDinosSubItemCs(Clone)_0");
        if (NewbieGuideManager.Instance.newbieGuideID == 13)
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 8;
        }
        else if(NewbieGuideManager.Instance.newbieGuideID == 9)
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 8;
        }
        t.FindChild("FirstPage/bg/GoldOutline").gameObject.SetActive(true);
        NewbieGuideManager.Instance.SetTouchArea(t.position, new Vector2(532, 594), NewbieGuideManager.PostionType.UIPosition);
    }

    void LocalSet()
    {
        string str = GameAppCs.SP.GetLocalizeStr();
        UILabel labelback = transform.Find("CenterAnchor/BkgSprite/down/Back/Label").GetComponent<UILabel>();
        UILabel detailsLabel = transform.Find("CenterAnchor/BkgSprite/down/detail/label1").GetComponent<UILabel>();

        labelback.text = CacheManager.languageConfigMap[str+"5516"].Desc;
        detailsLabel.text = CacheManager.languageConfigMap[str + "5159"].Desc;
        specificLabel.text = CacheManager.languageConfigMap[str+"5161"].Desc;
    }

    /// <summary>
    /// Shared click handler for tiles and buttons. A tile click checks that tile and unchecks every
    /// other one; setCheck(1) writes dataneed and restyles the buttons. During guide 2, 9 or 13 the
    /// tile outline is then cleared and the touch area moves to the first button as step 9.
    /// </summary>
    void OnClik(GameObject obj)
    {
        if (dinosub.Length > 0)
        {
            for (int i = 0; i < dinosub.Length; i++)
            {
                if (obj == dinosub[i].gameObject)
                {
                    dinosub[i].setCheck(1);
                    if (NewbieGuideManager.Instance.isGuide)
                    {
                        Transform t = transform.FindChild("CenterAnchor/ScrollPanel/UIGrid/DnaDinosSubItemCs(Clone)_0");
                        t.FindChild("FirstPage/bg/GoldOutline").gameObject.SetActive(false);
                        if (NewbieGuideManager.Instance.newbieGuideID == 9)
                        {
                            Transform t1 = transform.FindChild("btns/do1");
                            NewbieGuideManager.Instance.nowGuide.clickNo = 9;
                            NewbieGuideManager.Instance.SetTouchArea(t1.position, new Vector2(172, 172), NewbieGuideManager.PostionType.UIPosition);
                        }
                        else if (NewbieGuideManager.Instance.newbieGuideID == 2)
                        {
                            Transform t1 = transform.FindChild("btns/do1");
                            NewbieGuideManager.Instance.nowGuide.clickNo = 9;
                            NewbieGuideManager.Instance.SetTouchArea(t1.position, new Vector2(172, 172), NewbieGuideManager.PostionType.UIPosition);
                        }
                        else if (NewbieGuideManager.Instance.newbieGuideID == 13)
                        {
                            Transform t1 = transform.FindChild("btns/do1");
                            NewbieGuideManager.Instance.nowGuide.clickNo = 9;
                            NewbieGuideManager.Instance.SetTouchArea(t1.position, new Vector2(172, 172), NewbieGuideManager.PostionType.UIPosition);
                        }
                    }
                }
                else
                {
                    dinosub[i].setCheck(-1);
                }
            }
        }

        // Buttons act only after a tile has been selected and only while enabled; setButton_State
        // disables the buttons whose bookStates slot is 0.
        if (downChar.Count > 0 && dataneed != null)
        {
            for (int i = 0; i < downChar.Count; i++)
            {
                if (downChar[i].isEnabled && obj == downChar[i].gameObject)
                {
                    // At battle level 6 the pop-up is blocked and a localized message is shown
                    // instead.
                    if (CacheManager.SP.userVo.Battlelevel == 6)
                    {
                        string str2 = CacheManager.languageConfigMap["50269"].Desc;
                        HttpSendManager.SP.SinglePop(str2);
                        return;
                    }


                    (GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaDinosSubCs.setCameraShow(false);
                    // The DNABook sub-page camera has already dropped layer 8. cacheMem then
                    // carries the selected entry and the button index, 0 to 3, to the pop-up.
                    GameAppCs.SP.Ui2dManager.ShowUIByName2(DinoPop.NAME, true, 7);
                    cacheMem.dataneed = dataneed;
                    cacheMem.index = i;
                    if (NewbieGuideManager.Instance.isGuide)
                    {
                        if (NewbieGuideManager.Instance.newbieGuideID == 9)
                        {
                            NewbieGuideManager.Instance.ShowMask();
                        }
                        else if (NewbieGuideManager.Instance.newbieGuideID == 2)
                        {
                            NewbieGuideManager.Instance.ShowMask();
                        }
                        else if (NewbieGuideManager.Instance.newbieGuideID == 13)
                        {
                            NewbieGuideManager.Instance.ShowMask();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Collects the buttons in order, so downChar[0] is do1. Clearing first keeps repeated calls
    /// from appending duplicates.
    /// </summary>
    void FindIni()
    {
        downChar.Clear();

        for (int i = 1; i < 5; i++)
        {
            downChar.Add(transform.Find("btns/do" + i).GetComponent<UIButton>());
        }
        grid = transform.Find("CenterAnchor/ScrollPanel/UIGrid").GetComponent<UIGrid>();

    }

    /// <summary>
    /// Must run after createTabs, because it hooks OnClik to the tiles now in dinosub. Assigning
    /// onClick replaces any earlier handler, so calling this on every enable adds no duplicates.
    /// </summary>
    void setListen()
    {
        UIEventListener.Get(leftArrowButton.gameObject).onClick = leftArrowListener;
        UIEventListener.Get(rightArrowButton.gameObject).onClick = rightArrowListener;
        UIEventListener.Get(arrowButton.gameObject).onClick = backToDino;
        if (dinosub.Length > 0)
        {
            for (int i = 0; i < dinosub.Length; i++)
            {
                UIEventListener.Get(dinosub[i].gameObject).onClick = OnClik;
            }
        }


        for (int i = 0; i < downChar.Count; i++)
        {
            UIEventListener.Get(downChar[i].gameObject).onClick = OnClik;
        }
    }
    /// <summary>
    /// Gives all four buttons the locked look (Back and Imag at full size, Background and Image
    /// shrunk to 0.01) and hides them until setButton_State shows them for a selected tile.
    /// </summary>
    void numbutIni()
    {
        for (int i = 0; i < downChar.Count; i++)
        {
            downChar[i].transform.Find("Background").GetComponent<Transform>().localScale = new Vector3(.01f, .01f, .01f);
            downChar[i].transform.Find("Image").GetComponent<Transform>().localScale = new Vector3(.01f, .01f, .01f);
            downChar[i].transform.Find("Back").GetComponent<Transform>().localScale = new Vector3(1f, 1f, 1f);
            downChar[i].transform.Find("Imag").GetComponent<Transform>().localScale = new Vector3(1f, 1f, 1f);
            downChar[i].gameObject.SetActive(false);
        }
    }
	/// <summary>
	/// Shows the four buttons for config and styles each one from bookStates[(config.code-1)*4 +
	/// i]. A value of 0 gives the locked look with the UIButton disabled; any other value gives the
	/// unlocked look with it enabled. Example: code 2 reads slots 4 to 7. A null config leaves the
	/// buttons unchanged.
	/// </summary>
	public  void setButton_State(IdentifyConfig config)
	{
	    if(config!=null){
	        int startCode=(config.code-1)*4;
            for(int i=0;i<4;i++){
                downChar[i].gameObject.SetActive(true);
                if (CacheManager.SP.bookStates[i + startCode] == 0)
                {
                    downChar[i].enabled = false;
                    downChar[i].transform.Find("Background").GetComponent<Transform>().localScale = new Vector3(.01f, .01f, .01f);
                    downChar[i].transform.Find("Image").GetComponent<Transform>().localScale = new Vector3(.01f, .01f, .01f);
                    downChar[i].transform.Find("Back").GetComponent<Transform>().localScale = new Vector3(1f, 1f, 1f);
                    downChar[i].transform.Find("Imag").GetComponent<Transform>().localScale = new Vector3(1f, 1f, 1f);
                }
                else 
                {
                    downChar[i].transform.Find("Background").GetComponent<Transform>().localScale = new Vector3(1f,1f,1f);
                    downChar[i].transform.Find("Image").GetComponent<Transform>().localScale = new Vector3(1f, 1f, 1f);
                    downChar[i].transform.Find("Back").GetComponent<Transform>().localScale = new Vector3(.01f, .01f, .01f);
                    downChar[i].transform.Find("Imag").GetComponent<Transform>().localScale = new Vector3(.01f, .01f, .01f);
                    downChar[i].enabled = false;
                    downChar[i].enabled = true;
                }
            }
	    }
	}
    /// <summary>
    /// Deactivates the page; while aa is 0 it first rebuilds it through Ini.
    /// </summary>
    public void setDisable()
    {
        if (aa == 0)
        {
            Ini();
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The prefab lookup, hiding the item UI, FindIni and LocalSet run only while aa is 0; the rest
    /// runs on every call. setIniValue comes before setListen because setListen hooks the tiles
    /// that createTabs makes.
    /// </summary>
    void Ini()
    {
        if (aa == 0)
        {
            // Load 2d Prefeb
            dnaDinosSubItemCs = (UI_2DManagerCs.SP.uiMap["DnaDinosSubItemCs"].obj as GameObject).GetComponent<DnaDinosSubItemCs>();

            GameAppCs.SP.Ui2dManager.HidenUIByName2(DnaDinosSubItemCs.NAME);

            FindIni();
            LocalSet();
        }

        setIniValue();
        setPeronInfo();
        setListen();
    }

    /// <summary>
    /// setTabs must come before setDinoNumLabel and createTabs, which both read currentIdentifies.
    /// numbutIni runs last, so the buttons start hidden after every rebuild.
    /// </summary>
    void setIniValue()
    {
        setDnaNumLabel();
        setTabs();
        setDinoNumLabel();
        LoadManager.SP.StartLoad();
        createTabs();
        numbutIni();

    }
    /// <summary>
    /// Removes the 2D dragon objects and the tiles, then shows the DNABook's DnaDinosCs page and
    /// hides its DnaDinosSubCs page.
    /// </summary>
    void backToDino(GameObject obj)
    {
        deleteItems();
        deleteobj();
        (GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaDinosCs.gameObject.SetActive(true);
        (GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaDinosSubCs.gameObject.SetActive(false);
    }

    void leftArrowListener(GameObject obj)
    {

    }
    void rightArrowListener(GameObject obj)
    {

    }

    /// <summary>
    /// Clears the old tiles and dragon objects, then makes one tile per entry, names it with an
    /// "_i" suffix and sets it up through Ini and setTab. With fewer than three entries, each tile
    /// loses its UIDragScrollView, and the grid is padded to three slots with shadow clones named
    /// "EE_i". Under alphabetic sorting these come after the tiles, because "E" follows "D".
    /// Example: one entry gives one tile and two fillers, EE_0 and EE_1.
    /// </summary>
    void createTabs()
    {
        deleteItems();
        deleteobj();
        grid.sorting = UIGrid.Sorting.Alphabetic;
       
       
        for (int i = 0; i < currentIdentifies.Count; i++)
        {
            GameObject go = (GameObject)GameObject.Instantiate(dnaDinosSubItemCs.gameObject);
            go.transform.parent = grid.transform;
            go.name = go.name + "_" + i;
            go.transform.localScale = grid.transform.localScale;
            if (currentIdentifies.Count < 3)
            {
                UIDragScrollView uis = go.GetComponent<UIDragScrollView>();
                UnityEngine.Object.Destroy(uis);
            }
            DnaDinosSubItemCs dss = go.GetComponent<DnaDinosSubItemCs>();
            dss.identifyConfig = currentIdentifies[i];
            dss.Ini();
            dss.setTab();
            
            grid.Reposition();
        }
        // deleteobj destroyed the previous tiles immediately, so only the tiles made above are
        // found here.
        dinosub = this.gameObject.GetComponentsInChildren<DnaDinosSubItemCs>();
        if (currentIdentifies.Count < 3)
        {
            // The template is active only while it is cloned, so the fillers start active; it is
            // hidden again afterwards.
            shadow.SetActive(true);
            childs.Clear();
            for (int i = 0; i < 3-currentIdentifies.Count; i++)
            {
                GameObject go = GameObject.Instantiate(shadow) as GameObject;
                go.transform.parent = grid.transform;
                go.name = "EE_"+i;
                go.transform.localScale = grid.transform.localScale;
                childs.Add(go);
                grid.enabled = true;
                grid.Reposition();
                
           }
            shadow.SetActive(false);
        }
       
        
    }

    void Update()
    { 
        
    }

     /// <summary>
     /// Returns the index of the first entry whose integer value is not 0, or -1 if every entry is
     /// 0 or the array is empty. Example: {"0","0","5"} gives 2. int.Parse throws on non-numeric
     /// text.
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
    /// <summary>
    /// Rebuilds currentIdentifies from bookStates. Each nonzero slot i belongs to entry code i/4+1
    /// (slot 9 belongs to code 3), and that entry is added once if its dragon_type parses to the
    /// current category. Entries therefore appear in ascending code order.
    /// </summary>
    void setTabs()
    {
        string str = GameAppCs.SP.GetLocalizeStr();
        currentIdentifies.Clear();
        title.text = DnaCache.SP.hitname;
        transform.Find("CenterAnchor/BkgSprite/down/detail/label2").GetComponent<UILabel>().text =DnaCache.SP.hitname+" "+CacheManager.languageConfigMap[str+"5160"].Desc ;
        for(int i=0;i<CacheManager.SP.bookStates.Count;i++){
			if(CacheManager.SP.bookStates[i]>0){
				int code=i/4+1;
				IdentifyConfig config=CacheManager.identifyConfigMap[code];
				if(!currentIdentifies.Contains(config)&&int.Parse(config.dragon_type)==CacheManager.SP.currentDinoCategory){
					currentIdentifies.Add(config);
				}
			}
		}
    }

    public void setPeronInfo()
    {
        money.text = ConvertGoldLabel.GetConvertedGoldStr(CacheManager.SP.userVo.Gold);
    }

    /// <summary>
    /// dnaLabels shows dnaNums[3] down to dnaNums[0]. specificDnaLabels shows the category's slots
    /// category*4 to category*4+3, also reversed, and cacheMem.IncubNums receives them in the same
    /// reversed order. Example: category 2 gives slots 11, 10, 9 and 8.
    /// </summary>
    public void setDnaNumLabel()
    {

        for (int i = 3; i >= 0; i--)
        {
            dnaLabels[3 - i].text = string.Format("{0:N0}", CacheManager.SP.dnaNums[i]);
        }

        cacheMem.IncubNums.Clear();
        for (int i = 3; i >= 0; i--)
        {
            int index = (i) + CacheManager.SP.currentDinoCategory * 4;
            specificDnaLabels[3 - i].text = string.Format("{0:N0}", CacheManager.SP.dnaNums[index]);
            cacheMem.IncubNums.Add(CacheManager.SP.dnaNums[index]);
        }
    }

    /// <summary>
    /// Shows collected slots over total slots for the listed entries. Example: two entries with
    /// five nonzero slots among their eight show "5/8".
    /// </summary>
    void setDinoNumLabel()
    {
        int total = 0;
        int current = 0;

        foreach (IdentifyConfig config in currentIdentifies)
        {
            int startCode = (config.code - 1) * 4;

            for (int i = 0; i < 4; i++)
            {
                if (CacheManager.SP.bookStates[i + startCode] > 0)
                {
                    current++;
                }
            }
        }
        total = currentIdentifies.Count * 4;

        dinoNumLabel.text = current + "/" + total;
    }

    /// <summary>
    /// Runs the same cleanup as backToDino without switching pages.
    /// </summary>
    public void ClearHand()
    {
        deleteobj();
        deleteItems();
    }

    /// <summary>
    /// Fillers use deferred Destroy. Tiles use DestroyImmediate, so the GetComponentsInChildren
    /// call in createTabs no longer finds them in the same frame.
    /// </summary>
    void deleteobj()
    {
        if (childs.Count > 0)
        {
            foreach (GameObject dnaDinosSubItemCs in childs)
            {
                if (dnaDinosSubItemCs != null)
                {
                    UnityEngine.Object.Destroy(dnaDinosSubItemCs);
                }
            }
            childs.Clear();
        }
        if (currentIdentifies.Count > 0 && dinosub.Length > 0)
        {
            for (int i = 0; i < dinosub.Length; i++)
            {
                if (dinosub[i] != null && dinosub[i].gameObject != null)
                {
                    UnityEngine.Object.DestroyImmediate(dinosub[i].gameObject);
                }
            }
        }
    }
    /// <summary>
    /// Removes every 2D dragon object whose id the tiles registered in cacheMem.ids, then empties
    /// that shared list.
    /// </summary>
    void deleteItems()
    {
        if (cacheMem.ids.Count > 0)
        {
            for (int i = 0; i < cacheMem.ids.Count; i++)
            {
                CObjectManager.SP.RemoveObject2D(cacheMem.ids[i]);
            }
        }
        cacheMem.ids.Clear();
    }

    /// <summary>
    /// false clears bit 8 (layer 8) from the Camera child's culling mask and sets depth 9; true
    /// sets the bit again with depth 15. Example: a mask of 0x1FF becomes 0xFF when hidden.
    /// </summary>
    public void setCameraShow(bool var)
    {
        UnityEngine.Camera c = transform.Find("Camera").GetComponentInChildren<UnityEngine.Camera>();
        if (!var)
        {
            c.cullingMask &= ~(1<<8);
            c.depth = 9;
        }
        else
        {
            c.cullingMask |= 1<<8;
            c.depth = 15;
        }
    }
}

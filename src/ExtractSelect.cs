/*
 * Runs the DNA extraction panel: three selection slots, a single and a multi draw button, and
 * their gold prices. Clicking a slot stores it in hitIndex and opens the everyDino picker. The
 * picker calls back into createDragon or removeDragon, which update ids, codes and the slot's
 * hitType. judgeCount then recounts the filled slots into cacheMem.nowSelCount and reprices both
 * draws. Clicking a draw button sends a lottery request with the three slots' hitType values and
 * blocks further clicks until recallreset; CultMoney later deducts the price that matches the
 * stored type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExtractSelect : MonoBehaviour {

    public GameObject    singleBtn;
	public GameObject    mulBtn;
	public UISprite      Icon;	
	public UILabel		singleMoney;
	public UILabel		multiMoney;

    /// <summary>
    /// selBtns and selBtnsTex run in parallel with ids and codes, and all four are indexed by
    /// hitIndex, so each list needs at least three entries.
    /// </summary>
    public List<SelBtn>   selBtns=new List<SelBtn>();	
    public List<UISprite> selBtnsTex=new List<UISprite>();

    private int numsingle;
    private int numMulti;
	
	/// <summary>
	/// 1 for a pending single draw, 2 for a pending multi draw, and 0 once CultMoney has charged
	/// it.
	/// </summary>
	private int type;
	/// <summary>
	/// The slot clicked last; createDragon, removeDragon and showDino all act on this slot.
	/// </summary>
	private int hitIndex;
	/// <summary>
	/// For each slot, the id of the 2D model shown in it, or -1 when it has none; codes holds the
	/// matching dragon code, where 0 means no dragon.
	/// </summary>
	private int[] ids=new int[]{-1,-1,-1};
	private int[] codes=new int[] { 0, 0, 0 };

	/// <summary>
	/// Cleared when a draw request is sent and set again only by recallreset, so no second request
	/// can be sent in between.
	/// </summary>
	private bool candraw=true;

	void Start () {
		setListen();
		// Hides the slot sprites and computes the zero-slot prices before the localised labels are
		// written.
		setDefault();
		localset();
	}

	private void setListen()
	{
		UIEventListener.Get(singleBtn).onClick =Onclik;
		UIEventListener.Get(mulBtn).onClick    =Onclik;

		foreach(SelBtn obj in selBtns)
		{
			UIEventListener.Get(obj.gameObject).onClick=Onclik;
		}
	}

	private void localset()
	{
		string langu=GameAppCs.SP.GetLocalizeStr ();

		UILabel tipLabel = this.transform.Find ("down/BG/Label").GetComponent<UILabel> ();
		tipLabel.text =CacheManager.languageConfigMap[langu+"5439"].Desc;

		UILabel label1 = singleBtn.transform.Find ("Label").GetComponent<UILabel> ();
		UILabel label2 = mulBtn.transform.Find ("Label").GetComponent<UILabel> ();
		
		label1.text = CacheManager.languageConfigMap [langu + "5440"].Desc;
		label2.text = CacheManager.languageConfigMap [langu + "5441"].Desc;
    }

    /// <summary>
    /// Prices grow with the number of filled slots, and the multi price is ten times the single
    /// one. For example, two filled slots give 4000 and 40000. Each button is then disabled when
    /// gold is below its price.
    /// </summary>
    private void setMoneylocal()
    {
        // A count outside 0 to 3 matches no case, so the previous prices stay.
        switch (cacheMem.nowSelCount)
        {
            case 0: numsingle = 3000; numMulti = 30000; break;
            case 1: numsingle = 3400; numMulti = 34000; break;
            case 2: numsingle = 4000; numMulti = 40000; break;
            case 3: numsingle = 5000; numMulti = 50000; break;
        }
        setMoney();
        // For example, with 3500 gold and one filled slot, single costs 3400 and stays enabled,
        // while multi at 34000 is disabled.
        if (CacheManager.SP.userVo.Gold < numsingle)
        {
            setSingleBtnState(false);
        }
        else
        {
            setSingleBtnState(true);
        }

        if (CacheManager.SP.userVo.Gold < numMulti)
        {
            setMulBtnState(false);
        }
        else
        {
            setMulBtnState(true);
        }
    }

	private void setMoney()
	{
		// N0 adds group separators and drops decimals, so 30000 shows as 30,000 in an English
		// culture.
		singleMoney.text = string.Format ("{0:N0}", numsingle);
		multiMoney.text = string.Format ("{0:N0}", numMulti);
	}

    /// <summary>
    /// Disabling removes the BoxCollider so the button gets no clicks, and it swaps both background
    /// sprites to the disabled look.
    /// </summary>
    private void setSingleBtnState(bool en)
    {
        UISprite other = singleBtn.transform.Find("Background").GetComponent<UISprite>();
        UISprite icon = singleBtn.transform.Find("Background_1").GetComponent<UISprite>();

        if (en)
        {
            singleBtn.GetComponent<BoxCollider>().enabled = true;
            other.spriteName = "public_01_035";
            icon.spriteName = "public_01_035"; 
        }
        else
        {
            singleBtn.GetComponent<BoxCollider>().enabled = false;
            other.spriteName = "JD_01_031";
            icon.spriteName = "JD_01_031"; 
        }
    }

    private void setMulBtnState(bool en)
    {
        UISprite other = mulBtn.transform.Find("Background").GetComponent<UISprite>();
        UISprite icon = mulBtn.transform.Find("Background_1").GetComponent<UISprite>();
        if (en)
        {
            mulBtn.GetComponent<BoxCollider>().enabled = true;
            other.spriteName = "public_01_035";
            icon.spriteName = "public_01_035";
        }
        else
        {
            mulBtn.GetComponent<BoxCollider>().enabled = false;
            other.spriteName = "JD_01_031";
            icon.spriteName = "JD_01_031"; 
        }
    }
	/// <summary>
	/// Charges the price of the pending draw, chosen by type, and then clears type so a repeated
	/// call charges nothing. The prices used are those set at the last judgeCount.
	/// </summary>
	public void CultMoney()
	{

		if (type == 1)
		{
			CacheManager.SP.userVo.Gold-=numsingle;
			type = 0;
		}
		else if (type == 2)
		{
			CacheManager.SP.userVo.Gold-=numMulti;
			type=0;
		}
		setMoney ();

	}
    /// <summary>
    /// One handler serves both draw buttons and the slots, so the candraw check also blocks slot
    /// clicks while a draw is pending.
    /// </summary>
    private void Onclik(GameObject obj)
    {
		if(!candraw)
			return;
		if (obj == singleBtn)
		{
			type=1;
            // The first argument is 0 for a single draw and 1 for a multi draw; the three hitType
            // values give each slot's type, with 0 for an empty slot.
            HttpSendManager.SP.sendLotteryDnabook(0, selBtns[0].hitType, selBtns[1].hitType, selBtns[2].hitType);
			candraw=false;
		}
		if (obj == mulBtn)
		{
			type=2;
            HttpSendManager.SP.sendLotteryDnabook(1, selBtns[0].hitType, selBtns[1].hitType, selBtns[2].hitType);
			candraw=false;
		}
        // A slot click stores the slot, preselects its current type in the picker and shows the
        // picker.
        for (int i = 0; i < selBtns.Count; i++)
        {
            if (obj == selBtns[i].gameObject)
            {
				hitIndex=i;
                DNABook dnabook = GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook;
                dnabook.dinoextract.everydino.nowSelect = selBtns[i].hitType;
				dnabook.dinoextract.everydino.gameObject.SetActive(true);
            }
        }
    }
	public void recallreset()
	{
		candraw=true;
	}

    /// <summary>
    /// Called by the picker. hittype 9, the picker's last entry, has no model: the slot shows the
    /// sprite named by dragname and its code returns to 0, so it does not count as filled. Any
    /// other hittype replaces the slot's model unless it already holds that code.
    /// </summary>
    public void createDragon(int code, int hittype, string dragname)
    {
		if(hittype!=9){
			// Choosing the dragon already in the slot returns early, before judgeCount runs.
			if (codes[hitIndex] == code)
				return;
			if (ids [hitIndex] != -1)
				CObjectManager.SP.RemoveObject2D (ids [hitIndex]);
			// Clears the sprite so an image left by a hittype 9 choice does not show under the
			// model.
			selBtnsTex [hitIndex].spriteName = string.Empty;
			Transform point = selBtnsTex [hitIndex].transform;
			int nextId=CObjectManager.SP.GetNextID();
			ids [hitIndex] = nextId;
			codes[hitIndex]=code;
			selBtns[hitIndex].hitType=hittype;
			// The model is created at the slot's position; showDino attaches it to the slot sprite
			// once the object exists.
			CGameObject2D obj = CObjectManager.SP.CreateObject2D(nextId, nextId, code,
				                    point.position, new Vector3(0.19f, 0.19f, 0.19f), 10, true,
				0, true, EObject2DKind.kind_dragon, true);
            StartCoroutine(showDino(code));
            setBtnEnable(dragname);
		}else{
			CObjectManager.SP.RemoveObject2D(ids[hitIndex]);
			ids[hitIndex] = -1;
			codes[hitIndex] = 0;
			selBtnsTex[hitIndex].spriteName= dragname;
			selBtnsTex[hitIndex].alpha=1.0f;
			selBtnsTex [hitIndex].type = UIBasicSprite.Type.Simple;
			selBtnsTex [hitIndex].MakePixelPerfect ();
			selBtnsTex [hitIndex].transform.localScale=new Vector3(0.7f,0.7f,0.7f);
			selBtns[hitIndex].hitType=hittype;
			setBtnEnable(dragname);
			selBtns[hitIndex].setDie(false);
			selBtns[hitIndex].setNamInfo(dragname,1);
		}
		judgeCount();
    }

    /// <summary>
    /// Counts the slots with a positive code. For example, codes {70, 0, 61} gives 2, so setCoin
    /// and setMoneylocal use the two-slot prices.
    /// </summary>
    private void judgeCount()
    {
        int s = 0;
        foreach (int j in codes)
        {
            if (j > 0)
                s++;
        }
        cacheMem.nowSelCount = s;
        foreach (SelBtn obj in selBtns)
        {
            obj.setCoin();
        }
        setMoneylocal();
    }
	/// <summary>
	/// Empties the current slot and resets its button. The decrement is overwritten straight away
	/// by judgeCount's recount.
	/// </summary>
	public void removeDragon(){
		if (ids [hitIndex] != -1){
			CObjectManager.SP.RemoveObject2D (ids [hitIndex]);
			cacheMem.nowSelCount--;
		}
		selBtnsTex [hitIndex].spriteName = string.Empty;
		codes[hitIndex]=0;
		selBtns[hitIndex].hitType=0;
		selBtns[hitIndex].setIni();
		judgeCount ();
    }

	/// <summary>
	/// With die false, this only refreshes the current slot's name, and only when the slot holds a
	/// dragon. With die true, it re-enables and resets every slot button and hides every slot
	/// sprite.
	/// </summary>
	private void setBtnEnable(string dragname="",bool die=false)
	{
		if(!die){
           if (codes[hitIndex] != 0)
            {
                selBtns[hitIndex].setNamInfo(dragname);
            }
		}else{
			foreach(SelBtn obj in selBtns){
				obj.GetComponent<BoxCollider>().enabled=true;
				obj.setIni();
			}
			foreach(UISprite sp in selBtnsTex){
				sp.alpha=0;
				sp.spriteName=string.Empty;
			}
		}

	}

    private void setDefault()
    {
        foreach(UISprite u in selBtnsTex)
        {
            u.alpha = 0;
            u.spriteName = string.Empty;
        }
        judgeCount();
    }

    /// <summary>
    /// Polls every 0.1 s until the model for the current slot exists. It then attaches the model to
    /// the slot sprite, slows its animation to 0.6, sets its sprite rendering and removes its
    /// SphereCollider.
    /// </summary>
    private IEnumerator showDino(int code)
    {
        while (true)
        {
						yield return new WaitForSeconds (0.1f);
            CGameObject2D co = CObjectManager.SP.GetObject2D(ids[hitIndex]);
            if (co != null)
            {
				Transform pa = selBtnsTex [hitIndex].transform;
                co.AttachObject2(pa.gameObject, pa.position, 1);
                                if (co.m_MainObject != null && co.m_MainObject.GetComponent<Animator> () != null) {
                                        Animator an = co.m_MainObject.GetComponent<Animator> ();
                                        an.speed = 0.6f;
                                }
                co.SetSpriteRender(2, true);
                if (co.m_MainObject != null)
                {
                    // Shifts the model's sprite 0.5 units to the right inside the model.
                    SpriteRenderer sp = co.m_MainObject.GetComponentInChildren<SpriteRenderer>();
                    (sp).transform.localPosition = new Vector3(0.5f, 0, 0);
                }
                if (co.m_MainObject != null && co.m_MainObject.GetComponentInChildren<SphereCollider>() != null)
                {
                    SphereCollider so = co.m_MainObject.GetComponentInChildren<SphereCollider>();
                    Destroy(so);
                }
                break;
            }
        }
    }

    private void setActivyIcon(string str)
    {
        Icon.spriteName = str;
        Icon.MakePixelPerfect();
        Icon.transform.localScale = new Vector3(3f, 3f, 3f);
    }
    public static string Lottery_PICTURES_FOLDER { get { return Application.persistentDataPath + "/ActivityPictures"; } }
	/// <summary>
	/// Removes every slot model, resets the buttons and sprites, empties ids and codes, then
	/// recounts, which restores the zero-slot prices.
	/// </summary>
	public void Clear()
	{
		for (int i = 0; i < ids.Length; i++) {
			if(ids[i]!=-1)
				CObjectManager.SP.RemoveObject2D(ids[i]);
		}
		setBtnEnable(string.Empty,true);
		ids=new int[]{-1,-1,-1};
		// new int[3] is all zeros, the empty-slot code.
		codes=new int[3];
		judgeCount ();
		
	}
	void Update () {
	
	}
}

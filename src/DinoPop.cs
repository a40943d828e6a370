/*
 * Previews the dinosaur stored in one slot of an IdentifyConfig record and lets the player hatch
 * it. Each enable resets the flags. On the first Update after that, load copies cacheMem.dataneed
 * and cacheMem.index into startIni, which fills the level, name and stat labels, spawns two 2D
 * dragon objects and sets the hatch button's look. A hatch click that passes the DNA check sends
 * the hatch request and switches showDin from the small preview to the larger one. It also sets
 * loc so that Update plays a 100-frame grow effect before closeInterface tears the popup down.
 * Each slot holds a trade dragon code when nonzero and a battle dragon code otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Text;

public class DinoPop : UIBaiscCs {

	public static string NAME="DinoPop";
	public Transform AnimaPOS;
	public shownode node;
	public Transform showbefore;
	public Transform show;
	public GameObject Incubation;
	public GameObject TouchArea;

	public UILabel dnaNum;
	public UILabel level;
	public UILabel dragName;



	/// <summary>
	/// Nine label pairs, filled by FindIni from proper1..9 and propershow1..9. startIni writes
	/// indices 0 to 8.
	/// </summary>
	public List<UILabel> proper;
	public List<UILabel> propershow;

	public GameObject game1;
	public GameObject game2;

	/// <summary>
	/// Object ids from CObjectManager. getloadDragon adds two: ids[0] is the 0.2-scale preview at
	/// AnimaPOS, and ids[1] is the 0.4-scale copy at showbefore that the hatch effect grows.
	/// </summary>
	private List<int> ids = new List<int>();
	private CGameObject2D target;
	private CGameObject2D obj;

	/// <summary>
	/// 0 before a hatch click and 1 after. It decides whether showDin keeps re-initialising target
	/// or obj.
	/// </summary>
	private int ok;
	/// <summary>
	/// Slot chosen by startIni. It indexes the '/'-separated config lists, CacheManager.SP.dnaNums
	/// and cacheMem.IncubNums[3 - index]. The failure message switch handles 0 to 3.
	/// </summary>
	private int index=-1;

	private Sprite sprite;
	public object Datamodle;

	/// <summary>
	/// Becomes 1 after the first Ini, so labels and listeners are set up once. startIni does
	/// nothing until then.
	/// </summary>
	private int a;
	/// <summary>
	/// Set to 1 on each enable. load clears it after one pass, so the cached data is read once per
	/// enable.
	/// </summary>
	private int k;
	/// <summary>
	/// 0 idle, 1 while the grow effect plays, 2 after it ends. Each successful hatch click adds
	/// one.
	/// </summary>
	private int loc;
	/// <summary>
	/// Counts Update frames in showshow up to 100.
	/// </summary>
	private int timerecord;



	// Use this for initialization
	void Start () {
		
	}

	void LocalSet()
	{
		string localStr = GameAppCs.SP.GetLocalizeStr();

		// Finds the label by scene path through this object's name, so a renamed object breaks the
		// lookup.
		UILabel backLabel = GameObject.Find(this.name + "/bg/Label").GetComponentInChildren<UILabel>();
		UILabel hatchLabel = this.Incubation.GetComponentInChildren<UILabel>();

		backLabel.text = CacheManager.languageConfigMap[localStr + "5167"].Desc;
		hatchLabel.text = CacheManager.languageConfigMap[localStr + "5168"].Desc;

    }

    void OnEnable()
    {
        // The hatch effect root starts hidden. showshow turns it on only while the effect plays.
        this.show.gameObject.SetActive(false);
        if (this.a == 0)
        {
            this.Ini();
            this.a = 1;
        }
        this.k = 1;
        this.loc = 0;
        ok = 0;
        // Hatch clicks disable this collider. Turning it back on here allows a new hatch after the
        // popup is shown again.
        this.Incubation.GetComponent<BoxCollider>().enabled = true;
        if (NewbieGuideManager.Instance.isGuide)
        {

            // The guide setup is delayed so the Incubation child is positioned before its world
            // position is read.
            this.StartCoroutine(WaiterForOnenable());
        }
    }

    IEnumerator WaiterForOnenable()
    {
        yield return new WaitForSeconds(0.1f);
        Transform ui = this.transform.FindChild("Incubation");
        // Guides 13, 2 and 9 all move to the same step, 10, before the touch area is placed over
        // the Incubation button.
        if (NewbieGuideManager.Instance.newbieGuideID == 13)
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 10;
        }
        else if (NewbieGuideManager.Instance.newbieGuideID == 2)
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 10;
        }
        else if (NewbieGuideManager.Instance.newbieGuideID == 9)
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 10;
        }
        NewbieGuideManager.Instance.SetTouchArea(ui.position, new Vector2(278, 78), NewbieGuideManager.PostionType.UIPosition);
        NewbieGuideManager.Instance.HideMask();
    }

	void Ini()
	{
		FindIni ();
		SetListen ();
		LocalSet ();
	}

	void FindIni()
	{
		// Cleared first so the inspector lists end up with exactly nine entries each.
		proper.Clear ();
		propershow.Clear ();
		for (int i = 1; i < 10; i++) {
			UILabel lab = GameObject.Find (this.name+"/pro/proper" + i).GetComponentInChildren<UILabel>();
			UILabel pro = GameObject.Find (this.name + "/prodetail/propershow" + i).GetComponentInChildren<UILabel>();

			proper.Add (lab);
			propershow.Add (pro);
		}
	}

	void SetListen()
	{
		UIEventListener.Get(this.Incubation.gameObject).onClick = OnClik;
		UIEventListener.Get(this.TouchArea).onClick = OnClik;
	}

	/// <summary>
	/// Removes every spawned 2D object and empties ids, so the next getloadDragon starts again from
	/// ids[0].
	/// </summary>
	void deleteAni()
	{
		for(int i=0;i<ids.Count;i++)
		{
			CObjectManager.SP.RemoveObject2D (ids [i]);
		}
		ids.Clear ();
	}

	void closeInterface()
	{
		deleteAni ();
        // While a guide runs, the next step targets DNABook's close button, using the same step
        // number for guides 13, 2 and 9.
        if (NewbieGuideManager.Instance.isGuide)
        {
            GameObject dnaBook = GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME).gameObject;
            Transform ui = dnaBook.transform.FindChild("CloseButton");
            if (NewbieGuideManager.Instance.newbieGuideID == 13)
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 12;
            }
            else if (NewbieGuideManager.Instance.newbieGuideID == 2)
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 12;
            }
            else if (NewbieGuideManager.Instance.newbieGuideID == 9)
            {
                NewbieGuideManager.Instance.nowGuide.clickNo = 12;
            }
            NewbieGuideManager.Instance.SetTouchArea(ui.position, new Vector2(104, 104), NewbieGuideManager.PostionType.UIPosition);
            NewbieGuideManager.Instance.HideMask();
        }
        (GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaDinosSubCs.setCameraShow(true);
		GameAppCs.SP.Ui2dManager.HidenUIByName2 (DinoPop.NAME);
		// Clearing both the local model and the shared cache means a later load finds no data, so
		// showDin and getloadDragon stay idle.
		this.Datamodle = null;
		cacheMem.dataneed = null;
		Destroy(gameObject);
	}

	void OnClik(GameObject obj)
	{
        if (this.Incubation.gameObject == obj)
        {
            if (NewbieGuideManager.Instance.isGuide)
            {
                NewbieGuideManager.Instance.ShowMask();
            }
            // The label holds the cost that startIni copied from cost_dna, so parsing it gives the
            // slot's DNA price.
            int dnaNum = int.Parse(this.dnaNum.text.Trim().ToString());
          
            // Cost is compared with stock plus cacheMem.IncubNums at the mirrored index. For index
            // 0 that is dnaNums[0] + IncubNums[3]. For index 3 it is dnaNums[3] + IncubNums[0].
            if (dnaNum <= CacheManager.SP.dnaNums[this.index]+ cacheMem.IncubNums[3-this.index])
            {
                behavpro();
                // Disabling the collider before setting ok and loc blocks a second request while
                // the effect plays.
                this.Incubation.GetComponent<BoxCollider>().enabled = false;
                ok = 1;
                showDin();
                // loc goes from 0 to 1, which starts showshow in Update.
                loc++;
            }
            else
            {
                string lz = GameAppCs.SP.GetLocalizeStr();
                string lab = string.Empty;

                // The message key is picked by slot. An index outside 0 to 3 leaves lab empty.
                switch (index)
                {
                    case 0:
                        lab = CacheManager.languageConfigMap[lz+"5353"].Desc;
                        break;
                    case 1:
                        lab = CacheManager.languageConfigMap[lz+"5354"].Desc;
                        break;
                    case 2:
                        lab = CacheManager.languageConfigMap[lz+"5355"].Desc;
                        break;
                    case 3:
                        lab = CacheManager.languageConfigMap[lz+"5356"].Desc;
                        break;
                }
                string btnLab = CacheManager.languageConfigMap[lz+"5152"].Desc;
                // popForForma receives a seven-entry argument list: a mode string "s", the message
                // in slot 3, the button text in slot 4, and nulls elsewhere.
                ArrayList arrayList = new ArrayList();
                arrayList.Add("s");
                arrayList.Add(null);
                arrayList.Add(null);
                arrayList.Add(lab);
                arrayList.Add(btnLab);
                arrayList.Add(null);
                arrayList.Add(null);
                GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, 13, true, arrayList);

            }
        }

        // The outside-tap path removes the previews and hides the popup. Unlike closeInterface, it
        // neither clears the cached data nor destroys the object.
        if(this.TouchArea==obj)
		{
			deleteAni ();
            (GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).DnaDinosSubCs.setCameraShow(true);
            GameAppCs.SP.Ui2dManager.HidenUIByName2(DinoPop.NAME);
		}
	}

	/// <summary>
	/// The check matches OnClik, but this only changes the button's look. The click handler repeats
	/// the check itself.
	/// </summary>
	void judgeBtn()
	{
		int dnanum = int.Parse (this.dnaNum.text.Trim().ToString ());
        if (dnanum <= CacheManager.SP.dnaNums[this.index] + cacheMem.IncubNums[3 - this.index])
        {
			setBtn (true);
		}
		else
		{
			setBtn (false);
		}
	}

	void setBtn(bool en)
	{
		// Both background sprites are switched together so the enabled and disabled looks stay
		// consistent.
		UISprite battleBtn = this.Incubation.transform.Find("Background").GetComponent<UISprite>();
		UISprite battleBtn1 = this.Incubation.transform.Find("Background_1").GetComponent<UISprite>();
		if (en) {
			battleBtn.spriteName = "public_01_011";
			battleBtn1.spriteName = "public_01_011";
		}
		else
		{
			battleBtn.spriteName = "HY_01_004";
			battleBtn1.spriteName = "HY_01_004";
		}

	}

	/// <summary>
	/// Sends the hatch request for the current slot. For example, if econdragon_code reads
	/// "0/7/0/0" and index is 0, the trade code is 0, so isFighter becomes 1 and dragonCode is read
	/// from battledragon_code at position 0.
	/// </summary>
	void behavpro()
	{
		if (Datamodle != null) {
			int isFighter=0;
			string[] battle_temp = (Datamodle as IdentifyConfig).econdragon_code.Split ("/".ToCharArray());
			int dragonCode = int.Parse (battle_temp[this.index]);

			if (dragonCode == 0) {
				isFighter = 1;
				battle_temp = (Datamodle as IdentifyConfig).battledragon_code.Split ("/".ToCharArray());
				dragonCode = int.Parse (battle_temp[this.index]);
			}
			string[] dnas = (Datamodle as IdentifyConfig).cost_dna.Split ("/".ToCharArray());
			// type is the slot index itself, sent next to that slot's cost_dna entry and the
			// record's dragon_type.
			int type = this.index;
			int dnaNum = int.Parse(dnas [this.index]);
			int dragonType = int.Parse ((Datamodle as IdentifyConfig).dragon_type);

			Debug.Log ("isFighter: "+isFighter + "   dragonCode:"+dragonCode + "   type:"+type + "   dnaNum:"+dnaNum + "   dragonType:"+dragonType);

			StringBuilder sb = new StringBuilder ();
			JsonWriter write = new JsonWriter (sb);
			write.WriteObjectStart ();
			write.WritePropertyName ("ucode");
			write.Write (CacheManager.SP.userVo.ucode);

			write.WritePropertyName ("isFighter");
			write.Write (isFighter);
			write.WritePropertyName ("dragonCode");
			write.Write (dragonCode);
			write.WritePropertyName ("type");
			write.Write (type);
			write.WritePropertyName ("dnaNum");
			write.Write (dnaNum);
			write.WritePropertyName ("dragonType");
			write.Write (dragonType);
			write.WriteObjectEnd ();

			string str = sb.ToString ();


			// The JSON body carries ucode, isFighter, dragonCode, type, dnaNum and dragonType, in
			// that order.
			GameAppCs.SP.SendHttpMsg (GameAppCs.SP.registerHttpServicePath, "ProduceAction.hatchDino", str, true, false);
		}
	}

	public void startIni(int i)
	{
		// Until the first OnEnable finishes Ini, the label lists are empty, so everything is
		// skipped except judgeBtn.
		if (this.a == 1) {
			if (Datamodle != null) {
				this.index = i;
				string[] dnas = (Datamodle as IdentifyConfig).cost_dna.Split ("/".ToCharArray());
				// Highlights slot i in the node display.
				node.setAct (i);

				int fight =0;
				string[] temp = (Datamodle as IdentifyConfig).econdragon_code.Split ("/".ToCharArray());

				int dragonCode = int.Parse (temp[i]);
				if (dragonCode == 0) {
					fight = 1;
					temp = (Datamodle as IdentifyConfig).battledragon_code.Split ("/".ToCharArray());
					dragonCode = int.Parse (temp[i]);
				} 
				// This label is later parsed by OnClik and judgeBtn as the cost, so it must stay a
				// plain integer string.
				dnaNum.text = dnas [i];
			
				if (fight == 1) {
					game1.SetActive (true);
					game2.SetActive (false);

					BattleDragonConfig temp1;
					CacheManager.battleDragonConfigMap.TryGetValue (dragonCode, out temp1);
					// If the code has no config entry, the labels keep whatever text they had
					// before.
					if (temp1 != null) {
						string lz = GameAppCs.SP.GetLocalizeStr();
						level.text ="LV"+ temp1.level.ToString ();
						this.dragName.text = temp1.dragon_name;
						proper [0].text = CacheManager.languageConfigMap[lz+"15047"].Desc;
						propershow [0].text = "" + temp1.commoms_fight;
						proper [1].text = CacheManager.languageConfigMap[lz+"15048"].Desc;
						propershow [1].text = "" + temp1.commoms_defense;
						proper [2].text = CacheManager.languageConfigMap[lz+"15049"].Desc;
						propershow [2].text = "" + temp1.fierce_fight;
						proper [3].text = CacheManager.languageConfigMap[lz+"15050"].Desc;
						propershow [3].text = "" + temp1.fierce_defense;
						proper [4].text = CacheManager.languageConfigMap[lz+"15046"].Desc;
						propershow [4].text = "" + temp1.life;
						proper [5].text = CacheManager.languageConfigMap[lz+"15054"].Desc;
						propershow [5].text = "" + temp1.speed;
						proper [6].text = CacheManager.languageConfigMap[lz+"15051"].Desc;
						propershow [6].text = "" + temp1.rough_work;
						proper [7].text = CacheManager.languageConfigMap[lz+"15052"].Desc;
						propershow [7].text = "" + temp1.rough_defense;
						proper [8].text = CacheManager.languageConfigMap[lz+"15055"].Desc;
						propershow [8].text = "" + temp1.wait_energy;
					}
				}
				else
				{
					game1.SetActive (false);
					game2.SetActive (true);
					TradeDragonConfig temp1;
					CacheManager.tradeDragonConfigMap.TryGetValue (dragonCode, out temp1);
					if (temp1 != null) {
						string lz = GameAppCs.SP.GetLocalizeStr();
						level.text ="LV"+ temp1.level.ToString ();
						this.dragName.text = temp1.Name;
						proper [0].text = CacheManager.languageConfigMap[lz+"10223"].Desc;
						propershow [0].text = "" + temp1.Load_num;
						proper [1].text = CacheManager.languageConfigMap[lz+"15026"].Desc;
						propershow [1].text = "" + temp1.Rest_tm;
						proper [2].text = CacheManager.languageConfigMap[lz+"5503"].Desc;
						propershow [2].text = "" + temp1.Gold_add;
						// Rows 3 to 8 are blanked so stat rows from an earlier battle dragon do
						// not remain next to the three trade rows.
						proper [3].text = "";
						propershow [3].text = "" ;
						proper [4].text = "";
						propershow [4].text = "" ;
						proper [5].text = "";
						propershow [5].text = "" ;
						proper [6].text = "";
						propershow [6].text = "" ;
						proper [7].text = "";
						propershow [7].text = "" ;
						proper [8].text = "";
						propershow [8].text = "" ;
					}
				}
			}
			// Runs whenever a is 1. getloadDragon checks Datamodle itself and spawns nothing when
			// it is null.
			getloadDragon();
		}
		judgeBtn ();
	}

	void load()
	{
		// Runs on the first Update after each enable. By then OnEnable has set a to 1, so the
		// cached model and slot are passed to startIni.
		if (this.k == 1) {
			if (this.a == 1) {
				this.Datamodle = cacheMem.dataneed;
				this.startIni (cacheMem.index);
			}
			this.k = 0;
		}
	}

	// Update is called once per frame
	void Update () {
		// The grow effect runs before load and showDin so it acts on the target and obj references
		// from the previous frame.
		if (this.loc == 1) {
			showshow ();
		}

		load();
		showDin ();
	}

	void showshow()
	{
		// For 100 frames, obj is shown with 0.1 added to each scale axis per frame while target is
		// hidden. Then obj's object is removed from ids and the popup closes. Setting loc to 2
		// stops further calls.
		if (this.timerecord < 100) {
			target.SetVisible (false);
			obj.SetVisible (true);
			obj.GetTransForm().transform.localScale = new Vector3(obj.GetTransForm().transform.localScale.x+0.1f,obj.GetTransForm().transform.localScale.y+0.1f,
				obj.GetTransForm().transform.localScale.z+0.1f);
			this.show.gameObject.SetActive (true);
			this.timerecord++;
		} else {
			this.show.gameObject.SetActive (false);
			target.SetVisible (true);
			CObjectManager.SP.RemoveObject2D (ids [1]);
			ids.RemoveAt (1);
			this.timerecord = 0;
			loc=2;
			this.closeInterface ();
		}
	}

	void getloadDragon()
	{
		if(Datamodle!=null)
		{
			// Uses the trade code at this slot when nonzero; otherwise the battle code at this
			// slot is used.
			string[] battle = (Datamodle as IdentifyConfig).battledragon_code.Split(new char[]{'/'});
			string[] econdrag = (Datamodle as IdentifyConfig).econdragon_code.Split(new char[]{'/'});
			int code = -1;
			int eco = -1;
			if (int.Parse (econdrag[this.index]) != 0) eco = this.index;
			else if (int.Parse (battle[this.index]) != 0) code = this.index;
			// Both copies use the same resource at different anchors and scales: 0.2 at AnimaPOS
			// and 0.4 at showbefore. Their order in ids decides which one showDin treats as target
			// and which as obj.
			if (code > -1) {
				Debug.Log ("here.......here");
				int id = CObjectManager.SP.GetNextID ();
				int id1 = CObjectManager.SP.GetNextID ();
				ids.Add (id);
				ids.Add (id1);
				BattleDragonConfig para =CacheManager.battleDragonConfigMap[int.Parse(battle[code])];

				CObjectManager.SP.CreateObject2D (0, id, para.Resource_code, this.AnimaPOS.position, new Vector3 (0.2f,0.2f,0.2f), 12, false, 0, true, EObject2DKind.kind_dragon, true, "r", true);
				CObjectManager.SP.CreateObject2D (0, id1, para.Resource_code, this.showbefore.position, new Vector3 (0.4f,0.4f,0.4f), 12, false, 0, true, EObject2DKind.kind_dragon, true, "r", true);
			
			} else if(eco>-1){
				Debug.Log("b  "+eco);
				int id = CObjectManager.SP.GetNextID ();
				int id1 = CObjectManager.SP.GetNextID ();
				ids.Add (id);
				ids.Add (id1);
				TradeDragonConfig para =CacheManager.tradeDragonConfigMap[int.Parse(econdrag[eco])];

				CObjectManager.SP.CreateObject2D (0, id, int.Parse(para.Resource_code), this.AnimaPOS.position, new Vector3 (0.2f,0.2f,0.2f), 12, false, 0, true, EObject2DKind.kind_dragon, true, "r", true);
				CObjectManager.SP.CreateObject2D (0, id1, int.Parse(para.Resource_code), this.showbefore.position, new Vector3 (0.4f,0.4f,0.4f), 12, false, 0, true, EObject2DKind.kind_dragon, true, "r", true);

			}
		}
	}

	/// <summary>
	/// Called from Update every frame and once from the hatch click. Each call re-initialises and
	/// re-attaches either the small preview (ok 0) or the large copy (ok 1) at its anchor.
	/// </summary>
	void showDin()
	{
		if(Datamodle!=null)
		{
			string[] battle = (Datamodle as IdentifyConfig).battledragon_code.Split(new char[]{'/'});
			string[] econdrag = (Datamodle as IdentifyConfig).econdragon_code.Split(new char[]{'/'});
			int code = -1;
			int eco = -1;
			if (int.Parse (econdrag[this.index]) != 0) eco = this.index;
			else if (int.Parse (battle[this.index]) != 0) code = this.index;
			if (code > -1) {
				BattleDragonConfig para =CacheManager.battleDragonConfigMap[int.Parse(battle[code])];
				// The references are refreshed only while both ids exist. After showshow removes
				// ids[1], the fields keep their last objects.
				if (ids.Count == 2) {
					target = CObjectManager.SP.GetObject2D (ids [0]);
					obj = CObjectManager.SP.GetObject2D (ids [1]);
				}
				if (ok == 0) {
					if(target!=null)
					{
					target.Init (para.dragon_name, this.AnimaPOS.position, new Vector3 (1, 1, 1), -1, true, true);
					target.AttachObject2 (this.AnimaPOS.gameObject, this.AnimaPOS.position, 1);
					target.SetSpriteRender (2, true);
					}
				} else if(obj!=null){
					obj.Init (para.dragon_name, this.showbefore.position, new Vector3 (1, 1, 1), -1, true, true);
					obj.AttachObject2 (this.showbefore.gameObject, this.showbefore.position, 1);
					obj.SetSpriteRender (2, true);
				}

			} else if (eco > -1) {
				TradeDragonConfig para =CacheManager.tradeDragonConfigMap[int.Parse(econdrag[eco])];
				if (ids.Count == 2) {
					target = CObjectManager.SP.GetObject2D (ids [0]);
					obj = CObjectManager.SP.GetObject2D (ids [1]);
				}
				if (ok == 0) {
					if(target!=null)
					{
						target.Init (para.Name, this.AnimaPOS.position, new Vector3 (1, 1, 1), -1, true, true);
						target.AttachObject2 (this.AnimaPOS.gameObject, this.AnimaPOS.position, 1);
						target.SetSpriteRender (2, true);
					}
				} else if(obj!=null){
					obj.Init (para.Name, this.showbefore.position, new Vector3 (1, 1, 1), -1, true, true);
					obj.AttachObject2 (this.showbefore.gameObject, this.showbefore.position, 1);
					obj.SetSpriteRender (2, true);
				}
			}
			// Resets the child sprite's local offset to zero so the preview sits exactly on its
			// anchor.
			if (this.target.m_MainObject != null && this.target.m_MainObject.GetComponentInChildren<SpriteRenderer> () != null) {
				SpriteRenderer render = this.target.m_MainObject.GetComponentInChildren<SpriteRenderer> ();
				render.transform.localPosition = new Vector3 (0, 0, 0);
			}
		}
	}
}

/*
 * Picker for what a slot holds. On start it sets its texts, wires its clicks, fills the profession
 * labels and creates a dragon model for every icon but the last; Update reattaches those models to
 * their icons each frame. Each enable moves the highlight to nowSelect and enables the unload
 * button only when a type is set. An icon click calls createDragon, the unload button calls
 * removeDragon, and every click closes the picker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class everyDino : MonoBehaviour {

    public Transform selectshadow;
    public GameObject loadBtn;
    public int nowSelect;

    /// <summary>
    /// Nine labels: the professions of config ids 1 to 8, then a localised text.
    /// </summary>
    public UILabel[] professionLabels = new UILabel[9];

    /// <summary>
    /// Dragon codes by icon index; there are only eight, so the ninth icon has no model.
    /// </summary>
    protected int[] codes = new int[]
    {
		70,61,60,62,99,115,123,107
    };

    /// <summary>
    /// Model ids in icon order, so showDInno pairs ids[i] with selectIcons[i].
    /// </summary>
    private List<int> ids = new List<int>();
    public List<GameObject> selectIcons = new List<GameObject>();

	void Start () {
        Ini();
        setProfession();
		creatDragon();
	}

    private void Ini()
    {
        localset();
        setListen();
    }

    private void localset()
    {
        string langu = GameAppCs.SP.GetLocalizeStr();

        UILabel tipLabel = this.transform.Find("BGS/Label").GetComponent<UILabel>();
        tipLabel.text = CacheManager.languageConfigMap [langu + "5438"].Desc;

        UILabel label = loadBtn.transform.Find("Label").GetComponent<UILabel>();
        label.text = CacheManager.languageConfigMap [langu + "5178"].Desc;
    }

    void OnEnable()
    {
        StartCoroutine(setBtnState());
    }

    /// <summary>
    /// nowSelect is a type from 1 to 9, so the icon index is nowSelect - 1; 0 means an empty slot,
    /// which hides the highlight and disables unload.
    /// </summary>
    private IEnumerator setBtnState()
    {
        if (nowSelect != 0)
        {
            selectshadow.gameObject.SetActive(true);
            selectshadow.position = selectIcons[nowSelect - 1].transform.position;
            BtnState(true);
        }
        else
        {
            selectshadow.gameObject.SetActive(false);
            BtnState (false);
        }
        yield return 0;


    }

    private void BtnState(bool en)
    {
        UISprite other = loadBtn.transform.Find("Background").GetComponent<UISprite>();
        UISprite icon = loadBtn.transform.Find("Background_1").GetComponent<UISprite>();

        if (en)
        {
            other.spriteName = "public_01_011";
            icon.spriteName = "public_01_011"; 
            loadBtn.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            other.spriteName = "HY_01_004";
            icon.spriteName = "HY_01_004"; 
            loadBtn.GetComponent<BoxCollider>().enabled = false;
        }
    }

    private void setListen()
    {
		UIEventListener.Get(loadBtn).onClick = OnClikdown;
        foreach (GameObject obj in selectIcons)
        {
            UIEventListener.Get(obj).onClick = Onclik;
        }
		// A click on the picker's own background closes it without changing the slot.
		UIEventListener.Get(base.gameObject).onClick = OnClikdown1;
    }

    private void Onclik(GameObject obj)
    {
        selectshadow.gameObject.SetActive(true);
        for (int i = 0; i < selectIcons.Count; i++)
        {
            if (obj == selectIcons[i])
            {
                selectshadow.position = selectIcons[i].transform.position;
                // Index 8 is the ninth icon, reported as type 9 with code 0 and a sprite name
                // passed as dragname.
                if (i != 8)
                {
                    DNABook dnabook = GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook;
                    // The type is i + 1, so the first icon sends code 70, type 1 and the
                    // profession of config id 1.
                    dnabook.dinoextract.selectExt.createDragon(codes[i], i + 1, CacheManager.professionConfigMap[i + 1].profession);
                }
                else
                {
                    DNABook dnabook = GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook;
                    dnabook.dinoextract.selectExt.createDragon(0, i + 1, "TJ_01_019");
                }
            }
        }

        // The picker closes after the callback, so the slot is already updated.
        this.gameObject.SetActive(false);
    }

    private void OnClikdown(GameObject obj)
    {
        DNABook dnabook = GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook;
        dnabook.dinoextract.selectExt.removeDragon();

        this.gameObject.SetActive(false);
    }

	private void OnClikdown1(GameObject obj)
	{
		this.gameObject.SetActive(false);
	}

    /// <summary>
    /// Creates one model for each icon except the last, at the icon's IconSprite position and scale
    /// 0.18.
    /// </summary>
    private void creatDragon()
    {
        for (int i = 0; i < selectIcons.Count-1; i++)
        {
            Transform pa = selectIcons[i].transform.Find("IconSprite");

            int nextId = CObjectManager.SP.GetNextID();
            ids.Add(nextId);

            CGameObject2D obj = CObjectManager.SP.CreateObject2D(0, nextId, codes[i],
                                    pa.position, new Vector3(0.18f, 0.18f, 0.18f), 10, true,
                0, true, EObject2DKind.kind_dragon, true);
        }
    }

    private void setProfession()
    {
        string langu = GameAppCs.SP.GetLocalizeStr();
        for (int i = 0; i < 8; i++)
        {
            professionLabels[i].text = CacheManager.professionConfigMap[i + 1].profession;
        }
        professionLabels[8].text = CacheManager.languageConfigMap [langu + "5512"].Desc;
    }

	/// <summary>
	/// Removes all picker models and forgets their ids, so showDInno has nothing left to attach.
	/// </summary>
	public void Clear()
	{
		if (ids.Count > 0) 
		{
			for (int i = 0; i < ids.Count; i++) 
			{
				CObjectManager.SP.RemoveObject2D(ids[i]);
			}
		}
		ids.Clear ();
	}

    /// <summary>
    /// Runs every frame. For each model that exists yet, it parents the model to its icon, slows
    /// the animation to 0.6, sets sprite rendering, centres the sprite and removes the
    /// SphereCollider.
    /// </summary>
    private void showDInno()
    {
        for (int i = 0; i < ids.Count; i++)
        {
            CGameObject2D co = CObjectManager.SP.GetObject2D(ids[i]);
            if (co != null)
            {
                Transform pa = selectIcons[i].transform.Find("IconSprite");
                co.AttachObject2(pa.gameObject, pa.position + new Vector3(0, 0, 0), 1);
				if (co.m_MainObject != null && co.m_MainObject.GetComponent<Animator> () != null) {
					Animator an = co.m_MainObject.GetComponent<Animator> ();
					an.speed = 0.6f;
				}
                co.SetSpriteRender(2, true);

                if (co.m_MainObject != null)
                {
                    SpriteRenderer sp = co.m_MainObject.GetComponentInChildren<SpriteRenderer>();
                    (sp).transform.localPosition = new Vector3(0, 0, 0);
                }
                if (co.m_MainObject != null && co.m_MainObject.GetComponentInChildren<SphereCollider>() != null)
                {
                    SphereCollider so = co.m_MainObject.GetComponentInChildren<SphereCollider>();
                    Destroy(so);
                }

            }
        }
    }
	void Update () {
        showDInno();
	}
}

/*
 * Popup that shows green, blue and purple DNA counts with a localized title and a close button.
 * Each enable rewires the close click, relabels the popup, and after 0.1 s points the newbie guide
 * at the close button when guide 14 is running. StartIni copies the counts from DnaCache and then
 * clears them there, so each batch is shown once. Closing hides the popup and asks DNABook's
 * collect panel to refresh its DNA values.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class popDNA : MonoBehaviour{

	public UIButton close;
	public UILabel title;
	public UILabel green;
	public UILabel blue;
	public UILabel purle;
	public object Data;

	// Use this for initialization
	void Start () {

	}

	void OnEnable()
	{
		Ini();
	}

	void Ini()
	{
		SetListen();
		localset();
        // The short wait lets the close button settle into position before the guide reads it.
        StartCoroutine(guidPop());
	}

    IEnumerator guidPop()
    {
        yield return new WaitForSeconds(0.1f);
        if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 14)
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 40;
            NewbieGuideManager.Instance.SetTouchArea(this.close.transform.position, new Vector2(380, 108), NewbieGuideManager.PostionType.UIPosition);
        }
    }

	void localset()
	{
		string lz = GameAppCs.SP.GetLocalizeStr();
		title.text = CacheManager.languageConfigMap[lz+"5422"].Desc;
		UILabel OKBtn = close.transform.Find("Label").GetComponent<UILabel>();
		OKBtn.text = CacheManager.languageConfigMap[lz+"5152"].Desc;
	}
		
	void SetListen()
	{
		UIEventListener.Get(close.gameObject).onClick = OnClik;
	}

	void OnClik(GameObject obj)
	{
		// Hiding first means the guide's next touch area goes to DNABook's close button instead of
		// this one.
		base.gameObject.SetActive (false);
        if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 14)
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 4;
            NewbieGuideManager.Instance.SetTouchArea((GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).close.transform.position, new Vector2(108, 108), NewbieGuideManager.PostionType.UIPosition);
            // During guide 14, 1000 is added to dnaNums[0] before recallDnaValue runs.
            CacheManager.SP.dnaNums[0] += 1000;
        }
		(GameAppCs.SP.Ui2dManager.getUICs (DNABook.NAME) as DNABook).DnaCollectCs.recallDnaValue ();

	}

	public void StartIni()
	{
		green.text = "" + DnaCache.SP.dnaVo.greenCount;
		blue.text = "" + DnaCache.SP.dnaVo.blueCount;
		purle.text = "" + DnaCache.SP.dnaVo.purpleCount;

		// Counts are cleared right after display, so calling StartIni again without new data shows
		// zeros.
		DnaCache.SP.ClearCount ();
	}


	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Fills a two-line localized caption and a DNA icon with a count. setState picks the caption texts
 * by type 0 to 2 and then hands kind and num to setDNA. setDNA picks the icon by kind 0 to 2 and
 * formats num with group separators. Kind -1 blanks both, and kind 3 leaves them as they were.
 */
using UnityEngine;

public class DnaInfo : MonoBehaviour {
	public UISprite dna;
	public UILabel dnaNum;
	// Use this for initialization
	void Start () {
	
	}

	public void setState(int type,int kind=-1,int num=0)
	{
		string lz = GameAppCs.SP.GetLocalizeStr();
		UILabel local1 = transform.Find ("local1").GetComponent<UILabel> ();
		UILabel local2 = transform.Find ("local2").GetComponent<UILabel> ();
		switch (type) {
		case 0:
				local1.text = CacheManager.languageConfigMap[lz+"5449"].Desc;
				local2.text = CacheManager.languageConfigMap[lz+"5452"].Desc;
				break;
			case 1:
				local1.text = CacheManager.languageConfigMap[lz+"5450"].Desc;
				local2.text = CacheManager.languageConfigMap[lz+"5452"].Desc;
				break;
			case 2:
				local1.text = CacheManager.languageConfigMap[lz+"5451"].Desc;
				local2.text = string.Empty;
				// This blank icon is overwritten right away by setDNA when kind is 0 to 2.
				dna.spriteName = string.Empty;
			break;
		}
		setDNA (kind,num);
	}

	void setDNA(int i,int j)
	{
		switch (i) {
		case -1:
			dnaNum.text = string.Empty;
			dna.spriteName = string.Empty;
			break;
		case 0:
			dna.spriteName = "public_01_69";
			// N0 uses the current culture, so 12345 shows as "12,345" under an English culture.
			dnaNum.text = string.Format ("{0:N0}", j);
			break;
		case 1:
			dna.spriteName = "public_01_68";
			dnaNum.text = string.Format ("{0:N0}", j);
			break;
		case 2:
			dna.spriteName = "public_01_70";
			dnaNum.text = string.Format ("{0:N0}", j);
			break;
		case 3:
			break;
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}

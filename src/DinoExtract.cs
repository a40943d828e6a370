/*
 * Holds the meat-extraction dinosaur screen, which shows the player's gold and coordinates the
 * hand set and extraction selector.
 */
using UnityEngine;

[System.Serializable]
public class HandVo//武器数据，用于新手贸易
{
	public string quality=string.Empty;
	public int handcode;
}

/// <summary>
/// 提取肉恐龙界面
/// </summary>
public class DinoExtract : MonoBehaviour {
	public everyDino everydino;
	public ExtractSelect selectExt;
	public UILabel coin;
	public HandIcon handPre;
	public HandSet handset;

    void Start()
    {
        everydino.gameObject.SetActive(false);
        setValue();
    }
    
    public void setValue()
    {
        coin.text = ConvertGoldLabel.GetConvertedGoldStr(CacheManager.SP.userVo.Gold);
    }

    public void showMainIcon()
    {
        if(cacheMem.handinfo.Count>0)
        {
            // The flash and money deduction happen only when cacheMem.handinfo has entries. The
            // gold label is refreshed either way.
            handset.endFlashAndStartAnother();
            selectExt.CultMoney();
        }       
        setValue();        
    }

	/// <summary>
	/// Clears both the dinosaur list and the extraction selector.
	/// </summary>
	public void Clear()
	{
		everydino.Clear ();
		selectExt.Clear ();
	}

    void Update()
    {
    }
}

/*
 * Shows a row of equipment icons with prices and names taken from EquipData.SP.refreshHit, marks
 * entries with stamps, and opens EquipPop for an icon whose stamp is hidden. Each refreshHit entry
 * is split on '|': field 0 goes to EquipPop.SetShowData as the index, field 1 is the
 * equipConfigMap key, and field 2 decides the stamp. Start attaches the click handlers once, icons
 * refresh on each enable while isNeedRefresh is set, and setBuy shows the stamp of the icon last
 * opened.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EveryIcons : MonoBehaviour
{
    public List<PageItemCs> pages=new List<PageItemCs>();
	public List<UISprite> stamps;
    public bool isNeedRefresh=true;

    /// <summary>
    /// Slot of the icon whose popup was opened last; it stays -1 until Onclik opens one, and setBuy
    /// uses it.
    /// </summary>
    private int index=-1;

	// Use this for initialization
	void Start ()
    {
	    setListn();
	}

    void OnEnable()
    {
        if (isNeedRefresh)
        {
            setIconsValue();
            setStampsIni();
        }

    }

    void setListn()
    {

        foreach (PageItemCs item in pages)
        {
            UIEventListener.Get(item.gameObject).onClick = Onclik;
        }
        
    }
    void Onclik(GameObject obj)
    {

        for (int i = 0; i < pages.Count;i++)
        {

            if (obj == pages[i].gameObject)
            {
                // A visible stamp blocks the popup, so a stamped slot does not open again.
                if (!stamps[i].gameObject.activeSelf)
                {
                    EquipVo e = new EquipVo();

                    string[] hit = EquipData.SP.refreshHit[i].Split('|');


                    int equipType=Convert.ToInt32(hit[0]);
                    int kind = Convert.ToInt32(hit[1]);


                        e.Config = CacheManager.equipConfigMap[kind];

	                    EquipPop.SetShowData(equipType, e);
                        index = i;
                        GameAppCs.SP.Ui2dManager.ShowUIByName2(EquipPop.NAME, true, 7);

                }
            }
	   }
       
    }
    void setStampsIni()
    {
        // Entries without '|' count as "0", which hides the stamp; stamps must have at least as
        // many items as refreshHit.
        for (int i = 0; i < EquipData.SP.refreshHit.Count; i++)
        {

            string now = "0";
            if (EquipData.SP.refreshHit[i].Contains("|"))
            {
                now = EquipData.SP.refreshHit[i].Split('|')[2];
            }
            if(now=="0")
            {
                stamps[i].gameObject.SetActive(false);
            }
            else
            {
                stamps[i].gameObject.SetActive(true);
            }
        }
    }
    public void setIconsValue()
    {

            // pages[i] pairs with refreshHit[i] and stamps[i] by position.
            for (int i = 0; i < pages.Count; i++)
            {
                pages[i].Type = 3;

                EquipVo e = new EquipVo();

                int kind = 0;
                kind = Convert.ToInt32(EquipData.SP.refreshHit[i].Split('|')[1]);

                e.Config = CacheManager.equipConfigMap[kind];


                pages[i].Data = e;

                pages[i].InitLoad();

                pages[i].transform.FindChild("Label_Num").GetComponent<UILabel>().text = "" + e.Config.buy_gold.ToString("#,##0;-#,##0;0");
                pages[i].transform.FindChild("Background/Name/Label").GetComponent<UILabel>().text = "" + e.Config.name;
            }
        setStampsIni();
        
    }

	public void setBuy()
    {
        stamps[index].gameObject.SetActive(true);
    }
}

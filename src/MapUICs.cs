/*
 * Runs the map screen's top-left stamina display and its return button. Awake localizes the return
 * button's label. Start fills in the explore count and its bar, wires the button, and starts a
 * coroutine that updates the regain countdown once a second until the count reaches its maximum.
 * Returning hides the 2D map if it exists and goes back to the world for the current user. When
 * the newbie guide is at step 11, it takes an extra step first.
 */
using UnityEngine;
using System.Collections;

public class MapUICs : UIBaiscCs
{
    public static string NAME = "MapUICs";
    
    void Awake()
    {
        string s = GameAppCs.SP.GetLocalizeStr();
        Debug.Log(CacheManager.languageConfigMap[s + 10143].Desc);
        // GameObject.Find searches the whole scene by name, not only this object's children.
        GameObject.Find("ReturnButton").transform.FindChild("Label").GetComponent<UILabel>().text = CacheManager.languageConfigMap[s + "10143"].Desc; 
    }

	// Use this for initialization
	void Start ()
	{
        setValue();
	    GameObject returnButton = GameObject.Find("ReturnButton").gameObject;
        UIEventListener.Get(returnButton).onClick = ReturnClick;
        localset();
	    StartCoroutine(UpdatePowerTime());
	}

    void localset()
    {
       


    }

    public void setValue()
    {
        UILabel powerText = transform.FindChild("TopLeft").transform.FindChild("PowerText").GetComponent<UILabel>();
        UISprite powerBar = transform.FindChild("TopLeft").transform.FindChild("Power").GetComponent<UISprite>();
        powerText.text = CacheManager.SP.userVo.Explorenum + " / " + CacheManager.SP.userVo.MaxExploreNum;
        // The float cast avoids integer division: 30 of 60 gives a fill of 0.5 instead of 0.
        powerBar.fillAmount = CacheManager.SP.userVo.Explorenum / (float)CacheManager.SP.userVo.MaxExploreNum;
    }
	

    void ReturnClick(GameObject go)
    {
        Debug.Log("点击了返回键");
        // At guide step 11, the mask is shown and the task manager is flagged before the scene
        // change.
        if(NewbieGuideManager.Instance.newbieGuideID == 11)
        {
            NewbieGuideManager.Instance.ShowMask();
            TaskManager.SP.needOpenDirect = true;
        }
        if (Map2dCs.Instance != null)
            Map2dCs.Instance.gameObject.SetActive(false);
        GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
    }

    /// <summary>
    /// Updates the countdown label and the count text once a second while the explore count is
    /// below the maximum, and stops once it is not.
    /// </summary>
    IEnumerator UpdatePowerTime()
    {
        string s = GameAppCs.SP.GetLocalizeStr();

        UILabel powerTime = transform.Find("TopLeft/Label").GetComponent<UILabel>();
        powerTime.text = string.Empty;
        UILabel powerText = transform.FindChild("TopLeft").transform.FindChild("PowerText").GetComponent<UILabel>();
        while (true)
        {
            // The wait comes first, so the countdown label stays empty for the first second.
            yield return new WaitForSeconds(1f);
            if (CacheManager.SP.userVo.Explorenum < CacheManager.SP.userVo.MaxExploreNum)
            {
                // PowerRegain is split as seconds into hours, minutes and seconds. For example,
                // 3725 gives hour 1, min 2 and secs 5, shown as 01:02:05.
                int hour = (int)(CacheManager.SP.userVo.PowerRegain / 60f / 60f);
                int min = (int)(CacheManager.SP.userVo.PowerRegain / 60f - hour * 60f);
                int secs = (int)(CacheManager.SP.userVo.PowerRegain - hour * 60f * 60f - min * 60f);
                string hourS = string.Empty + hour;
                string minS = string.Empty + min;
                string secsS = string.Empty + secs;
                // Each part below 10 gets a leading zero, so every field shows two digits.
                if (hour < 10)
                {
                    hourS = "0" + hourS;
                }
                if (min < 10)
                {
                    minS = "0" + minS;
                }
                if (secs < 10)
                {
                    secsS = "0" + secsS;
                }
                powerTime.text = CacheManager.languageConfigMap[s + "5453"].Desc + "  " + hourS + ":" + minS + ":" + secsS;

            }
            else
            {
                // At or above the maximum, the timer shows zeros and the loop ends. Nothing in
                // this class restarts it.
                powerTime.text = CacheManager.languageConfigMap[s + "5453"].Desc + "  00:00:00";
                break;
            }
            

            // This is reached only while below the maximum, so the count text keeps updating until
            // the break.
            powerText.text = CacheManager.SP.userVo.Explorenum + " / " + CacheManager.SP.userVo.MaxExploreNum;
        }

    }
}

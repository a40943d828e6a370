/*
 * Runs the seven-day festival window. Each time the window is enabled, it binds the close button
 * and loads the banner, from a local cache or else from the image server. It then starts a
 * coroutine that rebuilds one DayItem per loginGetStatus entry, points chooseDayIndex at the
 * current day, and refreshes the two side panels and the middle panel. Clicking a reached day
 * records it as chosen and requests that day's task state. Closing hides this window and shows
 * RewardUI.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.IO;


public class SevenDayActivity : UIBaiscCs
{
    public static string NAME = "SevenDayActivity";
    public GameObject closeBtn;
    public UITexture banner;

    public DayItem orgday;
    public Transform dayparent;
    public SideWay leftway;
    public SideWay rightway;
    public MidWay midway;
    

    public PageItemCs orgPage;

    //每天的item,
    private List<DayItem> listDays = new List<DayItem>();

	// Use this for initialization
	void Start () 
    {
	    
	}

    void OnEnable()
    {
        setListen();
       GetImage();
        setValues();
       
        //将下标指向领取的那天
        SevenDayManager.SP.sevenVo.chooseDayIndex = SevenDayManager.SP.sevenVo.nowDayIndex;
         
        // The panels are refreshed right away for today's index. The day list is built about 0.1 s
        // later by the coroutine.
        Brushdown();
    }
    private void setListen()
    {
        UIEventListener.Get(closeBtn).onClick = onclik;
    }
    private void onclik(GameObject obj)
    {
 
        GameAppCs.SP.Ui2dManager.HidenUIByName2(SevenDayActivity.NAME);
        GameAppCs.SP.Ui2dManager.ShowUIByName2(RewardUI.NAME, true, 2, true);
    }


    //*********生成day
    //动态生成天
    private void setValues()
    {
        StartCoroutine(createDayItem());
    }

    IEnumerator createDayItem()
    {
        // DeleteObjs removes the day items from the previous opening, so reopening the window does
        // not stack duplicates.
        yield return new WaitForSeconds(0.1f);
        DeleteObjs();
        // The template is activated so its clones start active, and it is hidden again after the
        // loop. Items sit 200 units apart along x; for example, index 3 is at x = 600.
        orgday.gameObject.SetActive(true);
        for (int i = 0; i < SevenDayManager.SP.sevenVo.loginGetStatus.Count; ++i)
        {
            DayItem item = Instantiate(orgday) as DayItem;
            item.name = "day" + i;
            item.transform.parent = dayparent.transform;
            item.transform.localScale = dayparent.transform.localScale;
            item.transform.localPosition = new Vector3(i * 200, 0, 0);
            item.Daystatus = SevenDayManager.SP.sevenVo.loginGetStatus[i];
            item.dayIndex = i;
            item.setIniLoad();
            listDays.Add(item);
            UIEventListener.Get(item.gameObject).onClick = OnclikDay;


           
        }
        orgday.gameObject.SetActive(false);
    }


    //绑定天的事件
    private void OnclikDay(GameObject obj)
    {
        
        foreach (DayItem item in listDays)
        {
            if (item.gameObject == obj)
            {
                //为0表示没到时间
                if (item.Daystatus == 0)
                {
                    // Daystatus 0 means the day has not been reached yet, so the click is ignored
                    // and the chosen day does not change.
                    return;
                }

                SevenDayManager.SP.sevenVo.chooseDayIndex = item.dayIndex;
                // The request uses one-based days, so index 0 is sent as day 1.
                int loginday = item.dayIndex + 1;
   
                
                HttpSendManager.SP.SendGetSeven_XDayTaskState(loginday);


            }
        }
    }
    public void Brushdown()
    {
        leftway.setDayLoad(orgPage);
        rightway.setDayLoad(orgPage);
        midway.setDayLoad();
    }

 
 


   //*************加载banner图
    private void GetImage()
    {
        // The cached file uses the same name as the picture on the server. Once it has been
        // downloaded, later openings read it from disk.
        string picName = LoadManager. SP.getUrl_PicName("baseSeven");

        string path = RewardUI.ACTIVITY_PICTURES_FOLDER + "/" + picName;

        if (FileManager.Exist(path))
        {



            StartCoroutine(GetLocalImage(path, banner));

        }
        else
        {

            StartCoroutine(GetWebImage(GameAppCs.SP.ImageServerDownPath + picName, banner));
        }




    }
    IEnumerator GetWebImage(string url, UITexture tex)
    {
    	WWW www = new WWW(url);
        yield return www; //一帧之后可以拿到数据 
        // On a download error, the banner is left unchanged and nothing is cached.
        if (!string.IsNullOrEmpty(www.error))
        {
            yield break;
        }
        //图片显示 
        tex.mainTexture = www.texture;

        // The texture is re-encoded as PNG and written into the activity pictures folder, which is
        // created first if it is missing.
        byte[] pictureByte = www.texture.EncodeToPNG();

        if (!Directory.Exists(RewardUI.ACTIVITY_PICTURES_FOLDER))
        {
            Directory.CreateDirectory(RewardUI.ACTIVITY_PICTURES_FOLDER);
        }


        FileManager.CreateModelFile(RewardUI.ACTIVITY_PICTURES_FOLDER, LoadManager.SP.getUrl_PicName("baseSeven"), pictureByte, pictureByte.Length);
        
       
    }

    IEnumerator GetLocalImage(string path, UITexture tempTexture)
    {
        // The local file is read through WWW with a file URL, the same way the web image is
        // loaded.
        WWW www = new WWW("file:///" + path);
        yield return www;
        tempTexture.mainTexture = www.texture;
    }

	// Update is called once per frame
	void Update () {
	}

    void DeleteObjs()
    {
        for (int i = 0; i < listDays.Count; i++)
        {
            // DestroyImmediate removes each item at once, so the list can be cleared and rebuilt
            // within the same frame.
            GameObject.DestroyImmediate(listDays[i].gameObject);
        }
        listDays.Clear();
    } 
}

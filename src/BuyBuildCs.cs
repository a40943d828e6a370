/*
 * Builds a shop list of buildable items for an expansion slot and sends a start-build request when
 * an item is tapped. Start wires the close button, fills the grid and then starts LoadManager, so
 * that each item's icon load is registered before loading begins. Each item is a clone of the
 * template, linked to its BuildConfig.
 */
using UnityEngine;

public class BuyBuildCs : UIBaiscCs {
	public static string NAME = "BuyBuildCs";
	public BuyBuildItemCs buyBuildItemCs;
	private UIGrid grid;	
	public UIButton CloseBtn;

	// Use this for initialization
	void Start () {
        if (CloseBtn == null)
        {
            // The close button is looked up by name only when none is assigned in the inspector.
            // The click handler is attached only in that case.
            CloseBtn = GameObject.Find("closeBtn").GetComponent<UIButton>();
            UIEventListener listener = UIEventListener.Get(CloseBtn.gameObject);
            listener.onClick = CloseFunction;
        }
		grid = GameObject.Find ("UIGrid").GetComponent<UIGrid> ();		
        InitItems();
		LoadManager.SP.StartLoad ();
	}
    // Update is called once per frame
    void Update()
    {
        
        
    }

    public void InitItems()
    {
        foreach (int key in  CacheManager.buildConfigMap.Keys)
        {
            BuildConfig  tempVo=CacheManager.buildConfigMap[key];
            if (tempVo != null)
            {

                // Only configs of types 1, 2 and 3 are offered in the list.
                if(tempVo.Type==1 || tempVo.Type==2 || tempVo.Type==3 )
                {
                    GameObject temp = (GameObject)Instantiate(buyBuildItemCs.gameObject);
                    temp.transform.parent = grid.transform;
                    // The "_key" suffix must match the item's Data.Code, because
                    // BuyBuildItemCs.Start finds its child widgets by this clone name.
                    temp.name = temp.name + "_" + key;
                    temp.transform.localScale = new Vector3(1f, 1f, 1f);
                    BuyBuildItemCs tempCs = temp.GetComponent<BuyBuildItemCs>();
                    tempCs.Data = tempVo;
                    // InitLoad must run before LoadManager.SP.StartLoad in Start so that the icon
                    // is part of the load.
                    tempCs.InitLoad();

                    UIEventListener listener = UIEventListener.Get(temp);
                    listener.onClick = test;
                }

            }
        }
        grid.Reposition();
    }

    public void CloseFunction(GameObject obj)
    {
        GameAppCs.SP.Ui2dManager.HidenUIByName(BuyBuildCs.NAME);//点击返回按钮关闭页面
    }

    public void test(GameObject gobj)
    {
       
        BuyBuildItemCs tempCs = gobj.GetComponent<BuyBuildItemCs>();

        // The expansion id is taken from the first entry of this page's Data, which is set when
        // the page is opened.
        int s_id = (int)this.Data[0];//扩张id
        //发送扩层请求
        HttpSendManager.SP.SendStartBulid(s_id, tempCs.Data.Code);
    }
}

/*
 * Builds and runs a two-tab shop screen. On enable it fills the currency labels and creates one
 * item widget per goods config: dino goods (types k_1 and k_2) go into one grid and prop goods
 * (type d) into another, and timed goods whose window has passed are skipped. Update then calls
 * each item's LoadingSource every frame until the static loaded flags are set. After that it picks
 * the starting tab from the lowest-id goods config, repositions both grids and binds the local
 * cameras and anchors to the 2D camera. Disabling the screen destroys the listed items and resets
 * the static counters and flags, so the next enable starts from zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ShopUI : UIBaiscCs {
    public static string NAME = "ShopUI";

    public UIButton btn_close;
    public UIButton btn_Tabs_Dino;
    public UIButton btn_Tabs_Prop;
    public GameObject btn_Charge;
    public UILabel gold_num;    //金币
    public UILabel money_1_num;   //砖石1 UStable
    public UILabel money_2_num;   //钻石2
    public UISprite sc_bar_back;
    public UISprite sc_bar_front;
    public GameObject scroll_view_tab_dino;
    public UIGrid grid_dino;
    public GameObject scroll_view_tab_prop;
    public MyUIGrid_New grid_prop;
    public Camera camera_dino;
    public Camera camera_front;
    public Camera camera_for_charge;
    public GameObject viewPoint_Left_Top;
    public GameObject viewPoint_Right_Bottom;

    /// <summary>
    /// Item widgets created by InitPage. They are static, so every instance shares them, and
    /// ClearSource empties them on disable.
    /// </summary>
    private static List<GameObject> list_All_DinoUI;
    private static List<GameObject> list_All_PropUI;
    /// <summary>
    /// Each dino item increments this when it is set up and decrements it once its dino is
    /// attached; at zero the item sets is_loaded_source_Dino.
    /// </summary>
    public static int needResourceCount_Dino = 0;    //恐龙商品需要加载的资源数
    public static int needResourceCount_Prop = 0;     //道具商品需要加载的资源数
    /// <summary>
    /// Update keeps calling the items' LoadingSource until these become true, and first positioning
    /// waits for both.
    /// </summary>
    public static bool is_loaded_source_Dino = false;
    public static bool is_loaded_source_Prop = false;

    private bool is_ui_showed = false;     //是否完成按照首图显示的地址进行定位
    private bool is_camera_ok = false;     //是否camera已加载

    private Color32 grayColor = new Color32(190,190 , 190, 255);
    private UILabel label_tab_dino;
    private UILabel label_tab_prop;
    /// <summary>
    /// Awake runs before the first OnEnable, so the lists exist before InitPage adds to them.
    /// </summary>
    void Awake() {
        list_All_DinoUI = new List<GameObject>();
        list_All_PropUI = new List<GameObject>();

        UIEventListener.Get(btn_close.gameObject).onClick = OnButtonClick;
        UIEventListener.Get(btn_Tabs_Dino.gameObject).onClick = OnButtonClick;
        UIEventListener.Get(btn_Tabs_Prop.gameObject).onClick = OnButtonClick;
        // All four buttons share OnButtonClick, which tells them apart by GameObject name.
        UIEventListener.Get(btn_Charge.gameObject).onClick = OnButtonClick;

        //把willshow的UI隐藏的时机设置为等所有局部camera加载完成
        GameAppCs.SP.Ui2dManager.loadLoginProgress.SetEventHandler(WhenLoadPageHide);
        // Cleared here and set back to true only at the end of first positioning in Update.
        LoginProgress.extraCanHide = false;

        // Each tab button needs a child named Label; both labels start gray until a tab is shown.
        label_tab_dino = btn_Tabs_Dino.transform.FindChild("Label").GetComponent<UILabel>();
        label_tab_prop = btn_Tabs_Prop.transform.FindChild("Label").GetComponent<UILabel>();
        label_tab_dino.color = grayColor;
        label_tab_prop.color = grayColor;
    }


    void OnEnable() {
        InitPage();
    }


    /// <summary>
    /// Item widgets finish their resource setup over several frames, so this checks every frame and
    /// runs first positioning once both groups are done.
    /// </summary>
    void Update() {
        if (!is_loaded_source_Dino) {
            foreach (GameObject obj in list_All_DinoUI) {
                obj.GetComponent<Shop_DinoItem>().LoadingSource();
            }
        }
        if (!is_loaded_source_Prop) {
            foreach (GameObject obj in list_All_PropUI) {
                obj.GetComponent<Shop_PropItem>().LoadingSource();
            }
        }
        if (!is_ui_showed && is_loaded_source_Dino && is_loaded_source_Prop) {
            //<---------------根据商品的设置去初次定位商店的位置

            GoodsConfig firstShowGoods = CacheManager.goodsConfigMap.Values.OrderBy(o => o.id).FirstOrDefault();
            // The goods config with the lowest id decides the starting tab: first_open "d" opens
            // the prop tab, and anything else, including null, opens the dino tab.
            if (firstShowGoods.first_open != null && firstShowGoods.first_open == "d") {
                ShowPropTab();
                UIScrollView scrollView = scroll_view_tab_prop.GetComponent("UIScrollView") as UIScrollView;
                // Returns the scroll view that is now shown to its start position.
                scrollView.ResetPosition();
            }
            else {
                ShowDinoTab();
                UIScrollView scrollView = scroll_view_tab_dino.GetComponent("UIScrollView") as UIScrollView;
                scrollView.ResetPosition();
            }

            grid_dino.Reposition();
            grid_prop.Reposition();

            //设置局部camera的位置
            Camera main_Camera = GameObject.Find("CameraFor2D").GetComponent<Camera>();
            camera_dino.GetComponent<UIViewport>().sourceCamera = main_Camera;
            camera_front.GetComponent<UIViewport>().sourceCamera = main_Camera;
            viewPoint_Left_Top.GetComponent<UIAnchor>().uiCamera = main_Camera;
            viewPoint_Right_Bottom.GetComponent<UIAnchor>().uiCamera = main_Camera;
            //---------------根据商品的设置去初次定位商店的位置--------------------->

            is_ui_showed = true;
            // is_ui_showed, set just above, makes this block run once per enable; ClearSource
            // clears it.
            LoginProgress.extraCanHide = true;
        }
    }


    /// <summary>
    /// Handler registered in Awake for the loading page hiding. It turns on the local cameras that
    /// InitPage switched off, but only if the shop is still active.
    /// </summary>
    void WhenLoadPageHide() {
        if (this.gameObject.activeSelf) {
            camera_dino.gameObject.SetActive(true);
            camera_front.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Adds to the lists without clearing them, so it relies on ClearSource having run on the
    /// previous disable.
    /// </summary>
    void InitPage() {
        //<----------------刷新数据
        money_1_num.text = CacheManager.SP.userVo.Diamond_Ustable.ToString("#,##0;0");
        money_2_num.text = CacheManager.SP.userVo.Diamond.ToString("#,##0;0");
        gold_num.text = ConvertGoldLabel.GetConvertedGoldStr(CacheManager.SP.userVo.Gold);

        //<----------------根据为数据列表创立每个商品的UI
        GameObject itemShopUI = UI_2DManagerCs.SP.uiMap[Shop_DinoItem.NAME].obj as GameObject;
        List<GoodsConfig> shopGoods = CacheManager.goodsConfigMap.Values.Where(o => o.goods_type.Equals("k_1") || o.goods_type.Equals("k_2")).ToList();

        GameObject go = null;

        foreach (GoodsConfig goodConfig in shopGoods) {
            // The end of a timed item is goods_status_vailed_date plus limit_date read as "h:m:s".
            // Example: 10:00 plus "2:30:00" gives 12:30; at 13:00 the span is negative and the
            // item is skipped.
            if (goodConfig.goods_status_isLimitTime == 1) {   //这里是服务器的数据库存在的时间
                DateTime goodsVaid = goodConfig.goods_status_vailed_date.AddHours(Double.Parse(goodConfig.limit_date.Split(':')[0]))
                    .AddMinutes(Double.Parse(goodConfig.limit_date.Split(':')[1]))
                    .AddSeconds(Double.Parse(goodConfig.limit_date.Split(':')[2]));    //这里换算到对应的服务器从开端显示商品开始算起，是否到了应该显示时间
                DateTime currentDT = DateTime.Now;
                TimeSpan dTS = goodsVaid - currentDT;
                if (dTS.TotalSeconds <= 0) {
                    continue;
                }
            }
            // SetDataAndInti counts this item in needResourceCount_Dino.
            go = NGUITools.AddChild(grid_dino.gameObject, itemShopUI.gameObject);
            go.name = "dino_" + goodConfig.index;
            go.GetComponent<Shop_DinoItem>().SetDataAndInti(goodConfig);
            // The listener sits on the child named Background, which is why OnItemClickDino reads
            // the item from the parent.
            UIEventListener.Get(go.gameObject.transform.FindChild("Background").gameObject).onClick = OnItemClickDino;

            list_All_DinoUI.Add(go);
        }

        //<----------------根据为数据列表创立每个商品的UI
        List<GoodsConfig> shopGoods_Prop = CacheManager.goodsConfigMap.Values.Where(o => o.goods_type.Equals("d")).ToList();
        GameObject itemShopUI_prop = UI_2DManagerCs.SP.uiMap[Shop_PropItem.NAME].obj as GameObject;

        foreach (GoodsConfig goodConfig in shopGoods_Prop) {
            // Same expiry check as for dino goods.
            if (goodConfig.goods_status_isLimitTime == 1) {   //这里是服务器的数据库存在的时间
                DateTime goodsVaid = goodConfig.goods_status_vailed_date.AddHours(Double.Parse(goodConfig.limit_date.Split(':')[0]))
                    .AddMinutes(Double.Parse(goodConfig.limit_date.Split(':')[1]))
                    .AddSeconds(Double.Parse(goodConfig.limit_date.Split(':')[2]));    //这里换算到对应的服务器从开端显示商品开始算起，是否到了应该显示时间
                DateTime currentDT = DateTime.Now;
                TimeSpan dTS = goodsVaid - currentDT;
                if (dTS.TotalSeconds <= 0) {
                    continue;
                }
            }

            go = NGUITools.AddChild(grid_prop.gameObject, itemShopUI_prop.gameObject);
            go.name = "prop_" + goodConfig.index;
            go.GetComponent<Shop_PropItem>().SetDataAndInit(goodConfig);
            // For props the listener is on the item root itself.
            UIEventListener.Get(go.gameObject).onClick = OnItemClickProp;

            list_All_PropUI.Add(go);
        }

        //<--------默认索引1是dino，显示默认tab
        scroll_view_tab_prop.gameObject.SetActive(false);
        camera_dino.gameObject.SetActive(false);
        camera_front.gameObject.SetActive(false);
    }
    //dino 商品类点击函数
    void OnItemClickDino(GameObject go) {
        // If the pop-up has no instance yet, the data goes through its static setter, otherwise
        // onto the instance; then the pop-up is shown.
        Shop_PopUI popUI = GameAppCs.SP.Ui2dManager.getUICs(Shop_PopUI.NAME) as Shop_PopUI;
        if (popUI == null) {
            Shop_PopUI.SetShowDataStatic(go.transform.parent.GetComponent<Shop_DinoItem>().GetData());
        }
        else {
            popUI.SetShowData(go.transform.parent.GetComponent<Shop_DinoItem>().GetData());
        }
        UI_2DManagerCs.SP.ShowUIByName2(Shop_PopUI.NAME, true, 9);
    }
    //prop 商品类点击函数
    void OnItemClickProp(GameObject go) {
        Shop_PopUI popUI = GameAppCs.SP.Ui2dManager.getUICs(Shop_PopUI.NAME) as Shop_PopUI;
        if (popUI == null) {
            Shop_PopUI.SetShowDataStatic(go.GetComponent<Shop_PropItem>().GetData());
        } else {
            popUI.SetShowData(go.GetComponent<Shop_PropItem>().GetData());
        }
        UI_2DManagerCs.SP.ShowUIByName2(Shop_PopUI.NAME, true, 9);
    }


    /// <summary>
    /// Pairs with InitPage in OnEnable, so every opening rebuilds the items.
    /// </summary>
    void OnDisable() {
        ClearSource();
    }

    void ClearSource() {
        if (list_All_DinoUI != null) {
            foreach (GameObject item in list_All_DinoUI) {
                // Dino items also remove their 2D object from the object manager before the
                // GameObject is destroyed.
                item.GetComponent<Shop_DinoItem>().DestroyDino();
                Destroy(item);
            }
            list_All_DinoUI.Clear();
        }
        if (list_All_PropUI != null) {
            foreach (GameObject item in list_All_PropUI) {
                Destroy(item);
            }
            list_All_PropUI.Clear();
        }

        needResourceCount_Dino = 0;
        needResourceCount_Prop = 0;
        is_loaded_source_Dino = false;
        is_loaded_source_Prop = false;

        is_ui_showed = false;
        is_camera_ok = false;

        // Both views are reactivated; InitPage hides the prop view again on the next enable.
        scroll_view_tab_prop.gameObject.SetActive(true);
        scroll_view_tab_dino.gameObject.SetActive(true);
    }

    void OnButtonClick(GameObject go) {
        // Dispatch is by GameObject name, so renaming a button in the scene breaks its handler;
        // the charge button must be named PlusButton.
        switch (go.gameObject.name) {
            case "Btn_Close":
                // Hides the shop, then goes to the world for the current user's ucode.
                GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
                GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
                break;
            case "Btn_Tabs_Dino":
                ShowDinoTab();
                break;
            case "Btn_Tabs_Prop":
                ShowPropTab();
                break;
            case "PlusButton":
                ShowChargePage();
                break;
            default:
                break;
        }
    }

    void ShowDinoTab() {
        label_tab_dino.color = Color.white;
        label_tab_prop.color = grayColor;

        sc_bar_back.alpha = 255;
        sc_bar_front.alpha = 255;
        // The selected tab shows its Selected child and turns its own sprite off; the other tab
        // does the reverse.
        btn_Tabs_Dino.transform.FindChild("Selected").gameObject.SetActive(true);
        btn_Tabs_Dino.GetComponent<UISprite>().enabled = false;
        btn_Tabs_Prop.transform.FindChild("Selected").gameObject.SetActive(false);
        btn_Tabs_Prop.GetComponent<UISprite>().enabled = true;

        scroll_view_tab_prop.gameObject.SetActive(false);
        scroll_view_tab_dino.gameObject.SetActive(true);
    }

    void ShowPropTab() {
        label_tab_prop.color = Color.white;
        label_tab_dino.color = grayColor;

        // The prop panel is put back at a fixed position with a matching clip center and zero clip
        // offset, so the tab opens at its start rather than where it was last scrolled.
        scroll_view_tab_prop.transform.localPosition = new Vector3(-564, 65, 0);
        UIPanel tem_panel = scroll_view_tab_prop.GetComponent<UIPanel>();
        scroll_view_tab_prop.GetComponent<UIPanel>().clipRange = new Vector4(564, tem_panel.clipRange.y, tem_panel.clipRange.z, tem_panel.clipRange.w);
        scroll_view_tab_prop.GetComponent<UIPanel>().clipOffset = Vector2.zero;

        sc_bar_back.alpha = 255;
        sc_bar_front.alpha = 255;
        btn_Tabs_Dino.transform.FindChild("Selected").gameObject.SetActive(false);
        btn_Tabs_Dino.GetComponent<UISprite>().enabled = true;
        btn_Tabs_Prop.transform.FindChild("Selected").gameObject.SetActive(true);
        btn_Tabs_Prop.GetComponent<UISprite>().enabled = false;

        scroll_view_tab_prop.gameObject.SetActive(true);
        scroll_view_tab_dino.gameObject.SetActive(false);
    }


    //show the recharge page
    void ShowChargePage() {
        DinoRaider_IAP_Manager.GetInstance().ShowChangeUI(3);  
    }

    public void FreshPage() {
        // Refreshes only the two diamond labels; with three sections -1234 shows as "-1,234" and
        // zero as "0".
        money_1_num.text = CacheManager.SP.userVo.Diamond_Ustable.ToString("#,##0;-#,##0;0");
        money_2_num.text = CacheManager.SP.userVo.Diamond.ToString("#,##0;-#,##0;0");
    }
}

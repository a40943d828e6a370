/*
 * Builds the charge (purchase) list each time this panel is enabled, and removes it again when the
 * panel is disabled. OnEnable takes the item list from DinoRaider_IAP_Manager and passes it to
 * InitPage. InitPage creates one chargeItem copy per entry, sorted by ID, gives each copy its
 * values and an icon chosen by its position in the list, then lays out the grid and points the
 * particle camera and both anchors at the 2D camera. list_item keeps every created copy so
 * ClearResource can destroy them on disable; without it, each reopening would add another full set
 * to the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Charge UI.
/// </summary>
public class ChargeUI : UIBaiscCs
{

    /// <summary>
    /// Key that the close handler passes to Ui2dManager.HidenUIByName2 to hide this panel.
    /// </summary>
    public static string NAME = "ChargeUI";

    public UIGrid grid_tiem;
    public UIButton btn_close;

    public UILabel label_diamond;
    public UILabel label_gold;

    public GameObject chargeItem;

    public UICamera camera_particle;
    public GameObject top_left_point;
    public GameObject down_right_point;

    /// <summary>
    /// Holds every item that InitPage creates; ClearResource destroys these items and then empties
    /// the list.
    /// </summary>
    private List<GameObject> list_item = new List<GameObject>();
    public UILabel title;

    void Awake()
    {
        string lanugeStr = GameAppCs.SP.GetLocalizeStr();
        // The lookup key is the localize string with "15317" appended to it.
        title.text = CacheManager.languageConfigMap[lanugeStr + "15317"].Desc;
        UIEventListener.Get(btn_close.gameObject).onClick = OnButtonClick;
    }

    void OnEnable()
    {
        InitPage(DinoRaider_IAP_Manager.GetInstance().GetItemList());

        DinoRaider_IAP_Manager.GetInstance().needShowChargeUI = false;
    }

    void OnButtonClick(GameObject go)
    {

        GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
    }

    void OnDisable()
    {
        ClearResource();
    }

    public void InitPage(List<ChargeVo> configVo)
    {
        // The format has three sections (positive;negative;zero): 12345 shows as "12,345" under a
        // culture that groups with commas, -5 shows as "-5", and 0 shows as "0".
        label_diamond.text = CacheManager.SP.userVo.Diamond.ToString("#,##0;-#,##0;0");
        label_gold.text = ConvertGoldLabel.GetConvertedGoldStr(CacheManager.SP.userVo.Gold);
        int count = 0;

        // The list is sorted ascending by ID. ID is also stored into the string goodsID, so if it
        // is a string the sort is by text: "10" comes before "2".
        foreach (ChargeVo cv in configVo.OrderBy(o => o.ID).ToList())
        {
            GameObject item = NGUITools.AddChild(grid_tiem.gameObject, chargeItem);
            // The index is padded to four digits, so names such as item_0000 and item_0001 sort by
            // text in creation order, up to item_9999.
            item.name = "item_" + count.ToString().PadLeft(4, '0');

            // All four values must be set before InitShow runs, because InitShow reads them to
            // fill its labels.
            item.GetComponent<ChargeUI_Item>().diamond = Convert.ToInt32(cv.Diamond);
            item.GetComponent<ChargeUI_Item>().money = cv.Price;
            item.GetComponent<ChargeUI_Item>().goodsID = cv.ID;
            item.GetComponent<ChargeUI_Item>().diamond_name_id = cv.Name;
            item.GetComponent<ChargeUI_Item>().InitShow();

            item.SetActive(true);
            list_item.Add(item);

            // The first entry gets sprite CZ_01_009, the second gets CZ_01_008, and every later
            // entry gets CZ_01_007. With four items that gives 009, 008, 007, 007.
            if (count == 0)
            {
                UISprite sprite = item.transform.FindChild("Item/GameObject/Spite_Item").gameObject.GetComponent<UISprite>();
                sprite.spriteName = "CZ_01_009";
                sprite.MakePixelPerfect();
            }
            else if (count == 1)
            {
                UISprite sprite = item.transform.FindChild("Item/GameObject/Spite_Item").gameObject.GetComponent<UISprite>();
                sprite.spriteName = "CZ_01_008";
                sprite.MakePixelPerfect();

            }
            else
            {
                UISprite sprite = item.transform.FindChild("Item/GameObject/Spite_Item").gameObject.GetComponent<UISprite>();
                sprite.spriteName = "CZ_01_007";
                sprite.MakePixelPerfect();
            }

            count++;
        }
        // Reposition runs only once, after all the children exist, so the grid lays them out
        // together.
        grid_tiem.Reposition();

        // The camera is looked up by object name on every InitPage call. If no object is named
        // CameraFor2D, GetComponent is called on null and throws.
        Camera _2DCamera = GameObject.Find("CameraFor2D").GetComponent<Camera>();
        camera_particle.GetComponent<UIViewport>().sourceCamera = _2DCamera;
        top_left_point.GetComponent<UIAnchor>().uiCamera = _2DCamera;
        down_right_point.GetComponent<UIAnchor>().uiCamera = _2DCamera;
    }

    private void ClearResource()
    {
        // On an empty list this does nothing; the null check protects against the field being
        // null.
        if (list_item != null && list_item.Count > 0)
        {
            foreach (GameObject o in list_item)
            {
                Destroy(o);
            }

            list_item.Clear();
        }
    }
}

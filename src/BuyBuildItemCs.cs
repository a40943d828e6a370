/*
 * Shows one buildable item with its name, gold price and icon, and loads the icon bundle on
 * demand. InitLoad registers the icon bundle with LoadManager unless that bundle is already
 * loaded. Update then polls each frame until the atlas is available. Start finds its child widgets
 * through the clone name set by BuyBuildCs, so Data must already be set.
 */
using UnityEngine;

public class BuyBuildItemCs : MonoBehaviour {
    public UISprite ItemContainer;
    public UILabel ItemName, ItemPrice;
    bool showPic = false;
    public BuildConfig Data { get; set; }
    private int count = 0;
    void Start()
    {
        count = 0;
        // The path depends on the object being named "BuyBuildItem(Clone)_" followed by Data.Code.
        // A different name makes GameObject.Find return null.
        string path = "BuyBuildItem(Clone)_" + Data.Code + "/" + "ItemContainer";//BuyBuild页面用的
        ItemContainer = GameObject.Find(path).GetComponent<UISprite>();
        path = "BuyBuildItem(Clone)_" + Data.Code + "/" + "ItemName";//BuyBuild页面用的
        ItemName = GameObject.Find(path).GetComponent<UILabel>();
        path = "BuyBuildItem(Clone)_" + Data.Code + "/" + "ItemPrice";//BuyBuild页面用的
        ItemPrice = GameObject.Find(path).GetComponent<UILabel>();
        ItemName.text = Data.Name;
        ItemPrice.text = Data.Sale_gold + "金币";
        UIPanel panel = GetComponent<UIPanel>();
        // Removes this item's own UIPanel.
        Destroy(panel);
    }
    public void InitLoad()
    {
        // The icon comes from the third Resource_code entry. The load is skipped when IconName is
        // already loaded.
        SourceConfig SourceConfigVo = CacheManager.sourceConfigMap[Data.Resource_code[2]];
        if (!LoadManager.SP.CheckedSameAssetByKey(SourceConfigVo.IconName))
        {
            CAsset ca = new CAsset();
            ca.name = SourceConfigVo.IconName;
            ca.type = 6;
            ca.ver = SourceConfigVo.Ver;
            if (SourceConfigVo.Dir != null && SourceConfigVo.Dir != string.Empty)
            {
                // If Dir is set, "sprite" in it is replaced by "icon". For example, "ui/sprite/"
                // becomes "ui/icon/", followed by IconName and ".unity3d".
                string targetDir = SourceConfigVo.Dir.Replace("sprite", "icon");
                ca.source = LoadManager.localAppSourcePathURL + targetDir + SourceConfigVo.IconName + ".unity3d";
            }
            else
            {
                ca.source = LoadManager.localAppSourcePathURL + SourceConfigVo.IconName + ".unity3d";
            }
            System.Collections.Generic.List<CAsset> cas = new System.Collections.Generic.List<CAsset>();
            cas.Add(ca);
            LoadManager.SP.RegisterLoadTask(cas);
        }
    }

    void Update()
    {
        if (showPic == false)
        {
            // Checks for the loaded atlas once per frame for up to 6000 frames. Once it is found,
            // or once the limit is passed, showPic ends the polling for good.
            if (count < 6000)
            {
                SourceConfig SourceConfigVo = CacheManager.sourceConfigMap[Data.Resource_code[2]];
                UIAtlas tempAtlas = LoadManager.SP.GetSourceByName(SourceConfigVo.IconName) as UIAtlas;
                if (tempAtlas != null)
                {
                    showPic = true;
                    ItemContainer.atlas = tempAtlas;
                    ItemContainer.spriteName = SourceConfigVo.Icon;
                    // MakePixelPerfect sizes the container to the icon's native pixels.
                    ItemContainer.MakePixelPerfect();
                }
            }
            else
            {
                showPic = true;
            }

            count++;
        }
    }
}

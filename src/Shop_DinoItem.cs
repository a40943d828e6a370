/*
 * One dino goods card in the shop. SetDataAndInti stores the goods config, creates the dino's 2D
 * object and fills the name, quality frame, price and badges. ShopUI calls LoadingSource every
 * frame; once the main object exists, it is attached under dinoFather and ShopUI's shared counter
 * is decremented, which sets the shop-wide loaded flag at zero. DestroyDino removes the 2D object
 * when ShopUI clears its items.
 */
using System.Linq;
using UnityEngine;

public class Shop_DinoItem : UIBaiscCs {
    public static string NAME = "Shop_DinoItem";

    public Transform dinoFather;
    public UILabel label_dino_name;

    public GameObject status_limit_num;
    public GameObject status_limit_time;
    public GameObject status_discount_percent;
    public GameObject status_discount_old_price;
    public GameObject status_is_new;

    public UISprite back_hole;
    public UILabel price;

    private GoodsConfig config;

    private CGameObject2D dino_obj;
    private bool is_dino_ini_OK = false;     //是否加载完成
    
    //资源加载，在update中调用
    public void LoadingSource() {
        // is_dino_ini_OK makes the attach and the decrement happen once per item, even though
        // ShopUI keeps calling this.
        if (dino_obj != null && dino_obj.m_MainObject != null && !is_dino_ini_OK) {
            dino_obj.AttachObject2(dinoFather.gameObject, Vector3.zero);
            dino_obj.SetSpriteRender(2);
            is_dino_ini_OK = true;

            ShopUI.needResourceCount_Dino--;
            Debug.Log("----------aaaaaa--------"+ ShopUI.needResourceCount_Dino);
            if (ShopUI.needResourceCount_Dino <= 0) {
                ShopUI.is_loaded_source_Dino = true;
            }
        }
    }


    public void SetDataAndInti(GoodsConfig configData) {
        // Counts this item; LoadingSource gives the count back once the dino is attached.
        ShopUI.needResourceCount_Dino++;
        config = configData;
        is_dino_ini_OK = false;

        IniDino();
        InitPageShow();
    }

    public GoodsConfig GetData() {
        return config;
    }


    //角色显示用的加载函数
    void IniDino() {
        // Defaults kept when goods_type is neither k_1 nor k_2: resource code 0 and quality c.
        int code = 0;
        string quality = "c";
        
        //判定是否接下来需要加载的模型是孵化台或者战斗台
        if (config.goods_type.Equals("k_1")) {
            dinoFather.localScale = new Vector3(130, 130, 130);
            BattleDragonConfig temConfig = CacheManager.battleDragonConfigMap[config.goods_id];
            label_dino_name.text = temConfig.dragon_name;
            code = temConfig.Resource_code;
            quality = temConfig.quality.ToLower();
        } else if (config.goods_type.Equals("k_2")) {
            dinoFather.localScale = new Vector3(120,120,120);
            TradeDragonConfig temConfig = CacheManager.tradeDragonConfigMap[config.goods_id];
            label_dino_name.text = temConfig.Name;
            code = int.Parse(temConfig.Resource_code);
            quality = temConfig.Quality.ToLower();
        }

        //需要设置是S等级的特殊掉落龙的UI样式
        back_hole.spriteName = "public_01_64";
        Color temColor;
        // Quality picks the frame tint; S also switches the frame sprite and is left white below.
        switch (quality.ToUpper()) {
            case "C":
                temColor = new Color32(76, 232, 82, 255);
                break;
            case "B":
                temColor = new Color32(0, 162, 255, 255);
                break;
            case "A":
                temColor = new Color32(192, 75, 255, 255);
                break;
            case "S":
                back_hole.spriteName = "JD_01_032";
                temColor = new Color32(255, 64, 0, 255);
                break;
            default:
                temColor = Color.white;
                break;
        }
        if (quality.ToUpper() == "S") {
            back_hole.color = Color.white;
        } else {
            back_hole.color = temColor;
        }

        // The object gets a fresh id from the object manager; LoadingSource waits for its main
        // object before attaching it.
        int obj_cid = CObjectManager.SP.GetNextID();
        dino_obj = CObjectManager.SP.CreateObject2D(0, obj_cid, code, dinoFather.position, new Vector3(1, 1, 1), 8, true, 0, true, EObject2DKind.kind_dragon, true, "r");
    }

    //初始化各种显示
    void InitPageShow() {
        // Every badge starts hidden and is turned on only if its flag below is set.
        status_limit_num.SetActive(false);
        status_limit_time.SetActive(false);
        status_discount_percent.SetActive(false);
        status_discount_old_price.SetActive(false);
        status_is_new.SetActive(false);


        //1 折扣 2 限量 3 限时 4 新品
        if (config.goods_status_isDiscount.Equals((byte)1)) {
            status_discount_percent.SetActive(true);
            status_discount_old_price.SetActive(true);
            status_discount_old_price.GetComponent<UILabel>().text = config.price.ToString();
            // Discounted price is price * discount_rate / 10, cut to an int: price 1000 at rate
            // 7.5 gives 750, while the old-price label keeps 1000.
            price.text = ((int)(config.price * config.discount_rate / 10)).ToString("#,##0;-#,##0;0");

            // Badge digits show the percentage off, 100 minus ten times the rate. Example: rate 7.5
            // gives "2" and "5", and rate 8 gives "2" and "0".
            string ten = "0";
            string one = "0";
            if (config.discount_rate.ToString().Contains(".")) {
                int off = 100 - Mathf.RoundToInt(config.discount_rate * 10f);
                ten = (off / 10).ToString();
                one = (off % 10).ToString();
            } else {
                ten = ((int)(10f - config.discount_rate)).ToString();
            }

            // Digit sprites are named by appending the digit, so 2 uses number_05_002.
            status_discount_percent.transform.FindChild("Sprite_Num_One").GetComponent<UISprite>().spriteName = "number_05_00" + one;
            status_discount_percent.transform.FindChild("Sprite_Num_Ten").GetComponent<UISprite>().spriteName = "number_05_00" + ten;
        } else {
            price.text = config.price.ToString("#,##0;-#,##0;0");
        }

        if (config.goods_status_isLimitNum.Equals((byte)1)) {
            status_limit_num.SetActive(true);
        }
        if (config.goods_status_isLimitTime == 1) {
            
            status_limit_time.SetActive(true);
        }
        if (config.goods_status_isNew == 1) {
            status_is_new.SetActive(true);
        }
    }

    public void DestroyDino() {
        // Called by ShopUI.ClearSource before the item's GameObject is destroyed.
        CObjectManager.SP.RemoveObject2D(dino_obj.CGameObjID);
    }
}

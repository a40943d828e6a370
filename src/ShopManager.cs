/*
 * Sends shop purchase and purchase-limit requests to the HTTP service and applies the replies to
 * the client caches and UI. BuyGoods and GetGoodsNowNumByGoodsID each build a small JSON object
 * with LitJson and post it through GameAppCs.SP.SendHttpMsg under a BehaviorAction name.
 * OnBuyGoods reads a reply that carries the goods id, the new uids, the count and both diamond
 * balances. It then adds or tops up the owned entries in CacheManager.SP.worldVo according to the
 * goods type, overwrites the balances, refreshes the shop page and opens a result popup. One
 * shared instance is reached through SP.
 */
using System.Collections;


using System.Linq;

using System.Text;

using LitJson;

using UnityEngine;

public class ShopManager
{
  /// <summary>
  /// Created when the class is first used; SP always returns this same instance.
  /// </summary>
  private static ShopManager manager = new ShopManager ();

  public ShopManager ()
  {

  }

  public static ShopManager SP {
    get {
      return manager;
    }
  }

  public void OpenShop ()
  {
  }

  public void OnOpenShop (JsonData jsonData)
  {
  }

  public void BuyGoods (string userCode, int id, int num)
  {
    // The body holds ucode, id and num, and id and num are written as strings, so id 5 and num 2
    // are sent as "5" and "2".
    StringBuilder sb = new StringBuilder ();

    JsonWriter writer = new JsonWriter (sb);

    string args = string.Empty;

    writer.WriteObjectStart ();

    writer.WritePropertyName ("ucode");
    writer.Write (userCode);
    
    writer.WritePropertyName ("id");
    writer.Write (id.ToString ());
    
    writer.WritePropertyName ("num");
    writer.Write (num.ToString ());
    
    writer.WriteObjectEnd ();

    args = sb.ToString ();

    GameAppCs.SP.SendHttpMsg (GameAppCs.SP.registerHttpServicePath,
      "BehaviorAction.buyGoods", args, true, false, string.Empty);
  }

  public void OnBuyGoods (JsonData jsonData)
  {
    Debug.Log ("quanolor--test---:" + jsonData.ToJson ());
    Debug.Log ("quanolor--test---:" + jsonData[0].ToJson ());

    // Only the first element of the reply is read, and it must carry id, uid, num, diamond and
    // undiamond. int.Parse throws if any of the numeric fields is not an integer string.
    JsonData data = jsonData[0];
    JsonData uidArray = data["uid"];
    string retName = string.Empty;
    int goods_id = int.Parse (jsonData[0]["id"].ToString ());
    // Takes the first goods config whose id matches. If none matches, the whole reply is ignored,
    // including the diamond update.
    GoodsConfig config = CacheManager.goodsConfigMap.Values
      .Where (o => {
        return o.id == goods_id;
      }).FirstOrDefault ();

    if (config != null) {
      // k_1 goods add one battle dragon per uid entry and take the display name from
      // battleDragonConfigMap by the config's goods_id; k_2 does the same with the econ dragon map
      // and tradeDragonConfigMap.
      if (config.goods_type.Equals ("k_1")) {
        for (int i = 0; i < uidArray.Count; i++) {
          BattledragonVo vo = BattledragonVo.Clone (uidArray[i]);

          // Dictionary.Add throws if a dragon with this id is already cached.
          CacheManager.SP.worldVo.pkgdragonDataMap.Add (vo.battledragonid, vo);
        }

        retName = CacheManager.battleDragonConfigMap[config.goods_id].dragon_name;
      } else if (config.goods_type.Equals ("k_2")) {
        for (int i = 0; i < uidArray.Count; i++) {
          EcondragonVo vo = EcondragonVo.Clone (uidArray[i]);

          CacheManager.SP.worldVo.ecDragonDataMap.Add (vo.econdragonid, vo);
        }

        retName = CacheManager.tradeDragonConfigMap[config.goods_id].Name;
      } else {
        Debug.Log(uidArray.ToJson());
        Debug.Log(uidArray.ToString());
        
        // Any other type is an item identified by a single database id. It comes from the first
        // array element, or, when uid is not an array, from its text with the brackets blanked and
        // trimmed, so "[12]" becomes "12" and then 12.
        int database_id = 0;

        if (uidArray.IsArray) {
          database_id = int.Parse (uidArray[0].ToString ());
        } else {
          database_id = int.Parse (uidArray.ToString ().Replace ('[', ' ').Replace (
            ']', ' ').Trim ());
        }
        
        // If an item with this database id is already owned, its num grows by the bought count.
        // Otherwise a new PropVo is built from the prop config whose Code equals goods_id and
        // stored under the database id.
        PropVo qrjVo = CacheManager.SP.worldVo.PropMap.Values
          .Where (o => {
            return o.id == database_id;
          }).FirstOrDefault ();

        if (qrjVo == null) {
          PropVo vo = new PropVo ();

          vo.code = config.goods_id;
          
          PropConfig pConfig = vo.Config = CacheManager.propConfigMap.Values
            .Where (
            o => {
              return o.Code == config.goods_id;
            })
            .FirstOrDefault ();
          vo.Config = pConfig;
          vo.id = database_id;
          vo.num = int.Parse (data["num"].ToString ());
          vo.ucode = CacheManager.SP.userVo.ucode;
          CacheManager.SP.worldVo.PropMap.Add (database_id, vo);

          retName = pConfig.name;
        } else {
          qrjVo.num += int.Parse (data["num"].ToString ());
          
          retName = qrjVo.Config.name;
        }
      }

      // Both balances are replaced with the server's values, not adjusted locally.
      CacheManager.SP.userVo.Diamond = int.Parse (data["diamond"].ToString ());
      CacheManager.SP.userVo.Diamond_Ustable = int.Parse (data["undiamond"]
        .ToString ());
      FreshPage ();
      
      // Entries are positional: index 3 holds the message, index 4 the text for key 15041, and
      // index 6 the tag "shop".
      ArrayList alComent = new ArrayList ();
      alComent.Add ("s");
      alComent.Add ((object)null);
      alComent.Add ((object)null);
      string local = GameAppCs.SP.GetLocalizeStr();
      // Each language key is the localize prefix plus a fixed number. Goods id 176 shows the 50267
      // text alone; any other goods shows the 15040 text followed by name*count, so name X and num
      // 3 ends in "X*3".
      if(config.goods_id == 176)
      {
        alComent.Add (CacheManager.languageConfigMap[local+"50267"].Desc);
      }else{
        alComent.Add (
        	CacheManager.languageConfigMap[local+"15040"].Desc
        	+ retName + "*" + int.Parse (data["num"].ToString ())
        );
      }
      
      alComent.Add (CacheManager.languageConfigMap[local+"15041"].Desc);
      alComent.Add ((object)null);
      alComent.Add ("shop");
      GameAppCs.SP.Ui2dManager.ShowUIByName2 (popForForma.NAME, true, 7, true,
        alComent);

      // Reports the purchase with the label name_goodsId, the bought count and the config price.
      Umeng.GA.Buy (retName + "_" + goods_id, int.Parse (data["num"].ToString ()),
        config.price);
    }
  }

  public void GetGoodsNowNumByGoodsID (int goodsID, string userCode)
  {
    StringBuilder sb = new StringBuilder ();

    JsonWriter writer = new JsonWriter (sb);

    string args = string.Empty;

    writer.WriteObjectStart ();

    writer.WritePropertyName ("ucode");
    writer.Write (userCode);
    
    writer.WritePropertyName ("id");
    writer.Write (goodsID.ToString ());
    
    writer.WriteObjectEnd ();

    args = sb.ToString ();

    GameAppCs.SP.SendHttpMsg (GameAppCs.SP.registerHttpServicePath,
      "BehaviorAction.getLimitNum", args, true, false, string.Empty);
  }

  /// <summary>
  /// The whole reply text is parsed as one integer and passed to the Shop_PopUI instance as its
  /// limit.
  /// </summary>
  public void OnGetGoodsNowNumByGoodsID (JsonData jsonData)
  {
    (GameAppCs.SP.Ui2dManager.getUICs (Shop_PopUI.NAME) as Shop_PopUI)
      .SetLimitNum (int.Parse (jsonData.ToString ()));
  }

  /// <summary>
  /// Redraws the ShopUI page once a purchase has updated the caches and balances.
  /// </summary>
  void FreshPage ()
  {
    (GameAppCs.SP.Ui2dManager.getUICs (ShopUI.NAME) as ShopUI).FreshPage ();
  }
}

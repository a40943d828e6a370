/*
 * Shows one purchasable entry and starts its purchase. ChargeUI sets diamond, money, goodsID and
 * diamond_name_id, then calls InitShow to fill the labels. Clicking buy passes goodsID to
 * DinoRaider_IAP_Manager.StartCharge, sets the charging flag and shows protocolBack. If any of
 * these steps throws, both changes are undone and the exception message is shown.
 */
using System;
using UnityEngine;

public class ChargeUI_Item : UIBaiscCs
{
    public static string NAME = "ChargeUI_Item";

    public UILabel label_diamond;
    public UILabel label_money;
    public UILabel diamond_name;

    public GameObject btn_buy;

    public int diamond;
    public string money;
    /// <summary>
    /// While this is empty, OnButtonClick does nothing.
    /// </summary>
    public string goodsID = string.Empty;
    public string diamond_name_id;

    void Awake()
    {
        UIEventListener.Get(btn_buy.gameObject).onClick = OnButtonClick;
    }

    void OnButtonClick(GameObject go)
    {
        if (!string.IsNullOrEmpty(goodsID))
        {
            try {
                DinoRaider_IAP_Manager.GetInstance().StartCharge(goodsID);
                // This flag is set only after StartCharge has returned without throwing.
                GameAppCs.SP.isChargingOrFirstLoading = true;

                if (!GameAppCs.SP.protocolBack.activeSelf)
                {
                    GameAppCs.SP.protocolBack.SetActive(true);
                }
            }catch(Exception e){

                // Reverses the state set in the try block, so protocolBack is not left visible and
                // the charging flag is not left true after a failure.
                if (GameAppCs.SP.protocolBack.activeSelf)
                {
                    GameAppCs.SP.protocolBack.SetActive(false);
                }
                GameAppCs.SP.isChargingOrFirstLoading = false;
                UI_2DManagerCs.SP.MsgBox(e.Message,false,false);

            }
        }
    }

    void OnEnable()
    {

    }

    public void InitShow()
    {
        // The zero section is empty, so 0 shows as an empty label, while 1500 shows as "1,500".
        label_diamond.text = diamond.ToString("#,##0;-#,##0;");
        label_money.text = money;

        string lanugeStr = GameAppCs.SP.GetLocalizeStr();

        // The name key is the localize string followed by the diamond_name_id that ChargeUI
        // assigned.
        diamond_name.text = CacheManager.languageConfigMap[lanugeStr + this.diamond_name_id].Desc;
    }
}

/*
 * Keeps the recharge table and wraps purchases. InitIAP must run first: it stores the table and
 * registers its keys with StoreBilling, and both GetItemList and StartCharge read that table.
 * StartCharge buys synchronously and saves a local record keyed by order id before contacting the
 * server. It then sends the receipt to the iOS or the Android endpoint.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 内购管理：按充值配置向商店SDK下单，支付成功后保存单据并提交服务器验证
/// </summary>
public class DinoRaider_IAP_Manager
{
    private static DinoRaider_IAP_Manager instance;

    private Dictionary<string, RechargeConfig> configMap = new Dictionary<string, RechargeConfig>();

    //充值界面是否待显示
    public bool needShowChargeUI = false;

    public static DinoRaider_IAP_Manager GetInstance()
    {
        if (instance == null)
        {
            instance = new DinoRaider_IAP_Manager();
        }
        return instance;
    }

    public void InitIAP(Dictionary<string, RechargeConfig> rechargeConfigMap)
    {
        configMap = rechargeConfigMap;
        StoreBilling.Init(rechargeConfigMap.Keys);
    }

    public List<ChargeVo> GetItemList()
    {
        List<ChargeVo> list = new List<ChargeVo>();
        foreach (KeyValuePair<string, RechargeConfig> kv in configMap)
        {
            ChargeVo vo = new ChargeVo();
            vo.ID = kv.Key;
            vo.Name = kv.Value.Name;
            vo.Desc = kv.Value.Desc;
            vo.Price = kv.Value.Price;
            // Diamond is the config's Ratio as text. Item order follows the dictionary's
            // enumeration order.
            vo.Diamond = kv.Value.Ratio.ToString();
            list.Add(vo);
        }
        return list;
    }

    /// <summary>
    /// 打开充值界面，model为界面模式（主界面2，商店3）
    /// </summary>
    public void ShowChangeUI(int model)
    {
        needShowChargeUI = true;
        UI_2DManagerCs.SP.ShowUIByName2(ChargeUI.NAME, true, model, true);
    }

    /// <summary>
    /// 下单；未支付时抛出异常，由调用方提示并关闭遮罩
    /// </summary>
    public void StartCharge(string goodsID)
    {
        // An unknown goodsID throws KeyNotFoundException before any purchase is attempted.
        RechargeConfig config = configMap[goodsID];
        StoreBilling.Purchase p = StoreBilling.Buy(goodsID);
        if (!p.Paid)
        {
            throw new ChargeNotPaidException(goodsID);
        }
        UserVo user = CacheManager.SP.userVo;
        // The record is written before either request is sent. areaId must be numeric, because
        // Convert.ToInt32 parses it on both platforms.
        string areaId = GameAppCs.SP.myServer.code;
        //单据：[0]ucode [1]时间 [2]金额 [3]区 [4]商品ID [5]token [6]包名 [7]订单号
        LocalDataManager.SaveRechargeRecord(p.OrderId, new string[] { user.ucode, DateTime.Now.ToString("yyyyMMddHHmmss"), config.Price, areaId, goodsID, p.Token, p.PackageName, p.OrderId });
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Both platforms send the order id and the goods id joined by a comma, but that value
            // sits at a different argument position in the two calls.
            HttpSendManager.SP.SendIOSShoping(config.Price, Convert.ToInt32(areaId), config.Name, goodsID, p.Token, p.OrderId + "," + goodsID);
        }
        else
        {
            HttpSendManager.SP.SendAndroidShoping(p.OrderId + "," + goodsID, config.Price, Convert.ToInt32(areaId), goodsID, p.Token, p.PackageName, p.OrderId);
        }
    }

    /// <summary>
    /// 商店未完成支付
    /// </summary>
    public class ChargeNotPaidException : Exception
    {
        public readonly string GoodsID;

        public ChargeNotPaidException(string goodsID)
        {
            GoodsID = goodsID;
        }

        public override string Message
        {
            // Looked up each time Message is read, so it uses the localization active at that
            // moment.
            get { return CacheManager.languageConfigMap[GameAppCs.SP.GetLocalizeStr() + "15135"].Desc; }
        }
    }
}

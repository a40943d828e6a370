using System.Collections.Generic;
using Xunit;

public class StoreTests
{
    [Fact]
    public void Unpaid_store_answer_leaves_the_purchase_undelivered()
    {
        foreach (string id in LocalDataManager.GetAllRechargeRecord())
        {
            LocalDataManager.DeleteRechargeRecord(id);
        }
        Dictionary<string, RechargeConfig> map = new Dictionary<string, RechargeConfig>();
        map["1"] = new RechargeConfig { Id = "1", Name = "15001", Price = "0.99", Ratio = 60 };
        DinoRaider_IAP_Manager iap = DinoRaider_IAP_Manager.GetInstance();
        iap.InitIAP(map);
        int diamond = CacheManager.SP.userVo.Diamond;

        Assert.Throws<DinoRaider_IAP_Manager.ChargeNotPaidException>(() => iap.StartCharge("1"));

        Assert.Empty(LocalDataManager.GetAllRechargeRecord());
        Assert.Equal(diamond, CacheManager.SP.userVo.Diamond);
        Assert.Equal("60", iap.GetItemList()[0].Diamond);
    }
}

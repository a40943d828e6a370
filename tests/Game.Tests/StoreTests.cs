/*
 * Checks the paid recharge path. PayNextForTest makes the next store purchase succeed for product
 * "1", so tapping the first charge item must post one android_order with that product, its amount,
 * record id and package name, and keep the order's receipt in LocalDataManager.
 */
using System.Linq;
using Xunit;

public class StoreTests
{
    [Fact] public void Paid_store_answer_sends_the_purchase_order() { StartRun.Fresh(typeof(StoreTests), nameof(Paid)); }
    static void Paid()
    {
        using (var run = new StartRun(PackageTests.SeedRex))
        {
            PackageTests.EnterWorld(run);
            // Set before the click, since the store is asked when the item is bought.
            StoreBilling.PayNextForTest("1");
            run.Click("MainUI(Clone)/plusButton");
            Assert.True(run.Until(() => run.Shown("ChargeUI(Clone)")));
            run.Click("ChargeUI(Clone)/grid_tiem/item_0000/btn_buy");
            // the store answers paid: the receipt is kept and its order posted to the pay server
            Assert.True(run.Until(() => run.Sent("android_order") == 1));
            var order = run.Server.RequestsNamed("android_order").Single().Json;
            Assert.Equal("1", (string)order["productId"]);
            Assert.Equal("0.99", (string)order["amount"]);
            Assert.Equal("ORDER.1,1", (string)order["recordID"]);
            Assert.Equal("local.package", (string)order["packageName"]);
            Assert.Equal(new[] { "ORDER.1" }, LocalDataManager.GetAllRechargeRecord());
        }
    }
}

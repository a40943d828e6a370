using UnityEngine;
using Xunit;

public class UIFrameworkTests
{
    [Fact]
    public void LocalData_saved_account_is_read_back_newest_first()
    {
        PlayerPrefs.DeleteKey("LocalData");
        LocalData data = new LocalData();
        data.PutUcodeAndPsd("100", "100", "0");
        data.PutUcodeAndPsd("200", "ABC", "1");
        data.SaveLocalData();

        string[] newest = new LocalData().GetNewestUcodeAndPsd();
        Assert.Equal(new[] { "200", "ABC", "1" }, newest);
    }

    [Fact]
    public void LocalDataManager_record_is_listed_until_deleted()
    {
        LocalDataManager.SaveRechargeRecord("r1", new[] { "u1", "t", "4.99", "3", "gem1", "tok", "pkg", "GPA.1" });
        Assert.Contains("r1", LocalDataManager.GetAllRechargeRecord());
        Assert.Equal("gem1", LocalDataManager.GetRechargeRecord("r1")[4]);

        LocalDataManager.DeleteRechargeRecord("r1");
        Assert.DoesNotContain("r1", LocalDataManager.GetAllRechargeRecord());
        Assert.Null(LocalDataManager.GetRechargeRecord("r1"));
    }
}

/*
 * Checks three client pieces outside a game run: the saved account list LocalData keeps in
 * PlayerPrefs, the recharge records LocalDataManager keeps by key, and how UI_2DManagerCs parses
 * the depend_ui XML into uidependMap.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class UIFrameworkTests
{
    [Fact]
    public void LocalData_saved_account_is_read_back_newest_first()
    {
        // The key is deleted first so accounts saved by earlier runs cannot change which one is
        // newest.
        PlayerPrefs.DeleteKey("LocalData");
        LocalData data = new LocalData();
        data.PutUcodeAndPsd("100", "100", "0");
        data.PutUcodeAndPsd("200", "ABC", "1");
        data.SaveLocalData();

        // A new instance reads back what was saved; the last account put, 200, comes first.
        string[] newest = new LocalData().GetNewestUcodeAndPsd();
        Assert.Equal(new[] { "200", "ABC", "1" }, newest);
    }

    [Fact]
    public void LocalDataManager_record_is_listed_until_deleted()
    {
        LocalDataManager.SaveRechargeRecord("r1", new[] { "u1", "t", "4.99", "3", "gem1", "tok", "pkg", "GPA.1" });
        Assert.Contains("r1", LocalDataManager.GetAllRechargeRecord());
        // Index 4 of the stored record is its fifth field, "gem1".
        Assert.Equal("gem1", LocalDataManager.GetRechargeRecord("r1")[4]);

        LocalDataManager.DeleteRechargeRecord("r1");
        Assert.DoesNotContain("r1", LocalDataManager.GetAllRechargeRecord());
        // After deletion the key is absent from the list, and the lookup returns null rather than
        // an empty array.
        Assert.Null(LocalDataManager.GetRechargeRecord("r1"));
    }

    [Fact]
    public void Depend_ui_xml_is_parsed_into_DependUI_and_Source()
    {
        EngineHost.Reset();
        GameObject go = GameObject.CreatePlaceholder("UIContainer", typeof(UI_2DManagerCs));
        UI_2DManagerCs ui = go.GetComponent<UI_2DManagerCs>();
        string path = Path.Combine(Path.GetTempPath(), "depend_ui_test.xml");
        File.WriteAllText(path, "<depends><depend name=\"ShopUI\" del=\"1\" state=\"0\">"
            + "<x name=\"ShopUI\" index=\"0\" state=\"0\" type=\"2\"/>"
            + "<x name=\"UIAtlasPublicNew\" index=\"1\" state=\"0\" type=\"6\"/></depend></depends>");

        // The XML file is loaded through a file URL with type 3, the type this test gives
        // depend_ui.
        CAsset xml = new CAsset { name = "depend_ui", type = 3, www = new WWW("file://" + path) };
        ui.SaveLoadFile(xml);

        DependUI dp = ui.uidependMap["ShopUI"];
        Assert.Equal(2, dp.list.Count);
        Assert.Equal("UIAtlasPublicNew", dp.list[1].name);
        Assert.Equal(6, dp.list[1].type);
        // The x element has no del attribute, so del 1 comes from its depend element's del="1".
        Assert.Equal(1, dp.list[1].del);
        // The url is checked only for entry 0, the type 2 entry.
        Assert.Equal(LoadManager.streamingPath + "ui", dp.list[0].url);
    }
}

/*
 * Tracks the version string of each game config file and loads the configs themselves.
 * Constructing the singleton reads cversion.cwt from the persistent data path into _cversionNew.
 * StringToCversionDownload takes the server's list of changed configs, records their new versions,
 * queues their .hero files for download and then parses every other config from local .hero files.
 * VersionToJson and WriteVersion turn a CVersion back into the same name/version JSON array, and
 * WriteVersion is what saves it to disk. needUpdateConfigNames is the shared state that lets the
 * download step and the local load step skip each other's files.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class VersionManager
{
    private CVersion _cversion;
    /// <summary>
    /// Holds the live versions: filled from disk at construction, overwritten by copyVersion for
    /// downloaded configs, and written out by WriteVersion when no argument is given.
    /// </summary>
    private CVersion _cversionNew = new CVersion();
    /// <summary>
    /// Names queued for download by StringToCversionDownload; LoadLocalConfigData skips these names
    /// and empties the list when it finishes, so the list must be filled before that load runs.
    /// </summary>
    private List<string> needUpdateConfigNames;
    /// <summary>
    /// Set by GetLanguageConfig to the config name and version that match the current language.
    /// </summary>
    private string languageConfig = string.Empty;
    private string languageConfigVer = string.Empty;

    /// <summary>
    /// Instance field initializers run before this body, so _cversionNew already exists when
    /// StringToCversion writes into it.
    /// </summary>
    private VersionManager()
    {
        //读取本地的版本文件
        string cverStr = ReadVersion();
        // With no version file (for example on a first install), _cversionNew keeps the values of
        // a freshly constructed CVersion.
        if (cverStr != null)
        {
            JsonData jsonData = JsonMapper.ToObject(cverStr);
            //读取本地版本文件到内存
            StringToCversion(jsonData);
        }
        // Created after the file has been parsed; StringToCversion never touches this list, so the
        // order is harmless.
        needUpdateConfigNames = new List<string>();
    }

    /*
     * 获取版本号
     * */
    private static VersionManager manager = new VersionManager();

    /// <summary>
    /// The instance is created by a static initializer, so the constructor's file read happens the
    /// first time the VersionManager type is used, not when SP is first read.
    /// </summary>
    public static VersionManager SP
    {
        get
        {
            return manager;
        }
    }

    /// <summary>
    /// Returns the same object that StringToCversion and copyVersion write into, so callers see
    /// later updates, and any change a caller makes is what WriteVersion saves.
    /// </summary>
    public CVersion GetVersion()
    {
        return _cversionNew;
    }

    /// <summary>
    /// Language type 2 selects the Chinese config and 3 the English one; any other value leaves
    /// both fields as they were.
    /// </summary>
    private void GetLanguageConfig(CVersion ver)
    {
        switch (FontManager.SP.nowLanguageType)
        {
            case 2:
                languageConfig = "languageConfigChinese";
                languageConfigVer = ver.languageConfigChineseVer;
                break;
            case 3:
                languageConfig = "languageConfigEnglish";
                languageConfigVer = ver.languageConfigEnglishVer;
                break;
        }
    }

    /// <summary>
    /// Produces the same text that WriteVersion saves, without touching the file. Each entry pairs
    /// a file key with a CVersion property, and the keys must match the strings tested in
    /// StringToCversion and copyVersion exactly, or a saved version would not be read back.
    /// </summary>
    public string VersionToJson(CVersion ver)
    {
        StringBuilder sb = new StringBuilder();
        JsonWriter jd = new JsonWriter(sb);
        // An array of 27 {"name","version"} objects in fixed order, for example
        // [{"name":"roleConfig","version":"3"},...]; the readers match entries by name, so the
        // order itself carries no meaning.
        jd.WriteArrayStart();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("roleConfig");
        jd.WritePropertyName("version"); jd.Write(ver.roleConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        // The key text bulidConfig is kept exactly as the readers test it; changing it on only one
        // side would lose that version on the next read.
        jd.WritePropertyName("name"); jd.Write("bulidConfig");
        jd.WritePropertyName("version"); jd.Write(ver.bulidConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("productConfig");
        jd.WritePropertyName("version"); jd.Write(ver.productConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("sourceConfig");
        jd.WritePropertyName("version"); jd.Write(ver.sourceConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("energyConfig");
        jd.WritePropertyName("version"); jd.Write(ver.energyConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("mapExpandConfig");
        jd.WritePropertyName("version"); jd.Write(ver.mapExpandConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("ruleConfig");
        jd.WritePropertyName("version"); jd.Write(ver.RuleConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("tradeDragonConfig");
        jd.WritePropertyName("version"); jd.Write(ver.tradeDragonConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("wareHouseConfig");
        jd.WritePropertyName("version"); jd.Write(ver.wareHouseConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("discoverConfig");
        jd.WritePropertyName("version"); jd.Write(ver.discoverConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("identifyConfig");
        jd.WritePropertyName("version"); jd.Write(ver.identifyConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("battleDragonConfig");
        jd.WritePropertyName("version"); jd.Write(ver.battleDragonConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("professionConfig");
        jd.WritePropertyName("version"); jd.Write(ver.professionConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("skillConfig");
        jd.WritePropertyName("version"); jd.Write(ver.skillConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("guanConfig");
        jd.WritePropertyName("version"); jd.Write(ver.guanConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("equipConfig");
        jd.WritePropertyName("version"); jd.Write(ver.equipConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("equipGroupConfig");
        jd.WritePropertyName("version"); jd.Write(ver.equipGroupConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        // The file key giftConfig is stored in the rewardConfigVer property, so the key and the
        // property name differ on purpose of the mapping and must be changed together.
        jd.WritePropertyName("name"); jd.Write("giftConfig");
        jd.WritePropertyName("version"); jd.Write(ver.rewardConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("activeConfig");
        jd.WritePropertyName("version"); jd.Write(ver.activeConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("taskConfig");
        jd.WritePropertyName("version"); jd.Write(ver.taskConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        // The file key erorrConfig maps to errorConfigVer; the readers compare against this exact
        // text.
        jd.WritePropertyName("name"); jd.Write("erorrConfig");
        jd.WritePropertyName("version"); jd.Write(ver.errorConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("propConfig");
        jd.WritePropertyName("version"); jd.Write(ver.propConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("storeConfig");
        jd.WritePropertyName("version"); jd.Write(ver.storeConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("rechargeConfig");
        jd.WritePropertyName("version"); jd.Write(ver.rechargeConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        // The file key loadConfig maps to distributionSourceConfigVer; it is also the file name
        // stem, so the download path becomes loadConfig.hero.
        jd.WritePropertyName("name"); jd.Write("loadConfig");
        jd.WritePropertyName("version"); jd.Write(ver.distributionSourceConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("languageConfigChinese");
        jd.WritePropertyName("version"); jd.Write(ver.languageConfigChineseVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("languageConfigEnglish");
        jd.WritePropertyName("version"); jd.Write(ver.languageConfigEnglishVer);
        jd.WriteObjectEnd();
        jd.WriteArrayEnd();
        string r = sb.ToString();
        return r;
    }

    /*
     * 写入版本号文件
     * */

    public void WriteVersion(CVersion ver = null)
    {
        // Called without an argument, it saves the live _cversionNew.
        if (ver == null) ver = _cversionNew;
        StringBuilder sb = new StringBuilder();
        JsonWriter jd = new JsonWriter(sb);
        jd.WriteArrayStart();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("roleConfig");
        jd.WritePropertyName("version"); jd.Write(ver.roleConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("bulidConfig");
        jd.WritePropertyName("version"); jd.Write(ver.bulidConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("productConfig");
        jd.WritePropertyName("version"); jd.Write(ver.productConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("sourceConfig");
        jd.WritePropertyName("version"); jd.Write(ver.sourceConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("energyConfig");
        jd.WritePropertyName("version"); jd.Write(ver.energyConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("mapExpandConfig");
        jd.WritePropertyName("version"); jd.Write(ver.mapExpandConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("ruleConfig");
        jd.WritePropertyName("version"); jd.Write(ver.RuleConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("tradeDragonConfig");
        jd.WritePropertyName("version"); jd.Write(ver.tradeDragonConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("wareHouseConfig");
        jd.WritePropertyName("version"); jd.Write(ver.wareHouseConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("discoverConfig");
        jd.WritePropertyName("version"); jd.Write(ver.discoverConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("identifyConfig");
        jd.WritePropertyName("version"); jd.Write(ver.identifyConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("battleDragonConfig");
        jd.WritePropertyName("version"); jd.Write(ver.battleDragonConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("professionConfig");
        jd.WritePropertyName("version"); jd.Write(ver.professionConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("skillConfig");
        jd.WritePropertyName("version"); jd.Write(ver.skillConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("guanConfig");
        jd.WritePropertyName("version"); jd.Write(ver.guanConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("equipConfig");
        jd.WritePropertyName("version"); jd.Write(ver.equipConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("equipGroupConfig");
        jd.WritePropertyName("version"); jd.Write(ver.equipGroupConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("giftConfig");
        jd.WritePropertyName("version"); jd.Write(ver.rewardConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("activeConfig");
        jd.WritePropertyName("version"); jd.Write(ver.activeConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("taskConfig");
        jd.WritePropertyName("version"); jd.Write(ver.taskConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("erorrConfig");
        jd.WritePropertyName("version"); jd.Write(ver.errorConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("propConfig");
        jd.WritePropertyName("version"); jd.Write(ver.propConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("storeConfig");
        jd.WritePropertyName("version"); jd.Write(ver.storeConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("rechargeConfig");
        jd.WritePropertyName("version"); jd.Write(ver.rechargeConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("loadConfig");
        jd.WritePropertyName("version"); jd.Write(ver.distributionSourceConfigVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("languageConfigChinese");
        jd.WritePropertyName("version"); jd.Write(ver.languageConfigChineseVer);
        jd.WriteObjectEnd();
        jd.WriteObjectStart();
        jd.WritePropertyName("name"); jd.Write("languageConfigEnglish");
        jd.WritePropertyName("version"); jd.Write(ver.languageConfigEnglishVer);
        jd.WriteObjectEnd();
        jd.WriteArrayEnd();
        string r = sb.ToString();

        // Overwrites cversion.cwt in the persistent data path, which the constructor and
        // LoadLocalConfigData later read as the record of what is stored locally.
        IOWriteAndReadUtil.CreateFileOfByte(Application.persistentDataPath, "cversion.cwt", r);
    }

    /*
	 * 读取版本号文件
	 * */
    public string ReadVersion()
    {
        // A missing file returns null, which the constructor treats as "no local versions yet".
        bool f = IOWriteAndReadUtil.CheckHasFile(Application.persistentDataPath, "cversion.cwt");
        if (!f)
        {
            return null;
        }
        string v =
        IOWriteAndReadUtil.ReadFileOfByte(Application.persistentDataPath, "cversion.cwt");
        return v;
    }

    /*
     * 解析版本号数据
     * */
    public void StringToCversion(JsonData jsonData)
    {
        Debug.Log("收到版本信息" + jsonData.Count);
        if (jsonData != null)
        {
            // Entries are matched by their name field, not by their position. For example
            // {"name":"giftConfig","version":"5"} sets rewardConfigVer to "5". Names not in the
            // list are ignored, and a repeated name keeps the version that comes last.
            for (int i = 0; i < jsonData.Count; i++)
            {
                JsonData jData = jsonData[i];
                // Both fields are read with ToString, so a numeric version such as 5 in the JSON
                // is stored as the string "5".
                string name = jData["name"].ToString();
                string ver = jData["version"].ToString();
                if (name == "roleConfig") { _cversionNew.roleConfigVer = ver; continue; }
                if (name == "bulidConfig") { _cversionNew.bulidConfigVer = ver; continue; }
                if (name == "productConfig") { _cversionNew.productConfigVer = ver; continue; }
                if (name == "sourceConfig") { _cversionNew.sourceConfigVer = ver; continue; }
                if (name == "energyConfig") { _cversionNew.energyConfigVer = ver; continue; }
                if (name == "mapExpandConfig") { _cversionNew.mapExpandConfigVer = ver; continue; }
                if (name == "ruleConfig") { _cversionNew.RuleConfigVer = ver; continue; }
                if (name == "tradeDragonConfig") { _cversionNew.tradeDragonConfigVer = ver; continue; }
                if (name == "wareHouseConfig") { _cversionNew.wareHouseConfigVer = ver; continue; }
                if (name == "discoverConfig") { _cversionNew.discoverConfigVer = ver; continue; }
                if (name == "identifyConfig") { _cversionNew.identifyConfigVer = ver; continue; }
                if (name == "battleDragonConfig") { _cversionNew.battleDragonConfigVer = ver; continue; }
                if (name == "professionConfig") { _cversionNew.professionConfigVer = ver; continue; }
                if (name == "skillConfig") { _cversionNew.skillConfigVer = ver; continue; }
                if (name == "guanConfig") { _cversionNew.guanConfigVer = ver; continue; }
                if (name == "equipConfig") { _cversionNew.equipConfigVer = ver; continue; }
                if (name == "equipGroupConfig") { _cversionNew.equipGroupConfigVer = ver; continue; }
                if (name == "giftConfig") { _cversionNew.rewardConfigVer = ver; continue; }
                if (name == "activeConfig") { _cversionNew.activeConfigVer = ver; continue; }
                if (name == "taskConfig") { _cversionNew.taskConfigVer = ver; continue; }
                if (name == "erorrConfig") { _cversionNew.errorConfigVer = ver; continue; }
                if (name == "propConfig") { _cversionNew.propConfigVer = ver; continue; }
                if (name == "storeConfig") { _cversionNew.storeConfigVer = ver; continue; }
                if (name == "rechargeConfig") { _cversionNew.rechargeConfigVer = ver; continue; }
                if (name == "loadConfig") { _cversionNew.distributionSourceConfigVer = ver; continue; }
                if (name == "languageConfigChinese") { _cversionNew.languageConfigChineseVer = ver; continue; }
                if (name == "languageConfigEnglish") { _cversionNew.languageConfigEnglishVer = ver; continue; }
            }
        }
        else
        {
            _cversion = null;
        }
    }

    /// <summary>
    /// Returns how many configs were queued for download, which equals the length of the server
    /// list, or 0. The loop also updates _cversionNew in memory only; the file changes only when
    /// WriteVersion is called, and this method does not call it.
    /// </summary>
    public int StringToCversionDownload(JsonData jsonData)
    {
        // Runs before any config is parsed and whatever the server replied.
        CacheManager.SP.worldVo.LoadMapEditerInfo();
        // A reply whose text is 0 means nothing changed, so every config is loaded from disk. An
        // empty array also ends with 0 queued files and a full local load, but it sets allXMLCount
        // to 0 first.
        if (jsonData.ToString() == "0")
        {
            Debug.Log("没有更新的配置文件，加载本地的配置文件");
            LoadLocalConfigData();
            return 0;
        }
        CAsset asset = new CAsset();
        List<CAsset> assets = new List<CAsset>();
        // LoadManager is given the total before any asset is added, so its count matches the
        // number of files queued below.
        LoadManager.SP.allXMLCount = jsonData.Count;
        for (int i = 0; i < jsonData.Count; i++)
        {
            JsonData jData = jsonData[i];
            string name = jData["name"].ToString();
            string ver = jData["version"].ToString();
            // Records the server's version now, before the download finishes.
            copyVersion(name, ver);
            asset = new CAsset();
            asset.name = name;
            asset.type = 3;
            asset.ver = ver;
            // Type 3 and the .hero suffix follow the config's name. For example, skillConfig is
            // fetched from gameHttpDownePath + "skillConfig.hero".
            asset.source = GameAppCs.SP.gameHttpDownePath + name + ".hero";
            assets.Add(asset);
            needUpdateConfigNames.Add(name);
        }
        // The branch is always taken when the loop ran at least once, so InitLoad is never called
        // with an empty list.
        if (assets.Count > 0)
        {
            LoadManager.SP.InitLoad(assets, false);
        }
        //加载本地的数据表，这里为了避免解析有重复的配置文件，只是将配置文件的编号给去除
        LoadLocalConfigData();
        return assets.Count;
    }

    /// <summary>
    /// Parses every config listed in the local version file except those queued for download. The
    /// names come from cversion.cwt, which still holds the old list because
    /// StringToCversionDownload does not rewrite it; each config's data is read from
    /// &lt;name&gt;.hero in the same folder.
    /// </summary>
    private void LoadLocalConfigData()
    {
        // With no version file nothing is parsed locally, but the pending list is still cleared
        // below.
        if (IOWriteAndReadUtil.CheckHasFile(Application.persistentDataPath, "cversion.cwt"))
        {
            string cverStr = IOWriteAndReadUtil.ReadFileOfByte(Application.persistentDataPath, "cversion.cwt");
            JsonData jsonData = JsonMapper.ToObject<JsonData>(cverStr);
            // A file that does not hold an array is ignored.
            if (jsonData.IsArray)
            {
                for (int i = 0; i < jsonData.Count; i++)
                {
                    string configName = jsonData[i]["name"].ToString();
                    // A config being downloaded is skipped here so that it is not also parsed from
                    // its old local copy.
                    if (!needUpdateConfigNames.Contains(configName))
                    {
                        // Uses a substring test, so both language files enter this branch. With
                        // type 3, languageConfigChinese is skipped and languageConfigEnglish is
                        // loaded; with a type other than 2 or 3 the switch has no match and both
                        // are loaded.
                        if (configName.Contains("languageConfig"))
                        {
                            switch (FontManager.SP.nowLanguageType)
                            {
                                case 2:
                                    if (configName != "languageConfigChinese")
                                    {
                                        Debug.Log("解析的非本地中文语言配置文件");
                                        // Inside a switch, continue applies to the enclosing for
                                        // loop, so it moves straight on to the next config.
                                        continue;
                                    }
                                    break;
                                case 3:
                                    if (configName != "languageConfigEnglish")
                                    {
                                        Debug.Log("解析的非本地英文语言配置文件");
                                        continue;
                                    }
                                    break;
                            }
                        }
                        // The file name is built from the config name, for example
                        // taskConfig.hero, in the same persistent folder as cversion.cwt.
                        string cverXML = IOWriteAndReadUtil.ReadFileOfByte(Application.persistentDataPath, configName + ".hero");
                        XMLUtil.ReadXml(MSG_Type.XML, configName, cverXML);
                    }
                }
            }
        }
        // Emptying the list here means the next call of StringToCversionDownload starts with no
        // leftover skipped names.
        needUpdateConfigNames.Clear();
    }

    /// <summary>
    /// Uses the same name-to-property mapping as StringToCversion, including giftConfig to
    /// rewardConfigVer and loadConfig to distributionSourceConfigVer. The else-if chain stops at
    /// the first match, and an unknown name changes nothing, though StringToCversionDownload still
    /// queues that file.
    /// </summary>
    private void copyVersion(string name, string ver)
    {
        if (name == "roleConfig") { _cversionNew.roleConfigVer = ver; } 
        else if (name == "bulidConfig") { _cversionNew.bulidConfigVer = ver; } 
        else if (name == "productConfig") { _cversionNew.productConfigVer = ver; } 
        else if (name == "sourceConfig") { _cversionNew.sourceConfigVer = ver; } 
        else if (name == "energyConfig") { _cversionNew.energyConfigVer = ver; } 
        else if (name == "mapExpandConfig") { _cversionNew.mapExpandConfigVer = ver; } 
        else if (name == "ruleConfig") { _cversionNew.RuleConfigVer = ver; } 
        else if (name == "tradeDragonConfig") { _cversionNew.tradeDragonConfigVer = ver; } 
        else if (name == "wareHouseConfig") { _cversionNew.wareHouseConfigVer = ver; } 
        else if (name == "discoverConfig") { _cversionNew.discoverConfigVer = ver; } 
        else if (name == "identifyConfig") { _cversionNew.identifyConfigVer = ver; } 
        else if (name == "battleDragonConfig") { _cversionNew.battleDragonConfigVer = ver; } 
        else if (name == "professionConfig") { _cversionNew.professionConfigVer = ver; } 
        else if (name == "skillConfig") { _cversionNew.skillConfigVer = ver; } 
        else if (name == "guanConfig") { _cversionNew.guanConfigVer = ver; } 
        else if (name == "equipConfig") { _cversionNew.equipConfigVer = ver; } 
        else if (name == "equipGroupConfig") { _cversionNew.equipGroupConfigVer = ver; } 
        else if (name == "giftConfig") { _cversionNew.rewardConfigVer = ver; } 
        else if (name == "activeConfig") { _cversionNew.activeConfigVer = ver; } 
        else if (name == "taskConfig") { _cversionNew.taskConfigVer = ver; } 
        else if (name == "erorrConfig") { _cversionNew.errorConfigVer = ver; } 
        else if (name == "propConfig") { _cversionNew.propConfigVer = ver; } 
        else if (name == "storeConfig") { _cversionNew.storeConfigVer = ver; } 
        else if (name == "rechargeConfig") { _cversionNew.rechargeConfigVer = ver; }
        else if (name == "loadConfig") { _cversionNew.distributionSourceConfigVer = ver; }
        else if (name == "languageConfigChinese") { _cversionNew.languageConfigChineseVer = ver; }
        else if (name == "languageConfigEnglish") { _cversionNew.languageConfigEnglishVer = ver; }
    }
}

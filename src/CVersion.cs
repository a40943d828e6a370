/*
 * Declares one named string constant for each configuration key, next to a public string field for
 * each key that starts at "0.0.0". Constants and fields are paired only by naming (itemConfigName
 * with itemConfigVer, heroConfigName with heroConfigVer, and so on). Nothing in the class links a
 * constant to its field. Adding a configuration therefore means adding both a constant and a field
 * by hand. The class has no methods, so all reading and writing of the fields happens in calling
 * code.
 */
using System;

public class CVersion
{
    /// <summary>
    /// A file name with an extension, kept apart from the configuration key constants that follow.
    /// </summary>
    public const String NAME = "cversion.cwt";

    /// <summary>
    /// The string value is the key text, and it does not always match the constant's name:
    /// rewardConfig holds "giftConfig" and distributionSourceConfig holds "loadConfig". Callers
    /// should use the constant rather than rebuild the string from the member name.
    /// </summary>
    public const String itemConfigName = "itemConfig";
	public const String mapConfigName = "itemConfig";
    public const String userConfigName = "userConfig";
    public const String heroConfigName = "heroConfig";
    public const String roleConfig = "roleConfig";
    public const String bulidConfig = "bulidConfig";
    public const String productConfig = "productConfig";
    public const String energyConfig = "energyConfig";
    public const String mapExpandConfig = "mapExpandConfig";
    public const String RuleConfig = "ruleConfig";
    public const String tradeDragonConfig = "tradeDragonConfig";
    public const String wareHouseConfig = "wareHouseConfig";
    public const String sourceConfig = "sourceConfig";
    public const String discoverConfig = "discoverConfig";
    public const String identifyConfig = "identifyConfig";
    public const String battleDragonConfig = "battleDragonConfig";
    public const String professionConfig = "professionConfig";
    public const String skillConfig = "skillConfig";
    public const String equipConfig = "equipConfig";
    public const String equipGroupConfig = "equipGroupConfig";
    public const String guanConfig = "guanConfig";
    public const String rewardConfig = "giftConfig";
    public const String activeConfig = "activeConfig";
    public const String taskConfig = "taskConfig";
    public const String errorConfig = "erorrConfig";
    public const String propConfig = "propConfig";
    public const String storeConfig = "storeConfig";
    public const String rechargeConfig = "rechargeConfig";
    public const String distributionSourceConfig = "loadConfig";
    public const String languageConfigChinese = "languageConfigChinese";
    public const String languageConfigEnglish = "languageConfigEnglish";

    #region string set get...

    /// <summary>
    /// Starts as an empty string rather than null, so string operations on a freshly constructed
    /// instance need no null check.
    /// </summary>
    public String ucode = string.Empty;
    public String psd = string.Empty;

    /// <summary>
    /// Each field is public and mutable, so any code holding the instance can overwrite it. A field
    /// keeps "0.0.0" until something assigns it.
    /// </summary>
    public String itemConfigVer = "0.0.0";
	public String mapConfigVer = "0.0.0";
    public String userConfigVer = "0.0.0";
    public String heroConfigVer = "0.0.0";
    public String roleConfigVer = "0.0.0";
    public String bulidConfigVer = "0.0.0";
    public String productConfigVer = "0.0.0";
    public String energyConfigVer = "0.0.0";
    public String mapExpandConfigVer = "0.0.0";
    public String RuleConfigVer = "0.0.0";
    public String tradeDragonConfigVer = "0.0.0";
    public String wareHouseConfigVer = "0.0.0";
    public String sourceConfigVer = "0.0.0";
    public String discoverConfigVer = "0.0.0";
    public String identifyConfigVer = "0.0.0";
    public String battleDragonConfigVer = "0.0.0";
    public String professionConfigVer = "0.0.0";
    public String skillConfigVer = "0.0.0";
    public String equipConfigVer = "0.0.0";
    public String equipGroupConfigVer = "0.0.0";
    public String guanConfigVer = "0.0.0";
    public String rewardConfigVer = "0.0.0";
    public String activeConfigVer = "0.0.0";
    public String taskConfigVer = "0.0.0";
    public String errorConfigVer = "0.0.0";
    public String propConfigVer = "0.0.0";
    public String storeConfigVer = "0.0.0";
    public String rechargeConfigVer = "0.0.0";
    public String distributionSourceConfigVer = "0.0.0";
    public String languageConfigChineseVer = "0.0.0";
    public String languageConfigEnglishVer = "0.0.0";

    #endregion
}

/*
 * Parses config tables from XML text into CacheManager dictionaries by reflection. ReadXml maps a
 * table name to its target map, its key attribute and its row type. Fill rebuilds the map row by
 * row, and SetMember writes each attribute into the public member of the same name. Convert turns
 * the attribute text into that member's type, recursing for arrays, lists and colon-separated
 * sub-objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// 配置表解析: 一个根元素, 每行一个子元素, 每个字段一个属性(属性名 = 配置类成员名, 缺省 = 默认值).
/// 数组/列表用 ',' 或 '|' 分隔, 子对象(奖励项, 坐标)的各部分用 ':' 分隔.
/// </summary>
public static class XMLUtil
{
    public static void ReadXml(MSG_Type type, string tableName, string text)
    {
        // Names are matched exactly, case included; a table name that is not listed changes
        // nothing.
        switch (tableName)
        {
            case "roleConfig": Fill<int, RoleConfig, RoleConfig>(CacheManager.roleConfigMap, "Code", text); break;
            case "bulidConfig": Fill<int, BuildConfig, BuildConfig>(CacheManager.buildConfigMap, "Code", text); break;
            case "productConfig": Fill<int, ProductConfig, ProductConfig>(CacheManager.productConfigMap, "Code", text); break;
            case "sourceConfig": Fill<int, SourceConfig, SourceConfig>(CacheManager.sourceConfigMap, "Code", text); break;
            case "energyConfig": Fill<int, EnergyConfig, EnergyConfig>(CacheManager.engryConfigMap, "Code", text); break;
            case "mapExpandConfig": Fill<int, MapExpandConfig, MapExpandConfig>(CacheManager.mapexpandConfigMap, "Code", text); break;
            case "ruleConfig": Fill<int, RuleConfig, RuleConfig>(CacheManager.ruleConfigMap, "Code", text); break;
            case "tradeDragonConfig": Fill<int, TradeDragonConfig, TradeDragonConfig>(CacheManager.tradeDragonConfigMap, "Code", text); break;
            case "wareHouseConfig": Fill<int, WarehouseConfig, WarehouseConfig>(CacheManager.warehouseConfigMap, "Code", text); break;
            case "discoverConfig": Fill<int, DiscoverConfig, DiscoverConfig>(CacheManager.discoverConfigMap, "carbon_id", text); break;
            case "identifyConfig": Fill<int, IdentifyConfig, IdentifyConfig>(CacheManager.identifyConfigMap, "code", text); break;
            case "battleDragonConfig": Fill<int, BattleDragonConfig, BattleDragonConfig>(CacheManager.battleDragonConfigMap, "code", text); break;
            case "professionConfig": Fill<int, ProfessionConfig, ProfessionConfig>(CacheManager.professionConfigMap, "code", text); break;
            case "skillConfig": Fill<int, SkillConfig, SkillConfig>(CacheManager.skillConfigMap, "Code", text); break;
            case "guanConfig": Fill<int, GuanConfig, GuanConfig>(CacheManager.guanConfigMap, "code", text); break;
            case "equipConfig": Fill<int, EquipConfig, EquipConfig>(CacheManager.equipConfigMap, "code", text); break;
            case "equipGroupConfig": Fill<int, EquipGroupConfig, EquipGroupConfig>(CacheManager.equipGroupConfigMap, "code", text); break;
            case "giftConfig": Fill<int, RewardConfig, RewardConfig>(CacheManager.rewardConfigMap, "code", text); break;
            case "taskConfig": Fill<int, TaskConfig, TaskConfig>(CacheManager.taskConfigMap, "code", text); break;
            case "propConfig": Fill<int, PropConfig, PropConfig>(CacheManager.propConfigMap, "Code", text); break;
            case "storeConfig": Fill<int, GoodsConfig, GoodsConfig>(CacheManager.goodsConfigMap, "id", text); break;
            // The only string-keyed table besides the language tables, so its Id member must be a
            // string.
            case "rechargeConfig": Fill<string, RechargeConfig, RechargeConfig>(CacheManager.rechargeConfigMap, "Id", text); break;
            case "loadConfig": Fill<int, DistributionSourceConfig, DistributionSourceConfig>(CacheManager.distributionSourceConfigMap, "Id", text); break;
            // Both language tables fill the same map, and Fill clears it first, so the table
            // loaded last replaces the other. Rows are built as LanguageConfigVo and stored as
            // LanguageConfig.
            case "languageConfigChinese":
            case "languageConfigEnglish":
                Fill<string, LanguageConfig, LanguageConfigVo>(CacheManager.languageConfigMap, "Code", text); break;
            // activeConfig, erorrConfig: 客户端没有对应的表
        }
    }

    /// <summary>整表替换: 先清空, 再按键字段逐行放入</summary>
    static void Fill<K, V, T>(Dictionary<K, V> map, string keyName, string text) where T : V, new()
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(text);
        // Clear comes after LoadXml, so malformed XML throws and leaves the old table intact. An
        // error in a later row leaves the map partly filled.
        map.Clear();
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            // Text, comment and whitespace nodes between rows are skipped.
            if (node.NodeType != XmlNodeType.Element)
            {
                continue;
            }
            T row = new T();
            object key = null;
            foreach (XmlAttribute attr in node.Attributes)
            {
                // Every attribute is applied. Attributes that match no public member are ignored
                // and return null.
                object value = SetMember(row, attr.Name, attr.Value);
                // The key is the converted value, so its boxed type must be exactly K: an int
                // member for int maps, a string member for string maps.
                if (attr.Name == keyName)
                {
                    key = value;
                }
            }
            // A later row with the same key overwrites the earlier one. A row without the key
            // attribute leaves key null, and the cast or the indexer throws.
            map[(K)key] = row;
        }
    }

    static object SetMember(object target, string name, string text)
    {
        Type type = target.GetType();
        // GetField with one argument finds only public members and matches the name
        // case-sensitively. A field wins over a property of the same name.
        FieldInfo field = type.GetField(name);
        if (field != null)
        {
            object value = Convert(text, field.FieldType);
            field.SetValue(target, value);
            return value;
        }
        PropertyInfo prop = type.GetProperty(name);
        // Read-only properties are skipped, just like unknown names.
        if (prop != null && prop.CanWrite)
        {
            object value = Convert(text, prop.PropertyType);
            prop.SetValue(target, value, null);
            return value;
        }
        return null;
    }

    static object Convert(string text, Type type)
    {
        CultureInfo ci = CultureInfo.InvariantCulture;
        // Strings are returned as written, spaces included; every other type is trimmed first.
        if (type == typeof(string))
        {
            return text;
        }
        text = text.Trim();
        if (text.Length == 0)
        {
            // An empty or blank value gives the type's default: 0 for numbers, false,
            // Vector2.zero, or null for arrays and lists.
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
        // The invariant culture makes '.' the decimal point everywhere; a value such as "1.5" for
        // an int member throws FormatException.
        if (type == typeof(int)) return int.Parse(text, ci);
        if (type == typeof(long)) return long.Parse(text, ci);
        if (type == typeof(float)) return float.Parse(text, ci);
        if (type == typeof(double)) return double.Parse(text, ci);
        // "1" or any casing of "true" gives true; everything else, "0" and "yes" included, gives
        // false.
        if (type == typeof(bool)) return text == "1" || text.ToLower() == "true";
        if (type == typeof(DateTime)) return DateTime.Parse(text, ci);
        if (type == typeof(Vector2))
        {
            // Example: "3.5:2" gives (3.5, 2). Text without ':' throws IndexOutOfRangeException.
            string[] xy = text.Split(':');
            return new Vector2(float.Parse(xy[0], ci), float.Parse(xy[1], ci));
        }
        // Example: "1,2|3" gives three parts, since ',' and '|' are interchangeable. ':' is left
        // for sub-objects inside each part.
        string[] parts = text.Split(new char[] { ',', '|' });
        if (type == typeof(ArrayList))
        {
            // The items stay trimmed strings; ArrayList is the only collection that skips per-item
            // conversion.
            return new ArrayList(parts.Select(p => p.Trim()).ToArray());
        }
        if (type.IsArray)
        {
            Type elem = type.GetElementType();
            Array arr = Array.CreateInstance(elem, parts.Length);
            for (int i = 0; i < parts.Length; i++)
            {
                // Each part is converted recursively and trimmed there, so for int[] the text "5,
                // ,7" gives {5, 0, 7}.
                arr.SetValue(Convert(parts[i], elem), i);
            }
            return arr;
        }
        // Only List<T> itself is recognised; other generic collections fall through to the
        // sub-object branch.
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            Type elem = type.GetGenericArguments()[0];
            IList list = (IList)Activator.CreateInstance(type);
            foreach (string p in parts)
            {
                list.Add(Convert(p, elem));
            }
            return list;
        }
        // 子对象: "a:b:c" 按成员声明顺序赋值, 如 RewardItem "id:num"
        object obj = Activator.CreateInstance(type);
        // Only public fields take part, not properties. MetadataToken order is used because
        // GetFields promises no order of its own.
        FieldInfo[] fields = type.GetFields().OrderBy(f => f.MetadataToken).ToArray();
        string[] values = text.Split(':');
        // Surplus values are dropped and missing ones keep their defaults. For a type whose first
        // two public fields are int, "101:5" sets them to 101 and 5. As array elements,
        // "101:5,102:3" gives two such objects.
        for (int i = 0; i < values.Length && i < fields.Length; i++)
        {
            fields[i].SetValue(obj, Convert(values[i], fields[i].FieldType));
        }
        return obj;
    }
}

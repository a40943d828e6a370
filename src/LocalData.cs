/*
 * Keeps the saved login records as string triples, loaded lazily from one PlayerPrefs key that
 * holds a JSON array of arrays. Every record accessor calls Load first, and Load reads storage
 * only once. PutUcodeAndPsd changes memory only, so SaveLocalData must be called to keep the
 * change. rNameList is filled separately from a server reply by Clone.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 本地保存的账号（游客或注册账号），保存在PlayerPrefs
/// </summary>
public class LocalData
{
    private const string KEY = "LocalData";

    /// <summary>
    /// 每条为 {ucode, psd, flag}，flag "0"游客 "1"注册账号；最新的在最后
    /// </summary>
    private List<string[]> records;
    /// <summary>
    /// 服务器给的角色名列表（创建角色时使用）
    /// </summary>
    public List<string> rNameList = new List<string>();
    /// <summary>
    /// 当前账号是否已绑定
    /// </summary>
    public bool hasBindUcode;

    /// <summary>
    /// 从rNameList回包填充
    /// </summary>
    public static void Clone(JsonData jsonData, LocalData data)
    {
        // The list is cleared first, so a null or non-array reply leaves it empty.
        data.rNameList.Clear();
        if (jsonData != null && jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                data.rNameList.Add(jsonData[i].ToString());
            }
        }
    }

    private void Load()
    {
        // After the first load, changes made to storage elsewhere are not read again.
        if (records != null)
        {
            return;
        }
        records = new List<string[]>();
        string text = PlayerPrefs.GetString(KEY, string.Empty);
        if (text == string.Empty)
        {
            return;
        }
        JsonData js = JsonMapper.ToObject(text);
        for (int i = 0; i < js.Count; i++)
        {
            // Each stored element must have at least three entries.
            records.Add(new string[] { js[i][0].ToString(), js[i][1].ToString(), js[i][2].ToString() });
        }
        // The bind state follows the flag of the newest record.
        hasBindUcode = records.Count > 0 && records[records.Count - 1][2] == "1";
    }

    /// <summary>
    /// 记录账号，同一账号只保留最新一条
    /// </summary>
    public void PutUcodeAndPsd(string ucode, string psd, string flag)
    {
        Load();
        // Removing the old entry and appending moves that account to the end as the newest:
        // records A, B followed by Put A give B, A.
        records.RemoveAll(r => r[0] == ucode);
        records.Add(new string[] { ucode, psd, flag });
        hasBindUcode = flag == "1";
    }

    /// <summary>
    /// 最新的 {ucode, psd, flag}，没有则为null
    /// </summary>
    public string[] GetNewestUcodeAndPsd()
    {
        Load();
        if (records.Count == 0)
        {
            return null;
        }
        return records[records.Count - 1];
    }

    public void SaveLocalData()
    {
        Load();
        JsonData js = new JsonData();
        // The type is set explicitly so the value is written as an array even when there are no
        // records.
        js.SetJsonType(JsonType.Array);
        foreach (string[] r in records)
        {
            JsonData item = new JsonData();
            item.Add(r[0]);
            item.Add(r[1]);
            item.Add(r[2]);
            js.Add(item);
        }
        PlayerPrefs.SetString(KEY, js.ToJson());
    }
}

/*
 * Stores pending recharge records in PlayerPrefs. One key holds the comma-joined list of record
 * ids, and each record sits under its own key as fields joined with '|'. Saving adds the id only
 * once and overwrites the record; deleting removes both the id and the record.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 本地保存的未验证充值单据（PlayerPrefs）
/// 单据字段：[0]ucode [1]时间 [2]金额 [3]区 [4]商品ID [5]token [6]包名 [7]订单号
/// </summary>
public static class LocalDataManager
{
    private const string IDS_KEY = "RechargeRecords";
    private const string RECORD_KEY = "RechargeRecord_";

    /// <summary>
    /// 所有单据ID
    /// </summary>
    public static string[] GetAllRechargeRecord()
    {
        string ids = PlayerPrefs.GetString(IDS_KEY, string.Empty);
        if (ids == string.Empty)
        {
            // Empty storage gives an empty array, not an array holding one empty id.
            return new string[0];
        }
        return ids.Split(',');
    }

    public static string[] GetRechargeRecord(string id)
    {
        // Returns null when no record is stored for this id; otherwise it returns the fields in
        // the order they were saved.
        if (!PlayerPrefs.HasKey(RECORD_KEY + id))
        {
            return null;
        }
        return PlayerPrefs.GetString(RECORD_KEY + id).Split('|');
    }

    /// <summary>
    /// 支付成功后保存单据，服务器验证后删除
    /// </summary>
    public static void SaveRechargeRecord(string id, string[] record)
    {
        List<string> ids = new List<string>(GetAllRechargeRecord());
        if (!ids.Contains(id))
        {
            ids.Add(id);
        }
        PlayerPrefs.SetString(IDS_KEY, string.Join(",", ids.ToArray()));
        PlayerPrefs.SetString(RECORD_KEY + id, string.Join("|", record));
    }

    public static void DeleteRechargeRecord(string id)
    {
        List<string> ids = new List<string>(GetAllRechargeRecord());
        ids.Remove(id);
        PlayerPrefs.SetString(IDS_KEY, string.Join(",", ids.ToArray()));
        PlayerPrefs.DeleteKey(RECORD_KEY + id);
    }
}

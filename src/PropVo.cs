/*
 * Holds one inventory prop: id, code, owner, count, freshness flag and PropConfig. It is built
 * from JSON or from a PackageUsePropOutput, and both paths look up the config in
 * CacheManager.propConfigMap by code.
 */
using LitJson;
using System;
using UnityEngine;
public class PropVo
{
    public PropConfig Config { get; set; }

    public int id;
    public int code;
    public string ucode = null;
    public int num;
    public int fresh { get; set; }

    public static PropVo Clone(JsonData jsonData)
    {
        PropVo vo = new PropVo();
        vo.id = int.Parse(jsonData["propid"].ToString());
        vo.code = int.Parse(jsonData["propcode"].ToString());
        vo.ucode = jsonData["ucode"].ToString();
        vo.num = int.Parse(jsonData["count"].ToString());
        // If reading or parsing "fresh" throws, the exception is swallowed and fresh stays 0;
        // every other field is still required.
        try
        {
            vo.fresh = int.Parse(jsonData["fresh"].ToString());

        }
        catch (Exception)
        { 

        }
        vo.Config = CacheManager.propConfigMap[vo.code];
        return vo;
    }

    /// <summary>
    /// Marks the prop as fresh (1), parses both code and count from strings, and assigns it to the
    /// current user's ucode.
    /// </summary>
    public static PropVo Clone(PackageUsePropOutput outPut)
    {
        PropVo vo = new PropVo();
        vo.id = outPut.id;
        vo.code = int.Parse(outPut.code);
        vo.fresh = 1;
        vo.num = int.Parse(outPut.cout_or_time_or_quality);
        vo.ucode = CacheManager.SP.userVo.ucode;
        vo.Config = CacheManager.propConfigMap[vo.code];
        return vo;
    }

    /// <summary>
    /// 道具分类
    /// 1、图鉴材料
    /// 2、背包直接使用
    /// 3、礼包
    /// 4、消耗品
    /// </summary>
    public enum PropType
    {
        HAND_BOOK_MATERIAL = 0,
        HAND_BOOK = 1,
        GIFT_BAG = 2,
        CONSUMABLES = 3
    };
}

using UnityEngine;
using System.Collections;

/// <summary>
/// 一个加载资源（或加载任务）
/// </summary>
public class CAsset
{
    public string name;
    /// <summary>
    /// 1无 2预设 3配置/xml 4光照图 5地图文本 6图集 7字体 8音效 9贴图
    /// </summary>
    public int type;
    public string source;
    public string ver;
    public WWW www;
    public Object obj;
    /// <summary>
    /// 引用计数
    /// </summary>
    public int count = 0;
    /// <summary>
    /// 0:引用为0时可以删除
    /// </summary>
    public int del = 0;
    public bool doDelete = false;
    public bool needOpen = false;
    public bool needLoadView = false;
    /// <summary>
    /// 打开界面的模式
    /// </summary>
    public int model;
    /// <summary>
    /// 界面参数，赋给UIBaiscCs.Data
    /// </summary>
    public ArrayList contentList;
    /// <summary>
    /// 1:加载完成后交给UI_2DManagerCs
    /// </summary>
    public int fromType = 0;
    /// <summary>
    /// 来自LoadManager的顺序队列
    /// </summary>
    public bool isWhile = false;
    public bool isLoadFinished = false;
    public CGameObject2D cGameObject;

    /// <summary>
    /// 释放资源包和加载对象
    /// </summary>
    public void Clear(bool all)
    {
        ReleaseWWW(all);
        obj = null;
    }

    /// <summary>
    /// 延迟释放：只释放资源包（文本资源没有资源包）
    /// </summary>
    public void Clear2(bool all)
    {
        ReleaseWWW(all);
    }

    private void ReleaseWWW(bool all)
    {
        if (www != null)
        {
            AssetBundle bundle = www.assetBundle;
            if (bundle != null)
            {
                bundle.Unload(all);
            }
            www = null;
        }
    }
}

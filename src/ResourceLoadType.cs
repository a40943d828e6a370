/// <summary>
/// 资源加载方式
/// </summary>
public enum ResourceLoadType
{
    AssetBundle = 0,    //直接读取包内资源
    DownLoad = 1,       //按版本配置下载更新
}

/*
 * Writes downloaded bundles or images to disk and keeps the local table of downloaded bundle
 * versions. UpdateDistributionSourceConfigXml replaces any in-memory entry with the same Id. It
 * then rewrites the whole XML file from that list, so after the call the file mirrors memory.
 */
using System.IO;
using System.Text;

/// <summary>
/// 本地文件读写
/// </summary>
public static class FileManager
{
    //本地已下载资源包的版本表 (与 loadConfig 同格式)
    public const string LOCAL_DISTRIBUTION_XML = "localLoadConfig.xml";

    public static bool Exist(string path)
    {
        return File.Exists(path);
    }

    /// <summary>把下载的资源包或图片写到 dir/fileName</summary>
    public static void CreateModelFile(string dir, string fileName, byte[] bytes, int length)
    {
        Directory.CreateDirectory(dir);
        using (FileStream fs = new FileStream(Path.Combine(dir, fileName), FileMode.Create))
        {
            // FileMode.Create truncates any existing file, and only the first length bytes are
            // written, so the buffer may be larger than the data.
            fs.Write(bytes, 0, length);
        }
    }

    /// <summary>记录某个资源包新下载的版本, 并写出本地版本表</summary>
    public static void UpdateDistributionSourceConfigXml(string dir, DistributionSourceConfig dsc)
    {
        CacheManager.localDistributionSourceConfig.RemoveAll(p => p.Id == dsc.Id);
        CacheManager.localDistributionSourceConfig.Add(new DistributionSourceConfig { Id = dsc.Id, ModelName = dsc.ModelName, AndroidVersion = dsc.AndroidVersion, IOSVersion = dsc.IOSVersion });

        StringBuilder sb = new StringBuilder("<table>\n");
        foreach (DistributionSourceConfig c in CacheManager.localDistributionSourceConfig)
        {
            // Attribute values are XML-escaped, and null becomes empty, so a quote or ampersand in
            // a name cannot break the row.
            sb.AppendFormat("<row Id=\"{0}\" ModelName=\"{1}\" AndroidVersion=\"{2}\" IOSVersion=\"{3}\"/>\n",
                c.Id, Esc(c.ModelName), Esc(c.AndroidVersion), Esc(c.IOSVersion));
        }
        sb.Append("</table>\n");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, LOCAL_DISTRIBUTION_XML), sb.ToString());
    }

    static string Esc(string s)
    {
        return System.Security.SecurityElement.Escape(s ?? string.Empty);
    }
}

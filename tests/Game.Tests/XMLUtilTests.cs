/*
 * Feeds small XML tables through XMLUtil.ReadXml and checks that each row lands in a CacheManager
 * map with typed fields.
 */
using Xunit;

public class XMLUtilTests
{
    [Fact]
    public void ReadXml_FillsTheTableMap()
    {
        // Row 7 sets text, integer, float and comma-separated integer list attributes; row 8 sets
        // only Code and Name, so it shows what omitted attributes become.
        XMLUtil.ReadXml(MSG_Type.XML, "bulidConfig",
            "<table>\n<row Code=\"7\" Name=\"Base\" Type=\"7\" One_exp=\"1.5\" Resource_code=\"101,102\"/>\n<row Code=\"8\" Name=\"Farm\"/>\n</table>");

        BuildConfig b = CacheManager.buildConfigMap[7];
        Assert.Equal("Base", b.Name);
        Assert.Equal(7, b.Type);
        Assert.Equal(1.5f, b.One_exp);
        Assert.Equal(new[] { 101, 102 }, b.Resource_code);
        // 缺省的属性取默认值
        Assert.Null(CacheManager.buildConfigMap[8].Resource_code);
    }

    [Fact]
    public void ReadXml_LanguageTableIsKeyedByCodeString()
    {
        XMLUtil.ReadXml(0, "languageConfigEnglish", "<table><row Code=\"15337\" Desc=\"Gold {0}\"/></table>");

        // The lookup uses the Code attribute's text "15337" as the key.
        LanguageConfigVo row = CacheManager.languageConfigMap["15337"] as LanguageConfigVo;
        Assert.Equal("Gold {0}", row.Desc);
    }
}

/*
 * Formats an int as a short text. Values below one million get thousands separators. Larger values
 * are divided by a million, billion or trillion and shown with two decimals plus M, B or T, and
 * ".00" is dropped.
 */
using UnityEngine;
public class ConvertGoldLabel
{
    /// <summary> 1000000 </summary>
    public static int m = 1000000;

    /// <summary> 1000000000</summary>
    public static long b = m * 1000;

    /// <summary> 1000000000000 </summary>
    public static long t = b * 1000;

    /// <summary>
    /// 把传入的数字转换成带单位的字符串，百万显示为M，十亿显示为B，万亿显示为T
    /// 如果没到百万，按千分位原样显示
    /// </summary>
    public static string GetConvertedGoldStr(int gold)
    {
        string goldStr = string.Empty;
        string unit = string.Empty;
        if (gold < m)
        {
            // Negative values also land here. For example, -1500 gives "-1,500" and 0 gives "0".
            goldStr = gold.ToString("#,##0;-#,##0;0", System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (gold >= m && gold < b)
        {
            // Two decimals after rounding. For example, 2,500,000 gives "2.50M".
            goldStr = ((double)gold / (double)m).ToString("0.00");
            unit = "M";
        }
        else if (gold >= b && gold < t)
        {
            goldStr = ((double)gold / (double)b).ToString("0.00");
            unit = "B";
        }
        else
        {
            goldStr = ((double)gold / (double)t).ToString("0.00");
            unit = "T";
        }
        //去掉小数点后00的字样
        if (goldStr.Contains(".") && goldStr.Split('.')[1].StartsWith("00"))
        {
            return goldStr.Split('.')[0] + unit;
        }
        else
        {
            return goldStr + unit;
        }
    }
}

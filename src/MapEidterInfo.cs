/*
 * Parses "name=value" lines into grid width, grid height and map height. Lines that do not split
 * into exactly two parts are skipped, and unknown names are ignored. The helpers build a grid cell
 * key and turn grid coordinates into pixels.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// 世界地图编辑器数据 (map/worldEditor.txt): 每行 "名字=数值", 如 girdW=2
/// </summary>
public class MapEidterInfo
{
    //格子宽高
    public int girdW;
    public int girdH;
    //地图高度 (用于前后排序)
    public int mapH;

    public static MapEidterInfo CreateMapConfig(string text)
    {
        MapEidterInfo info = new MapEidterInfo();
        foreach (string line in text.Split('\n'))
        {
            string[] kv = line.Split('=');
            if (kv.Length != 2)
            {
                continue;
            }
            // A value that is not an integer makes int.Parse throw.
            int value = int.Parse(kv[1].Trim(), CultureInfo.InvariantCulture);
            switch (kv[0].Trim())
            {
                case "girdW": info.girdW = value; break;
                case "girdH": info.girdH = value; break;
                case "mapH": info.mapH = value; break;
            }
        }
        return info;
    }

    /// <summary>格子坐标的键</summary>
    public static int GetKeyByPoint(int x, int y)
    {
        // For example, (3, 7) gives 30007; keys stay unique while y is from 0 to 9999.
        return x * 10000 + y;
    }

    /// <summary>网格转像素坐标 (同 WorldVo.GirdToPix)</summary>
    public static Vector3 GirdToPix(float x, float y, int girdW, int girdH)
    {
        // girdW / 2 is integer division, so an odd width loses half a unit: girdW 5 with x 2 gives
        // 4, not 5.
        return new Vector3(x * (girdW / 2), (y - 1) * (girdH / 2), 0);
    }
}

/*
 * Holds a set's six bonus tiers as comma-separated strings. Each tier is parsed into a new list of
 * ints on every property read, so callers should keep the returned list rather than read the
 * property in a loop. A null or empty string gives an empty list.
 */
using System.Collections.Generic;

/// <summary>
/// 套装配置 (equipGroupConfig); data_xxx 为 "件数,属性,数值"
/// </summary>
public class EquipGroupConfig
{
    public int code;
    public string name;
    public string data_one;
    public string data_two;
    public string data_three;
    public string data_four;
    public string data_five;
    public string data_six;

    public List<int> oneArr { get { return ToList(data_one); } }
    public List<int> twoArr { get { return ToList(data_two); } }
    public List<int> threeArr { get { return ToList(data_three); } }
    public List<int> fourArr { get { return ToList(data_four); } }
    public List<int> fiveArr { get { return ToList(data_five); } }
    public List<int> sixArr { get { return ToList(data_six); } }

    static List<int> ToList(string data)
    {
        List<int> list = new List<int>();
        if (!string.IsNullOrEmpty(data))
        {
            foreach (string s in data.Split(','))
            {
                // int.Parse throws on any piece that is not a number, including the empty piece
                // left by a trailing comma such as "2,1,".
                list.Add(int.Parse(s));
            }
        }
        return list;
    }
}

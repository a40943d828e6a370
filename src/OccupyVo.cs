/*
 * Holds a territory's occupation state: the flag, the time, the occupier's unit codes, and the
 * occupier's ucode and role name. Clone reads these from keyed JSON.
 */
using System.Collections.Generic;
using LitJson;
public class OccupyVo
{
    public int isoccupy;
    public int occupysec;
    public List<int> occupydragon = new List<int>();
    public string occupyucode;
    public string occupyRoleName;

    public static OccupyVo Clone(LitJson.JsonData json)
    {
        OccupyVo vo = new OccupyVo();
        vo.isoccupy = int.Parse(json["isoccupy"].ToString());
        vo.occupysec = int.Parse(json["occupysec"].ToString());
        JsonData jsonData = json["occupydragon"];
        // occupydragon is filled only when the JSON value is an array. Any other value leaves the
        // list empty without an error.
        if (jsonData.IsArray)
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                vo.occupydragon.Add(int.Parse(jsonData[i].ToString()));
            }
        }
        vo.occupyucode = json["occupyucode"].ToString();
        // The role name comes from the key "occupyurolename".
        vo.occupyRoleName = json["occupyurolename"].ToString();
        return vo;
    }

}

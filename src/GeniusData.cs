/*
 * One shared instance, exposed through SP, carries an int and a TalentVo list.
 */
using System.Collections.Generic;

public class GeniusData
{
    public int over;
    public List<TalentVo> upchange = new List<TalentVo>();

    private static GeniusData genu = new GeniusData();
    public static GeniusData SP
    {
        get { return genu; }
    }
}

/*
 * Fills a UIGrid with war report rows taken from the warReportData singleton. On its first enable
 * it fetches the account and territory row prefabs from UI_2DManagerCs and hides their own UIs. On
 * every enable it destroys the old rows and builds new ones. Which lists are built depends on the
 * reportF_A and reportF_B flags. Each row is named by its age so rows of both kinds share one
 * ordering, and then gets a background by its position in creation order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
/// <summary>
/// Recordmesssage 记录界面，控制 Recorbacis和TerrRecorBacis的打开和关闭
/// </summary>
public class reportMessage : MonoBehaviour {
    /// <summary>
    /// zhanghaoRecord的Prefab
    /// </summary>
    public record report;
    /// <summary>
    /// Territory记录的Prefab
    /// </summary>
    public TerrRecord Terri;
    public UIGrid gridCompe;
    /// <summary>
    /// Single reference time for one Generate pass, so every row's age is measured against the same
    /// moment.
    /// </summary>
    DateTime cacheDateTime;
    /// <summary>
    /// Rows created by GenA and GenB, in creation order; delet destroys them and clears the list.
    /// </summary>
    List<RecordBacis> lis = new List<RecordBacis>();
    /// <summary>
    /// Guard for the one-time prefab lookup in Ini.
    /// </summary>
    int a = 0;
    public static string NAME = "reportMessage";
    void OnEnable()
    {
        Ini();
	}
    /// <summary>
    /// 初始化
    /// </summary>
    void Ini()
    {
        if (a == 0)
        {
            // The row prefabs come from UI_2DManagerCs.uiMap, and their own UIs are hidden; this
            // runs only on the first enable.
            report = (UI_2DManagerCs.SP.uiMap["record"].obj as GameObject).GetComponent<record>();
            Terri = (UI_2DManagerCs.SP.uiMap["TerrRecord"].obj as GameObject).GetComponent<TerrRecord>();
            GameAppCs.SP.Ui2dManager.HidenUIByName2(record.NAME);
            GameAppCs.SP.Ui2dManager.HidenUIByName2(TerrRecord.NAME);
            a = 1;
        }
        // delet(1) removes the old rows but keeps reportF_A and reportF_B, so the rebuild below
        // still sees the flags.
        delet(1);
        StartIni();
    }

	void Start () {
	
	}
    public void StartIni()
    {
        Generate();
        setBack();
    }
    /// <summary>
    /// 生成record
    /// </summary>
    void Generate()
    {
        cacheDateTime = System.DateTime.Now;
        // When both lists are ready the rows alternate, with the longer list leading. Example: 3
        // reports and 1 Terrs entry give A0, B0_1, A1, A2. Any flag pair other than the three
        // handled here builds nothing.
        if (warReportData.SP.reportF_A == "ok"&& warReportData.SP.reportF_B == "ok")
        {
            int x = warReportData.SP.reports.Count;
            int y = warReportData.SP.Terrs.Count;
            if (x >= y)
            {
                for (int i = 0; i < warReportData.SP.reports.Count; i++)
                {
                    GenA(i.ToString(), warReportData.SP.reports[i]);
                    if (i < warReportData.SP.Terrs.Count)
                    {
                        GenB(i.ToString() + "_1", warReportData.SP.Terrs[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < warReportData.SP.Terrs.Count; i++)
                {
                    GenB(i.ToString(), warReportData.SP.Terrs[i]);
                    if (i < warReportData.SP.reports.Count)
                    {
                        GenA(i.ToString() + "_1", warReportData.SP.reports[i]);
                    }
                }
            }
        }
        else if (warReportData.SP.reportF_A == "ok" && warReportData.SP.reportF_B == "none")
        {
            GenA_A(0);
        }
        else if (warReportData.SP.reportF_A == "none" && warReportData.SP.reportF_B == "ok")
        {
            GenB_B(0);
        }
    }
    /// <summary>
    /// Account记录prefab
    /// </summary>
    /// <param name="i"></param>
    /// <param name="data"></param>
    void GenA(String i, EnemyVo data)
    {
        record go = Instantiate(report, gridCompe.transform.position, gridCompe.transform.rotation) as record;
        go.gameObject.SetActive(true);
        // The name is the entry's age in ticks, zero-padded to 15 digits, so names of equal width
        // sort by age. Example: an entry one hour old gives 36,000,000,000 ticks and the name
        // 000036000000000report.
        go.name = (cacheDateTime - Convert.ToDateTime(data.date)).Ticks.ToString().PadLeft(15, '0') + "report";
        // The row is parented under the grid and given its scale; repositionNow asks the UIGrid to
        // lay out its children again.
        go.transform.parent = gridCompe.transform;
        go.transform.localScale = gridCompe.transform.localScale;
        go.Data = data;
        go.StartIni();
        gridCompe.repositionNow = true;
        lis.Add(go);
    }
    /// <summary>
    /// Territory记录prefab
    /// </summary>
    /// <param name="i"></param>
    /// <param name="data"></param>
    void GenB(String i, TerrMessVo data)
    {
        TerrRecord go = Instantiate(Terri, gridCompe.transform.position, gridCompe.transform.rotation) as TerrRecord;
        go.gameObject.SetActive(true);
        // Same naming scheme as GenA, so account and territory rows sort together by age.
        go.name = (cacheDateTime - Convert.ToDateTime(data.date)).Ticks.ToString().PadLeft(15, '0') + "report";
        go.transform.parent = gridCompe.transform;
        go.transform.localScale = gridCompe.transform.localScale;
        go.Data = data;
        go.StartIni();
        gridCompe.repositionNow = true;
        lis.Add(go);
    }
    /// <summary>
    /// Account记录调整
    /// </summary>
    /// <param name="index"></param>
    void GenA_A(int index)
    {
        // Builds every report from index onward; Generate calls it with 0.
        for (int i = index; i < warReportData.SP.reports.Count; i++)
        {
            GenA(i.ToString(), warReportData.SP.reports[i]);
        }
    }
    /// <summary>
    /// Territory记录调整
    /// </summary>
    /// <param name="index"></param>
    void GenB_B(int index)
    {
        for (int i = index; i < warReportData.SP.Terrs.Count; i++)
        {
            GenB(i.ToString(), warReportData.SP.Terrs[i]);
        }
    }
    /// <summary>
    /// 设置记录背景
    /// </summary>
    void setBack()
    {
        if (lis.Count > 0)
        {
            for (int i = 0; i < lis.Count; i++)
            {
                // Each row gets its index in lis, so its background follows creation order, not
                // its name.
                lis[i].setBack(i);
            }
        }
    }
    /// <summary>
    /// 清除记录
    /// </summary>
    /// <param name="k">0:为全部清除，1：只清除LIS里的物体</param>
    public void delet(int k = 0)
    {
        // k == 0 also resets both flags to "none", so Generate builds nothing until they are set
        // to "ok" again; any other k keeps the flags.
        if (k == 0)
        {
            if (lis.Count > 0)
            {
                for (int i = 0; i < lis.Count; i++)
                {
                    Destroy(lis[i].gameObject);
                }
                lis.Clear();
            }
            warReportData.SP.reportF_A = "none";
            warReportData.SP.reportF_B = "none";
        }
        else
        {
            if (lis.Count > 0)
            {
                for (int i = 0; i < lis.Count; i++)
                {
                    Destroy(lis[i].gameObject);
                }
                lis.Clear();
            }
        }
    }
}

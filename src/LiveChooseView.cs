/*
 * Lists SurviveManager.backDraglist as items that can be toggled on and off, each named by its
 * battledragonid, and keeps the chosen ids in selected. OK opens a confirmation popup, and
 * Recall_Up_Delete then sends the chosen ids as one comma-separated string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 生存挑战选龙页：从可用恐龙中勾选，确认后加入挑战队伍
/// </summary>
public class LiveChooseView : MonoBehaviour
{
    public UIGrid grid;
    //条目模板：子物体"Label"名字，"Select"勾选标记
    public GameObject itemOrg;
    public GameObject okBtn;

    private List<GameObject> items = new List<GameObject>();
    /// <summary>
    /// Ids are kept in click order, and Refresh clears them along with the items.
    /// </summary>
    private List<int> selected = new List<int>();

    void Start()
    {
        UIEventListener.Get(okBtn).onClick = OnOk;
    }

    public void Refresh()
    {
        for (int i = 0; i < items.Count; i++)
        {
            Destroy(items[i]);
        }
        items.Clear();
        selected.Clear();
        foreach (SurviveDragVo vo in SurviveManager.SP.backDraglist)
        {
            GameObject obj = NGUITools.AddChild(grid.gameObject, itemOrg);
            // The item name carries the id so that OnItem can read it back with int.Parse.
            obj.name = vo.battledragonid.ToString();
            obj.transform.Find("Label").GetComponent<UILabel>().text = CacheManager.battleDragonConfigMap[vo.battledragoncode].dragon_name + " " + vo.strategy;
            obj.transform.Find("Select").gameObject.SetActive(false);
            obj.SetActive(true);
            UIEventListener.Get(obj).onClick = OnItem;
            items.Add(obj);
        }
        grid.Reposition();
    }

    private void OnItem(GameObject obj)
    {
        int id = int.Parse(obj.name);
        if (selected.Contains(id))
        {
            selected.Remove(id);
        }
        else
        {
            selected.Add(id);
        }
        // The mark is set from the list after toggling, which keeps the two in step.
        obj.transform.Find("Select").gameObject.SetActive(selected.Contains(id));
    }

    private void OnOk(GameObject obj)
    {
        // With nothing selected, no popup opens.
        if (selected.Count == 0)
        {
            return;
        }
        ArrayList ar = new ArrayList();
        ar.Add("d");
        ar.Add(null);
        ar.Add(null);
        // The message is the OK label plus the count, so three selected dragons give the label
        // followed by " x3".
        ar.Add(okBtn.GetComponentInChildren<UILabel>().text + " x" + selected.Count);
        ar.Add("OK");
        ar.Add("Cancel");
        ar.Add("AddsurviveDragon");
        GameAppCs.SP.Ui2dManager.ShowUIByName2(popForForma.NAME, true, 7, true, ar);
    }

    /// <summary>
    /// 确认后提交选中的恐龙
    /// </summary>
    public void Recall_Up_Delete()
    {
        string[] ids = new string[selected.Count];
        for (int i = 0; i < selected.Count; i++)
        {
            ids[i] = selected[i].ToString();
        }
        // For example, ids 12 and 40 become "12,40".
        HttpSendManager.SP.SendaddSurviveDragons(string.Join(",", ids));
    }
}

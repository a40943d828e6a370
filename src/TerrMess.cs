/*
 * Switches the territory page among three panels by activating exactly one of them. StartIni picks
 * the captured page or the search page from the cached user data. The search button constructs a
 * TargetPro.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战争中心的领地页：0 寻找目标，1 目标列表（sceneTwo），2 被占领（sceneThree）
/// </summary>
public class TerrMess : MonoBehaviour
{
    public GameObject sceneOne;
    public sceneTwo sceneTwo;
    public sceneThree sceneThree;
    //寻找可占领目标
    public GameObject searchBtn;

    /// <summary>
    /// Filled by the first SetAct in the order sceneOne, sceneTwo, sceneThree, so the list indexes
    /// are the page numbers 0, 1 and 2.
    /// </summary>
    private List<GameObject> views = new List<GameObject>();

    /// <summary>
    /// 被占领时显示被占领页，否则显示寻找页
    /// </summary>
    public void StartIni()
    {
        string bully = CacheManager.SP.userVo.bullyucode;
        // A bullyucode of null or "none" gives page 0; any other value gives page 2.
        SetAct(bully != null && bully != "none" ? 2 : 0);
    }

    public void SetAct(int index)
    {
        // Only the first call builds the list and binds the button; later calls just toggle
        // visibility.
        if (views.Count == 0)
        {
            views.Add(sceneOne);
            views.Add(sceneTwo.gameObject);
            views.Add(sceneThree.gameObject);
            UIEventListener.Get(searchBtn).onClick = OnClik;
        }
        for (int i = 0; i < views.Count; i++)
        {
            // An index outside 0..2 hides every panel.
            views[i].SetActive(i == index);
        }
    }

    private void OnClik(GameObject obj)
    {
        new TargetPro();
    }
}

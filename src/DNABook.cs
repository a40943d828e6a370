/*
 * Hosts the DNA lab's four views, switched by tab index. tabs and views must be in the same order,
 * since the clicked tab's position picks the view. The hatch sub-view is hidden on every switch.
 * Opening always shows view 1, and closing returns to the world.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DNA实验室：收集、孵化、转换、提取四个页签
/// </summary>
public class DNABook : UIBaiscCs
{
    public static string NAME = "DNABook";

    public GameObject close;
    public DnaCollectCs DnaCollectCs;
    public DnaDinosCs DnaDinosCs;
    public DnaDinosSubCs DnaDinosSubCs;
    public DnaTransformCs DnaTransformCs;
    public DinoExtract dinoextract;
    //页签按钮：收集、孵化、转换、提取
    public List<GameObject> tabs = new List<GameObject>();

    private List<GameObject> views = new List<GameObject>();

    void Awake()
    {
        // The order here defines each index: 0 collect, 1 hatch, 2 transform, 3 extract. The
        // sub-view is not in this list.
        views.Add(DnaCollectCs.gameObject);
        views.Add(DnaDinosCs.gameObject);
        views.Add(DnaTransformCs.gameObject);
        views.Add(dinoextract.gameObject);
    }

    void Start()
    {
        UIEventListener.Get(close).onClick = OnClik;
        for (int i = 0; i < tabs.Count; i++)
        {
            UIEventListener.Get(tabs[i]).onClick = OnClik;
        }
    }

    void OnEnable()
    {
        // For guides 14 and 15, sets clickNo to 2, places the touch area on tab 0 or tab 2, and
        // hides the mask.
        ShowView(1);
        //引导14指向收集页签，引导15指向转换页签
        if (NewbieGuideManager.Instance.isGuide && (NewbieGuideManager.Instance.newbieGuideID == 14 || NewbieGuideManager.Instance.newbieGuideID == 15))
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 2;
            NewbieGuideManager.Instance.SetTouchArea(tabs[NewbieGuideManager.Instance.newbieGuideID == 14 ? 0 : 2].transform.position, new Vector2(200, 100), NewbieGuideManager.PostionType.UIPosition, true);
            NewbieGuideManager.Instance.HideMask();
        }
    }

    private void ShowView(int index)
    {
        DnaDinosSubCs.gameObject.SetActive(false);
        for (int i = 0; i < views.Count; i++)
        {
            views[i].SetActive(i == index);
        }
    }

    private void OnClik(GameObject obj)
    {
        if (obj == close)
        {
            // During a guide, the mask is shown again and TaskManager.needOpenDirect is set before
            // returning to the world.
            if (NewbieGuideManager.Instance.isGuide)
            {
                NewbieGuideManager.Instance.ShowMask();
                TaskManager.SP.needOpenDirect = true;
            }
            GameAppCs.SP.Ui2dManager.HidenUIByName2(NAME);
            GameAppCs.SP.GotoWorld(CacheManager.SP.userVo.ucode);
            return;
        }
        // A click on anything not in tabs gives -1 and is ignored.
        int index = tabs.IndexOf(obj);
        if (index >= 0)
        {
            ShowView(index);
        }
    }
}

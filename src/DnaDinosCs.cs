/*
 * Every category button shares one click handler. A click stores the button's list index as the
 * current dinosaur category and its Label text as hitname. It then hides this page and shows the
 * DNABook's DnaDinosSubCs page. While newbie guide step 2, 9 or 13 is active, enabling this page
 * points the guide at the first category.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DNA孵化类别页：选择类别后进入该类别的恐龙列表（DnaDinosSubCs）
/// </summary>
public class DnaDinosCs : MonoBehaviour
{
    //类别按钮，下标为类别编号，子物体"Label"为类别名
    public List<GameObject> categories = new List<GameObject>();

    void Start()
    {
        for (int i = 0; i < categories.Count; i++)
        {
            UIEventListener.Get(categories[i]).onClick = OnClik;
        }
    }

    void OnEnable()
    {
        // 引导2、9、13：指向第一个类别
        int id = NewbieGuideManager.Instance.newbieGuideID;
        if (NewbieGuideManager.Instance.isGuide && (id == 2 || id == 9 || id == 13))
        {
            NewbieGuideManager.Instance.SetTouchArea(categories[0].transform.position, new Vector2(300, 300), NewbieGuideManager.PostionType.UIPosition, true);
            NewbieGuideManager.Instance.HideMask();
        }
    }

    private void OnClik(GameObject obj)
    {
        // IndexOf returns the first match, so each button must appear in the list only once or its
        // category index will be wrong.
        int index = categories.IndexOf(obj);
        CacheManager.SP.currentDinoCategory = index;
        DnaCache.SP.hitname = obj.transform.Find("Label").GetComponent<UILabel>().text;
        DNABook book = GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook;
        book.DnaDinosSubCs.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
}

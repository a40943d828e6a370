/*
 * Shows the back only for even indices, so rows 0, 2 and 4 are shaded.
 */
using UnityEngine;

/// <summary>
/// 战报条目的基类：隔行显示底色
/// </summary>
public class RecordBacis : MonoBehaviour
{
    public GameObject back;

    public void setBack(int index)
    {
        back.SetActive(index % 2 == 0);
    }
}

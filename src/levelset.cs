/*
 * Shows only the entry whose list index equals level and hides the rest, so level 0 shows
 * levels[0] and a value outside the list hides all of them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 竞技场奖励档位图标，只显示当前档位（0无档位，1..6）
/// </summary>
public class levelset : MonoBehaviour
{
    public List<GameObject> levels = new List<GameObject>();

    public void StartIni(int level)
    {
        for (int i = 0; i < levels.Count; i++)
        {
            levels[i].SetActive(i == level);
        }
    }
}

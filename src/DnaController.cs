/*
 * Awake opens the DNA book UI through UI_2DManagerCs as soon as the scene loads.
 */
using UnityEngine;

/// <summary>
/// DNA场景脚本：进入场景即打开DNA实验室
/// </summary>
public class DnaController : MonoBehaviour
{
    void Awake()
    {
        UI_2DManagerCs.SP.ShowUIByName2(DNABook.NAME, true, 5, false, null);
    }
}

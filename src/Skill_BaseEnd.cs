/*
 * Destroys its own GameObject 0.8 s after each enable. `Skill_BaseMove` attaches it to every
 * end-effect clone, so each hit effect removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能效果范例
/// </summary>
public class Skill_BaseEnd : MonoBehaviour
{
    #region  Print Message

    /// <summary>
    /// 激活脚本
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine(DisGameObj());
    }
    #endregion

    #region  Print and Coroutine Method

    /// <summary>
    /// 延迟销毁技能效果obj
    /// </summary>
    /// <returns></returns>
    IEnumerator DisGameObj()
    {
        yield return new WaitForSeconds(0.8f);
        Destroy(gameObject);
    }
    #endregion
}

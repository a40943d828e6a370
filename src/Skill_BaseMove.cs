using UnityEngine;

/// <summary>
/// 技能范例移动方法
/// </summary>
public class Skill_BaseMove : MonoBehaviour
{
    #region   Param

    /// <summary>
    /// 技能效果
    /// </summary>
    private GameObject effect;

    /// <summary>
    /// 技能目标点
    /// </summary>
    private Vector3 targetPos;
    #endregion

    #region  Print Message


    /// <summary>
    /// 移动
    /// </summary>
    /// <param name="_pos"></param>
    /// <param name="_time"></param>
    /// <param name="_effect"></param>
    public void Move(Vector3 _pos, float _time, GameObject _effect)
    {
        this.targetPos = _pos;
        this.effect = _effect;

        // iTween invokes "Over" by name on this GameObject when the move completes, so renaming
        // Over breaks the callback.
        iTween.MoveTo(gameObject, iTween.Hash("position", _pos, "time", _time, "easetype", iTween.EaseType.linear, "oncomplete", "Over"));
    }
    #endregion

    #region  Print and Coroutine Method

    /// <summary>
    /// 移动动画播放结束执行结束特效并销毁
    /// </summary>
    private void Over()
    {
        GameObject coinObj = Instantiate(effect) as GameObject;
        coinObj.transform.position = targetPos;
        // Held inactive so that Skill_BaseEnd's OnEnable, and with it the 0.8 s timer, runs only
        // at the SetActive(true) below.
        coinObj.SetActive(false);
        coinObj.AddComponent<Skill_BaseEnd>();  //挂载特效结束脚本
        coinObj.SetActive(true);

        // The projectile is removed once its impact effect is spawned.
        Destroy(gameObject);
    }
    #endregion
}

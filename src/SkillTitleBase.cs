/*
 * Base for skill close-up animations. Subclasses implement PlayIn and PlayOut and call OnPlayOver
 * when finished, which fires the single listener given to SetOnPlayOver; DoDestroy then removes
 * the object.
 */
using UnityEngine;

public abstract class SkillTitleBase : MonoBehaviour {

    public delegate void OnPlayOverEventHandler();
    protected OnPlayOverEventHandler onPlayOverEvent;
    protected string sourceName = string.Empty;
    void Awake()
    {

    }

    /// <summary>
    /// 子类进入方法
    /// </summary>
    public abstract void PlayIn();

	/// <summary>
	/// 子类退出方法
	/// </summary>
	public abstract void PlayOut();

    /// <summary>
    /// 播放完成发送消息
    /// </summary>
    protected void OnPlayOver()
    {
        if (onPlayOverEvent != null)
        {
            onPlayOverEvent();
        }
    }

    /// <summary>
    /// 设置播放监听方法
    /// </summary>
    /// <param name="overMethod"></param>
    public void SetOnPlayOver(OnPlayOverEventHandler overMethod)
    {
        // Replaces any earlier listener rather than adding to it.
        onPlayOverEvent = new OnPlayOverEventHandler(overMethod);
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void DoDestroy()
    {
		// Deactivating first hides the object at once, since Destroy takes effect only at the end
		// of the frame.
		gameObject.SetActive(false);
        GameObject.Destroy(this.gameObject);
    }

}

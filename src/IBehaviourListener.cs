/*
 * A callback contract that mirrors the MonoBehaviour lifecycle, mouse and collision messages, plus
 * an integer timer tick, for objects that receive forwarded messages.
 */
using UnityEngine;

/// <summary>
/// 接收 MonoBehaviour 消息的监听者(CListener / XBehaviour 转发)
/// </summary>
public interface IBehaviourListener
{
    void OnMonoAwake();
    void OnMonoStart();
    void OnMonoUpdate();
    void OnMonoDestroy();
    void OnTimer(int tm);
    void OnMouseOver();
    void OnMouseUpAsButton();
    void OnMouseEnter();
    void OnMouseExit();
    void OnMouseUp();
    void OnControllerColliderHit(ControllerColliderHit hit);
}

/*
 * Relays this GameObject's Unity lifecycle, mouse and CharacterController collision messages to
 * every registered IBehaviourListener, in registration order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 把 Unity 消息转发给所有监听者(模型和它的主人)
/// </summary>
public class XBehaviour : MonoBehaviour
{
    private List<IBehaviourListener> listeners = new List<IBehaviourListener>();

    public void AddListener(IBehaviourListener listener)
    {
        // A listener that is already present is not added twice, so it gets each message once.
        if (!listeners.Contains(listener))
        {
            listeners.Add(listener);
        }
    }

    /// <summary>
    /// Unity calls Awake during AddComponent on an active object, so listeners added afterwards
    /// never receive OnMonoAwake. Start comes later, before the first Update.
    /// </summary>
    void Awake() { foreach (IBehaviourListener l in listeners) l.OnMonoAwake(); }
    void Start() { foreach (IBehaviourListener l in listeners) l.OnMonoStart(); }
    void Update() { foreach (IBehaviourListener l in listeners) l.OnMonoUpdate(); }
    void OnDestroy() { foreach (IBehaviourListener l in listeners) l.OnMonoDestroy(); }
    /// <summary>
    /// The OnMouse messages only arrive when the object has a Collider.
    /// </summary>
    void OnMouseOver() { foreach (IBehaviourListener l in listeners) l.OnMouseOver(); }
    void OnMouseUpAsButton() { foreach (IBehaviourListener l in listeners) l.OnMouseUpAsButton(); }
    void OnMouseEnter() { foreach (IBehaviourListener l in listeners) l.OnMouseEnter(); }
    void OnMouseExit() { foreach (IBehaviourListener l in listeners) l.OnMouseExit(); }
    void OnMouseUp() { foreach (IBehaviourListener l in listeners) l.OnMouseUp(); }
    /// <summary>
    /// Sent when a CharacterController on this object hits a collider while moving.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit) { foreach (IBehaviourListener l in listeners) l.OnControllerColliderHit(hit); }
}

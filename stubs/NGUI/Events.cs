// Stand-in for the NGUI kit: input and events (UICamera, UIEventListener, EventDelegate, UIButton,
// UIButtonMessage, UIImageButton). There is no touch screen; UICamera.Tap / UICamera.Type deliver a tap or
// typed text to a GameObject the way NGUI's event camera does (messages to every script on the object).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> list = new List<UICamera>();
    static GameObject mSelected;

    /// <summary>Layers whose objects receive events from this camera.</summary>
    public LayerMask eventReceiverMask = -1;
    /// <summary>World position of the last tap.</summary>
    public static Vector3 lastWorldPosition;

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    /// <summary>Selected object (the last one tapped or typed into); changing it sends OnSelect(false) / OnSelect(true).</summary>
    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            GameObject old = mSelected;
            mSelected = value;
            Notify(old, "OnSelect", false);
            Notify(value, "OnSelect", true);
        }
    }

    static void Notify(GameObject go, string funcName, object arg)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, arg, SendMessageOptions.DontRequireReceiver);
    }

    // As NGUI: an object is reached only if it is active, its collider (if any) is enabled and, when event
    // cameras exist, an enabled one has the object's layer in its eventReceiverMask and its camera's cullingMask.
    static bool Reachable(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        Collider col = go.GetComponent<Collider>();
        if (col != null && !col.enabled) return false;
        list.RemoveAll(c => c == null);
        if (list.Count == 0) return true;
        foreach (UICamera cam in list)
            if (cam.enabled && (cam.GetComponent<Camera>().cullingMask & cam.eventReceiverMask & (1 << go.layer)) != 0) return true;
        return false;
    }

    /// <summary>
    /// Taps a GameObject: OnPress(true), selection (OnSelect), OnPress(false), OnClick, each sent to every
    /// script on the object (so UIEventListener.onPress/onSelect/onClick, UIButton.onClick, UIButtonMessage,
    /// UIToggle, UIPlayTween and the game's own OnClick/OnPress methods all run). Returns false, delivering
    /// nothing, if the object is unreachable (inactive, collider disabled, or layer masked by the event cameras).
    /// </summary>
    public static bool Tap(GameObject go)
    {
        if (!Reachable(go)) return false;
        lastWorldPosition = go.transform.position;
        Notify(go, "OnPress", true);
        selectedObject = go;
        Notify(go, "OnPress", false);
        Notify(go, "OnClick", null);
        return true;
    }

    /// <summary>
    /// Types text into the UIInput on a GameObject: selects it, sets its value (cut to characterLimit), then ends
    /// typing as NGUI does when the keyboard closes: the input is deselected (OnSelect(false)).
    /// Returns false if the object has no UIInput or is unreachable.
    /// </summary>
    public static bool Type(GameObject go, string text)
    {
        UIInput input = go != null ? go.GetComponent<UIInput>() : null;
        if (input == null || !Reachable(go)) return false;
        selectedObject = go;
        text = text ?? "";
        if (input.characterLimit > 0 && text.Length > input.characterLimit) text = text.Substring(0, input.characterLimit);
        input.value = text;
        selectedObject = null;
        return true;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;

    public void OnClick() { if (onClick != null) onClick(gameObject); }
    public void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    public void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener l = go.GetComponent<UIEventListener>();
        if (l == null) l = go.AddComponent<UIEventListener>();
        return l;
    }
}

public class EventDelegate
{
    public delegate void Callback();

    MonoBehaviour mTarget;
    string mMethodName;
    Callback mCallback;
    public bool oneShot;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

    public bool isValid { get { return mCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); } }

    public bool Execute()
    {
        if (mCallback != null) { mCallback(); return true; }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
        for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo mi = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
            if (mi != null) { mi.Invoke(mTarget, null); return true; }
        }
        return false;
    }

    public override bool Equals(object obj)
    {
        EventDelegate d = obj as EventDelegate;
        if (d == null) return obj == null && !isValid;
        if (mCallback != null || d.mCallback != null) return System.Delegate.Equals(mCallback, d.mCallback);
        return mTarget == d.mTarget && mMethodName == d.mMethodName;
    }

    public override int GetHashCode() { return 0; }

    /// <summary>Runs every delegate of the list (the list may change meanwhile); one-shot delegates are removed.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del == null) { list.RemoveAt(i); continue; }
            del.Execute();
            if (i >= list.Count) break;
            if (list[i] != del) continue;
            if (del.oneShot) { list.RemoveAt(i); continue; }
            i++;
        }
    }

    public static void Set(List<EventDelegate> list, Callback callback) { Set(list, new EventDelegate(callback)); }
    public static void Set(List<EventDelegate> list, EventDelegate del) { list.Clear(); list.Add(del); }
    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        EventDelegate del = new EventDelegate(callback);
        Add(list, del, oneShot);
        return del;
    }
    public static void Add(List<EventDelegate> list, EventDelegate del, bool oneShot)
    {
        foreach (EventDelegate d in list) if (d != null && d.Equals(del)) return;
        del.oneShot = oneShot;
        list.Add(del);
    }
    public static bool Remove(List<EventDelegate> list, EventDelegate del)
    {
        int i = list.FindIndex(d => d != null && d.Equals(del));
        if (i < 0) return false;
        list.RemoveAt(i);
        return true;
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>Enabled and its collider (if any) enabled; setting it switches the collider (or the script when there is none).</summary>
    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value; else enabled = value;
        }
    }

    public void OnClick() { if (isEnabled) EventDelegate.Execute(onClick); }
}

public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnPress, OnRelease }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren;

    public void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }
    public void OnPress(bool isPressed)
    {
        if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
    }

    // Sends functionName (with this object as argument) to the target, or to this object, and its children if asked.
    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        GameObject go = target != null ? target : gameObject;
        if (includeChildren)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>())
                t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
        else go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>Button that swaps sprites by state; the look is not modelled, only the type exists.</summary>
public class UIImageButton : MonoBehaviour { }

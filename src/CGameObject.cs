/*
 * A base game object that pairs an id and a type with an optional CObjectModel, which the
 * constructor builds from ModelCode. Position and direction are cached in fields and mirrored onto
 * the model when one exists, and reads pull them back from it. Animation, visibility, attach and
 * move calls do nothing, or return false, while there is no model. The empty virtual handlers let
 * subclasses react to behaviour callbacks.
 */
using System;
using UnityEngine;

// 游戏占有的资源对象，比如人物、NPC、怪物、装备等
public class CGameObject : IBehaviourListener
{
    public static readonly int PLAYER_LAYER = 9;
    public static readonly int POWER_LAYER = 12;
    // Fields
    public static Vector3 DEFAULT_OBJ_DIRECTION = Vector3.zero;

    public CGameObject(int id, EObjectType type, string modelCode = null)
    {
        // CreateModel runs from this base constructor, so an OnCreateModel override executes
        // before any derived constructor body. At that point the cached position and direction
        // still hold their initial values.
        ID = id;
        ObjectType = type;

        Version = 0;
        IsAppear = false;

        ModelCode = modelCode;
        CreateModel();
    }

    ~CGameObject()
    {
        DestroyModel();
    }

    // Properties
    public int ID { get; private set; }
    public string Name { get; protected set; }
    public EObjectType ObjectType { get; protected set; }

    public string ModelCode { get; protected set; }
    public int MoveType { get; protected set; }

    public uint Version { get; set; }
    public bool IsAppear { get; protected set; }

    protected CObjectModel m_Model = null;
    private EAnimName animState;

    public EAnimName getAnimState()
    {
        return animState;
    }
    public bool HasModel()
    {
        return (m_Model != null);
    }

    protected virtual void OnCreateModel()
    {

    }

    public bool CreateModel()
    {
        // A second call is refused, and a model whose asset failed to load is thrown away; both
        // cases return false.
        if (HasModel())
        {
            return false;
        }

        CObjectModel newModel = new CObjectModel(this);

        if (false == newModel.IsCreated())
        {
            return false;
        }

        newModel.Position = m_Position;
        newModel.Direction = m_Direction;
        m_Model = newModel;

        OnCreateModel();

        return true;
    }

    public Transform GetModel()
    {
        // There is no model check here, so a model must exist before this is called.
        return m_Model.GetTransForm();
    }

    public bool DestroyModel()
    {
        if (HasModel())
        {
            m_Model.Destroy();
        }
        m_Model = null;

        return true;
    }

    public virtual bool SetVisible(bool bIsVisible)
    {
        if (HasModel())
        {
            return m_Model.SetVisible(bIsVisible);
        }

        return false;
    }

    public bool AttachObject(GameObject obj, Vector3 localPos, bool bLookAt)
    {
        if (false == HasModel())
        {
            return false;
        }

        return m_Model.AttachObject(obj, localPos, bLookAt);
    }

    public bool PlayAnimation(EAnimName name)
    {
        if (false == HasModel())
        {
            return false;
        }
        // animState is recorded only when a model exists. CCharacter's run checks read it, and
        // PushAnimation leaves it unchanged.
        animState = name;
        return m_Model.PlayAnimation(name);
    }

    public bool PushAnimation(EAnimName name)
    {
        if (false == HasModel())
        {
            return false;
        }

        return m_Model.PushAnimation(name);
    }

    public void SetPosition(Vector3 pos)
    {
        this.SetPosition(pos.x, pos.y, pos.z);
    }

    public void SetPosition(float fx, float fy, float fz)
    {
        // The cached position is kept even without a model, and CreateModel copies it onto the
        // model it builds.
        m_Position.Set(fx, fy, fz);

        if (HasModel())
        {
            m_Model.Position = m_Position;
        }
    }

    public Vector3 GetPosition()
    {
        if (HasModel())
        {
            // With a model present the transform wins, so moves made through the model, including
            // controller collisions, show up here.
            m_Position = m_Model.Position;
        }

        return m_Position;
    }

    public void SetDirection(Vector3 dir)
    {
        m_Direction = dir;

        if (HasModel())
        {
            m_Model.Direction = m_Direction;
        }
    }


    public Vector3 GetDirection()
    {
        if (HasModel())
        {
            m_Direction = m_Model.Direction;
        }

        return m_Direction;
    }

    public void Move(Vector3 motion)
    {
        if (false == HasModel())
        {
            return;
        }

        m_Model.Move(motion);
    }

    public virtual void SearchPath(Vector3 startPos, Vector3 targetPos)
    {
    }

    public virtual void Breath()
    {
    }

    Vector3 m_Position = Vector3.zero;
    Vector3 m_Direction = DEFAULT_OBJ_DIRECTION;

    public void ChangeMaterialsShader(bool flag)
    {
        // This needs an existing model. true applies the highlight shader and false restores the
        // original shaders.
        m_Model.ChangeMaterialsShader(flag);
    }

    public virtual void OnAppear()
    {
        IsAppear = true;
    }

    public void OnTimer(int tm)
    {

    }

    public virtual void OnDisappear()
    {
        // Once the model is destroyed here, a later appearance needs CreateModel again.
        DestroyModel();
        IsAppear = false;
    }

    public virtual void OnMonoAwake()
    {

    }

    public virtual void OnMonoStart()
    {

    }

    public virtual void OnMonoUpdate()
    {

    }

    public virtual void OnMonoDestroy()
    {
        // Only drops the reference; the model's Destroy is not called.
        m_Model = null;
    }

    public virtual void OnMouseOver()
    {

    }

    public virtual void OnMouseUpAsButton()
    {

    }

    //-----------------------------------

    public virtual void OnMouseEnter()
    {

    }

    public virtual void OnMouseExit()
    {

    }

    public virtual void OnMouseUp()
    {

    }

    public virtual void OnControllerColliderHit(ControllerColliderHit hit)
    {

    }
}

/*
 * Wraps the scene instance of a game object's model. The constructor instantiates the asset named
 * by ModelCode, registers both this model and its owner with an added XBehaviour, and records
 * every material's original shader. The owner then drives it through Position, Direction, Move,
 * animation and visibility calls, and Destroy releases the instance. Moves go through the
 * CharacterController when the prefab has one, so collisions apply; otherwise they use a
 * world-space translate.
 */
using System.Collections;

using UnityEngine;

// 游戏占有的资源对象模型，比如人物、NPC、怪物、装备等
public class CObjectModel : IBehaviourListener
{
    // Fields
    GameObject m_MainObject = null;
    CharacterController m_MainController = null;

    GameObject m_ModelObject = null;

    CGameObject cGameObject;

    EAnimName m_CurrAnimation;

    // Constructors/Destructor

    public CObjectModel(CGameObject cobj)
    {
        // When the lookup returns null, every field stays null, IsCreated reports false and
        // CGameObject.CreateModel drops this model.
        var obj = LoadManager.SP.GetSourceByName(cobj.ModelCode);
        if (obj != null)
        {
            cGameObject = cobj;

            m_MainObject = (GameObject)GameObject.Instantiate(obj);
            m_MainObject.name = cobj.ModelCode;

            // The root and the model object are the same GameObject, so Position and Direction act
            // on one transform.
            m_ModelObject = m_MainObject;
            m_MainController = m_MainObject.GetComponent(typeof(CharacterController)) as CharacterController;
            XBehaviour behaviour = m_MainObject.AddComponent(typeof(XBehaviour)) as XBehaviour;
            behaviour.AddListener(this);
            behaviour.AddListener(cobj);

            m_CurrAnimation = EAnimName.idle;
            m_Materials = new ArrayList();
            m_OriginalShaderSet = new Hashtable();
            foreach (Renderer rend in m_ModelObject.GetComponentsInChildren(typeof(Renderer)))
            {
                Renderer subrend = rend as Renderer;
                // Renderer.materials hands out per-renderer instances, so later shader swaps
                // affect this model only. The instance ID map lets ChangeMaterialsShader put each
                // original shader back.
                foreach (Material mat in subrend.materials)
                {
                    m_Materials.Add(mat);
                    m_OriginalShaderSet[mat.GetInstanceID()] = mat.shader;
                }
            }

            // GameObject.layer is not recursive, so only the root is moved to PLAYER_LAYER.
            ChanageLayer(CGameObject.PLAYER_LAYER);
        }
        else
        {
            Debug.Log("ERROR***********找不到资源模型************");
        }
    }

    /// <summary>
    /// Looked up once and shared by every model for the highlight swap in ChangeMaterialsShader.
    /// </summary>
    private static Shader m_HighlightShader = Shader.Find("Self-Illumin/Diffuse");

    public void ChanageLayer(int layer)
    {
        m_ModelObject.layer = layer;

    }

    public bool SetVisible(bool bIsVisible)
    {
        if (m_MainObject != null)
        {
            m_MainObject.SetActive(bIsVisible);
            return true;
        }

        return false;
    }

    public bool IsVisible()
    {
        return (m_MainObject != null) && (m_MainObject.active);
    }

    /*---------------------------------------------------------*/

    public void OnMonoDestroy()
    {

    }

    public void Destroy()
    {
        if (m_MainObject != null)
        {
            // GameObject.Destroy is deferred until after the current update loop. The references
            // are nulled at once so that IsCreated and the other guards treat the model as gone
            // immediately.
            GameObject.Destroy(m_MainObject);
        }
        m_MainObject = null;
        m_MainController = null;
        m_ModelObject = null;
        m_CurrAnimation = EAnimName.idle;
    }

    // Properties
    public bool IsCreated()
    {
        return (m_MainObject != null) && (m_ModelObject != null);
    }

    public bool IsGrounded()
    {
        if (m_MainController == null)
        {
            return false;
        }

        return m_MainController.isGrounded;
    }



    //-----------------------------------

    public Vector3 Position
    {
        set
        {
            if (null != m_MainObject)
            {
                m_MainObject.transform.position = value;
            }
        }
        get
        {
            if (null != m_MainObject)
            {
                return m_MainObject.transform.position;
            }
            return Vector3.zero;
        }
    }

    public Vector3 Direction
    {
        set
        {
            if (null != m_ModelObject)
            {
                // Direction is Euler angles in degrees, applied as an absolute rotation.
                m_ModelObject.transform.rotation = Quaternion.Euler(value);
            }
        }
        get
        {
            if (null != m_ModelObject)
            {
                return m_ModelObject.transform.eulerAngles;
            }
            return Vector3.zero;
        }
    }

    public Transform GetTransForm()
    {
        return m_ModelObject.transform;
    }

    // Functions
    //-----------------------------------

    public void Move(Vector3 motion)
    {
        if ((m_MainObject == null) || (m_ModelObject == null))
        {
            return;
        }

        if (motion == Vector3.zero)
        {
            return;
        }

        Vector3 point = m_ModelObject.transform.position + new Vector3(motion.x, 0, motion.z);
        point.y = m_ModelObject.transform.position.y;

        // Only the horizontal part turns the model, so purely vertical motion leaves the facing
        // alone.
        if ((motion.x != 0) || (motion.z != 0))
        {
            RotateTowards(new Vector3(motion.x, 0, motion.z));
        }

        if (m_MainController != null)
        {
            // CharacterController.Move applies the full motion, y included, and stops at
            // colliders. Without a controller the transform is shifted with no collision.
            m_MainController.Move(motion);
        }
        else
        {
            m_MainObject.transform.Translate(motion, Space.World);
        }
    }
    protected virtual void RotateTowards(Vector3 dir)
    {
        Quaternion fromRot = m_MainObject.transform.rotation;
        Quaternion toRot = Quaternion.LookRotation(dir);
        // Turns only part of the way on each call: with fixedDeltaTime 0.02 the factor is 0.16 of
        // the remaining angle. Pitch and roll are then zeroed, so the model only yaws.
        fromRot = Quaternion.Slerp(fromRot, toRot, 8 * Time.fixedDeltaTime);

        Vector3 fromVector3 = fromRot.eulerAngles;
        fromVector3.z = 0;
        fromVector3.x = 0;

        fromRot = Quaternion.Euler(fromVector3);
        m_MainObject.transform.rotation = fromRot;
    }
    public bool AttachObject(GameObject obj, Vector3 localPos, bool bLookAtMe)
    {
        if ((null == m_MainObject) || (null == obj))
        {
            return false;
        }

        obj.transform.parent = m_MainObject.transform;
        obj.transform.localPosition = localPos;

        if (bLookAtMe)
        {
            obj.transform.LookAt(m_MainObject.transform);
        }

        // A child attached while the model is hidden is deactivated as well, keeping it in step
        // with the model.
        if (false == IsVisible())
        {
            obj.SetActiveRecursively(false);
        }
        return true;
    }

    public bool PlayAnimation(EAnimName name)
    {
        if ((null == m_ModelObject) || (null == m_ModelObject.animation))
        {
            return false;
        }

        // XAnimation receives both the previous and the new name. m_CurrAnimation is updated
        // afterwards, so the next call reports this one as the previous name.
        XAnimation.SP.PlayAnimation(m_ModelObject.animation, m_CurrAnimation, name);
        m_CurrAnimation = name;

        return true;
    }

    public bool PushAnimation(EAnimName name)
    {
        if ((null == m_ModelObject) || (null == m_ModelObject.animation))
        {
            return false;
        }

        XAnimation.SP.PushAnimation(m_ModelObject.animation, m_CurrAnimation, name);
        m_CurrAnimation = name;

        return true;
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

    public void OnTimer(int tm)//计时器
    {

    }

    public virtual void OnMouseOver()
    {

    }

    public virtual void OnMouseUpAsButton()
    {

    }

    ArrayList m_Materials = null;
    Hashtable m_OriginalShaderSet = null;

    //-----------------------------------

    public virtual void OnMouseEnter()
    {
        if (null == m_HighlightShader)
        {
            return;
        }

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

    public void ChangeMaterialsShader(bool state = false)
    {
        if (!state)
        {
            for (int i = 0; i < m_Materials.Count; i++)
            {
                Material mat = m_Materials[i] as Material;
                // Finds each material's original shader by the instance ID recorded in the
                // constructor.
                mat.shader = m_OriginalShaderSet[mat.GetInstanceID()] as Shader;

            }
        }
        else
        {
            for (int i = 0; i < m_Materials.Count; i++)
            {
                Material mat = m_Materials[i] as Material;
                // Every collected material gets the shared highlight shader.
                mat.shader = m_HighlightShader;
            }
        }
    }
}
